namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    /// <summary>
    /// Auxiliary network (ZAXN): its data objects in the order of the model's ZAXN settings.
    /// </summary>
    public class ZAXN : COMMON
    {
        public override LogicalNodeType LnType => LogicalNodeType.ZAXN;

        public ZAXN(LogicalDevice parentNode) : this(parentNode, false) { }

        public ZAXN(LogicalDevice parentNode, bool mandatory)
            : base(parentNode, string.Empty, mandatory)
        {
            Nodes.Add(new MV(this, "Vol"));
            Nodes.Add(new MV(this, "Amp"));
        }
    }
}
