/*
 * A data attribute that reports Octet64 as its SCL basic type and OCTET_STRING as its mapping
 * type, with no list of values.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    public class DA_OCTET_STRING : Iec61850DataAttribute
    {
        public override tBasicTypeEnum bType => tBasicTypeEnum.Octet64;
        public override MappingDataTypeEnum DataType => MappingDataTypeEnum.OCTET_STRING;
        
        /// <summary>
        /// Shorthand that creates the attribute as not mandatory.
        /// </summary>
        public DA_OCTET_STRING(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false) { }
        public DA_OCTET_STRING(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
        {

        }
    }
}
