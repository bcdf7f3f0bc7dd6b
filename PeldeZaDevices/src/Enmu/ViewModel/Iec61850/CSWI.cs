/*
 * Defines a switch-controller logical node whose constructor fills the inherited Nodes collection
 * with four DPC children, then two ACT children, in this order.
 */
namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    //스위치 컨트롤러 논리 노드 클래스
    public class CSWI : COMMON
    {
        public override LogicalNodeType LnType { get { return LogicalNodeType.CSWI; } }
        public CSWI(LogicalDevice parentNode) : this(parentNode, false) { }
        public CSWI(LogicalDevice parentNode, bool mandatory)
            : base(parentNode, string.Empty, mandatory)
        {
            Nodes.Add(new DPC(this, "Pos", true));
            // Only Pos gets the extra true argument; the other five children use the two-argument
            // constructor.
            Nodes.Add(new DPC(this, "PosA"));
            Nodes.Add(new DPC(this, "PosB"));
            Nodes.Add(new DPC(this, "PosC"));
            Nodes.Add(new ACT(this, "OpOpn"));
            Nodes.Add(new ACT(this, "OpCls"));
        }
    }
}
