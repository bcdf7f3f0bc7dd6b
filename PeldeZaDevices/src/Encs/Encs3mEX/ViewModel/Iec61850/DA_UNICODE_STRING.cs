/*
 * Data attribute for Unicode strings, reporting bType UNICODE_STRING_255 and mapping type
 * UNICODE_STRING; it adds no state or logic beyond these two overrides.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    public class DA_UNICODE_STRING : Iec61850DataAttribute
    {
        public override tBasicTypeEnum bType => tBasicTypeEnum.UNICODE_STRING_255;

        public override MappingDataTypeEnum DataType => MappingDataTypeEnum.UNICODE_STRING;

        /// <summary>
        /// The three-argument form marks the attribute as not mandatory.
        /// </summary>
        public DA_UNICODE_STRING(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc,name, false)
        {

        }

        public DA_UNICODE_STRING(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
        {

        }
    }
}
