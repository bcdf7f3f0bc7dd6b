namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    /// <summary>
    /// Voltage transformer (TVTR): its data objects in the order of the model's TVTR settings.
    /// </summary>
    public class TVTR : COMMON
    {
        public override LogicalNodeType LnType => LogicalNodeType.TVTR;

        public TVTR(LogicalDevice parentNode) : this(parentNode, false) { }

        public TVTR(LogicalDevice parentNode, bool mandatory)
            : base(parentNode, string.Empty, mandatory)
        {
            Nodes.Add(new SAV(this, "Vol", true));
            Nodes.Add(new SinglePointStatus(this, "FuFail"));
            Nodes.Add(new ASG(this, "VRtg"));
            Nodes.Add(new ASG(this, "HzRtg"));
            Nodes.Add(new ASG(this, "Rat"));
            Nodes.Add(new ASG(this, "Cor"));
            Nodes.Add(new ASG(this, "AngCor"));
        }
    }
}
