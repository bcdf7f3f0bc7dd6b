namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    /// <summary>
    /// Circuit switch (XSWI): its data objects in the order of the model's XSWI settings.
    /// </summary>
    public class XSWI : COMMON
    {
        public override LogicalNodeType LnType => LogicalNodeType.XSWI;

        public XSWI(LogicalDevice parentNode) : this(parentNode, false) { }

        public XSWI(LogicalDevice parentNode, bool mandatory)
            : base(parentNode, string.Empty, mandatory)
        {
            Nodes.Add(new DPC(this, "Pos", true));
            Nodes.Add(new SPC(this, "BlkOpn", true));
            Nodes.Add(new SPC(this, "BlkCls", true));
            Nodes.Add(new SPC(this, "ChaMotEna"));
            Nodes.Add(new IntegerStatus(this, "SwTyp", true));
            Nodes.Add(new IntegerStatus(this, "SwOpCap", true));
            Nodes.Add(new IntegerStatus(this, "MaxOpCap"));
        }
    }
}
