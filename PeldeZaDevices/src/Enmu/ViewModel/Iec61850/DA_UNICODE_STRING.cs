/*
 * Describes a string attribute that reports the Unicode255 basic type and the UNICODE_STRING
 * mapping data type, both fixed by property overrides.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    public class DA_UNICODE_STRING : Iec61850DataAttribute
    {
        public override tBasicTypeEnum bType
        {
            get
            {
                return tBasicTypeEnum.Unicode255;
            }
        }

        public override MappingDataTypeEnum DataType
        {
            get
            {
                return MappingDataTypeEnum.UNICODE_STRING;
            }
        }

        public DA_UNICODE_STRING(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false)
        {
        }

        /// <summary>
        /// Adds nothing after the base constructor. Unlike DA_VISIBLE_STRING, it leaves ListSource
        /// and Source as the base left them.
        /// </summary>
        public DA_UNICODE_STRING(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
            : base(parentNode, fc, name, mandatory)
        {
        }


    }
}
