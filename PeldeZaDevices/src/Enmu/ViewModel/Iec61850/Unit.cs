/*
 * Describes a unit as an SIUnit child, passed true for mandatory, followed by an optional
 * multiplier. Each has its own DA_Unit type and both sit under the constraint given here.
 */
namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    using Es.Devices.Common.Protocols.Iec61850.Scl2007;

    /// <summary>
    /// APC adds this as the optional CF child units, so both SIUnit and multiplier are created
    /// under CF there.
    /// </summary>
    public class Unit : Iec61850DataObject
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="parentNode">父节点</param>
        public Unit(ModelNode parentNode, TypeFunctionalConstrain fc, string name)
            : this(parentNode, fc, name, false)
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="parentNode">父节点</param>
        /// <param name="mandatory">必选</param>
        public Unit(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
            : base(parentNode, fc, name, mandatory)
        {
            Nodes.Add(new DA_Unit_SIUnit(this, fc, "SIUnit", true));
            Nodes.Add(new DA_Unit_multiplier(this, fc, "multiplier"));
        }
    }
}
