/*
 * Defines an interlocking logical node whose constructor appends two SinglePointStatus children,
 * each created with a third argument of true, to the inherited Nodes collection.
 */
namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    //인터록킹 논리 노드 클래스
    public class CILO : COMMON
    {
        public override LogicalNodeType LnType { get { return LogicalNodeType.CILO; } }
        /// <summary>
        /// Delegates with mandatory set to false.
        /// </summary>
        public CILO(LogicalDevice parentNode) : this(parentNode, false) { }
        public CILO(LogicalDevice parentNode, bool mandatory)
            : base(parentNode, string.Empty, mandatory)
        {
            Nodes.Add(new SinglePointStatus(this, "EnaOpn", true));
            Nodes.Add(new SinglePointStatus(this, "EnaCls", true));
        }
    }
}
