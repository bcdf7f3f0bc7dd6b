/*
 * Holds two children under the constraint passed in: a mandatory posVal of type
 * DA_ValWithTrans_posVal and an optional boolean transInd.
 */
namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    using Es.Devices.Common.Protocols.Iec61850.Scl2007;

    /// <summary>
    /// BSC uses this twice, as valWTr under ST and as subVal under SV, so each copy takes that
    /// group's constraint.
    /// </summary>
    public class ValWithTrans : Iec61850DataObject
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="parentNode">父节点</param>
        public ValWithTrans(ModelNode parentNode, TypeFunctionalConstrain fc, string name)
            : this(parentNode, fc, name, false)
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="parentNode">父节点</param>
        /// <param name="mandatory">必选</param>
        public ValWithTrans(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
            : base(parentNode, fc, name, mandatory)
        {
            Nodes.Add(new DA_ValWithTrans_posVal(this, fc, "posVal", true));
            Nodes.Add(new DA_BOOLEAN(this, fc, "transInd"));
        }
    }
}
