namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    /// <summary>
    /// Circuit breaker (XCBR): its data objects in the order of the model's XCBR settings.
    /// </summary>
    public class XCBR : COMMON
    {
        public override LogicalNodeType LnType => LogicalNodeType.XCBR;

        public XCBR(LogicalDevice parentNode) : this(parentNode, false) { }

        public XCBR(LogicalDevice parentNode, bool mandatory)
            : base(parentNode, string.Empty, mandatory)
        {
            Nodes.Add(new DPC(this, "Pos", true));
            Nodes.Add(new SPC(this, "BlkOpn", true));
            Nodes.Add(new SPC(this, "BlkCls", true));
            Nodes.Add(new SPC(this, "ChaMotEna"));
            Nodes.Add(new BinaryCounterReading(this, "SumSwARs"));
            Nodes.Add(new IntegerStatus(this, "CBOpCap", true));
            Nodes.Add(new IntegerStatus(this, "POWCap"));
            Nodes.Add(new IntegerStatus(this, "MaxOpCap"));
        }
    }
}
