/*
 * A data attribute that reports FLOAT64 as both its SCL basic type and its mapping type and adds
 * nothing else.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    public class DA_FLOAT64 : Iec61850DataAttribute
    {
        public override tBasicTypeEnum bType => tBasicTypeEnum.FLOAT64;
        public override MappingDataTypeEnum DataType => MappingDataTypeEnum.FLOAT64;
        /// <summary>
        /// Shorthand that creates the attribute as not mandatory.
        /// </summary>
        public DA_FLOAT64(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false) { }
        public DA_FLOAT64(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
        {

        }
    }
}
