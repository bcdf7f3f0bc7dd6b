/*
 * A data attribute that reports INT8U as both its SCL basic type and its mapping type and adds
 * nothing else.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    public class DA_INT8U : Iec61850DataAttribute
    {
        public override tBasicTypeEnum bType => tBasicTypeEnum.INT8U;
        public override MappingDataTypeEnum DataType => MappingDataTypeEnum.INT8U;
        /// <summary>
        /// Shorthand that creates the attribute as not mandatory.
        /// </summary>
        public DA_INT8U(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false) { }
        public DA_INT8U(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
        {

        }
    }
}
