/*
 * Data attribute whose mapping type is OCTET_STRING with an inherited bType; DA_TimeStamp builds
 * on it and overrides bType.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    public class DA_OCTET_STRING : Iec61850DataAttribute
    {
        public override MappingDataTypeEnum DataType => MappingDataTypeEnum.OCTET_STRING;

        /// <summary>
        /// Chains to the four-argument constructor, so the attribute is not mandatory.
        /// </summary>
        public DA_OCTET_STRING(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc,name, false)
        {

        }

        public DA_OCTET_STRING(ModelNode parentNode, TypeFunctionalConstrain fc, string name,bool mandatory) : base(parentNode, fc, name, mandatory)
        {

        }
    }
}
