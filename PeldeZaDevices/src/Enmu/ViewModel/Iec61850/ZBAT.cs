namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    /// <summary>
    /// Battery (ZBAT): its data objects in the order of the model's ZBAT settings.
    /// </summary>
    public class ZBAT : COMMON
    {
        public override LogicalNodeType LnType => LogicalNodeType.ZBAT;

        public ZBAT(LogicalDevice parentNode) : this(parentNode, false) { }

        public ZBAT(LogicalDevice parentNode, bool mandatory)
            : base(parentNode, string.Empty, mandatory)
        {
            Nodes.Add(new MV(this, "Vol", true));
            Nodes.Add(new MV(this, "VolChgRte"));
            Nodes.Add(new MV(this, "Amp"));
            Nodes.Add(new SPC(this, "BatTest"));
            Nodes.Add(new SinglePointStatus(this, "TestRsl"));
            Nodes.Add(new SinglePointStatus(this, "BatHi"));
            Nodes.Add(new SinglePointStatus(this, "BatLo"));
            Nodes.Add(new ASG(this, "LoBatVal"));
            Nodes.Add(new ASG(this, "HiBatVal"));
        }
    }
}
