/*
 * Groups the two parts of an originator under one data object: a DA_Originator_orCat value named
 * orCat and an octet string orIdent. Both are passed true for mandatory and both take the
 * constraint given to this node, so an Originator under SP or MX in APC carries that constraint
 * down to its leaves.
 */
namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    using Es.Devices.Common.Protocols.Iec61850.Scl2007;

    /// <summary>
    /// 发起者
    /// </summary>
    public class Originator : Iec61850DataObject
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="parentNode">父节点</param>
        public Originator(ModelNode parentNode, TypeFunctionalConstrain fc, string name)
            : this(parentNode, fc, name, false)
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="parentNode">父节点</param>
        /// <param name="mandatory">必选</param>
        public Originator(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
            : base(parentNode, fc, name, mandatory)
        {
            Nodes.Add(new DA_Originator_orCat(this, fc, "orCat", true));
            Nodes.Add(new DA_OCTET_STRING(this, fc, "orIdent", true));
        }
    }
}
