/*
 * Declares a string attribute reporting Unicode255 as its basic type and UNICODE_STRING as its
 * mapping type, with no further behaviour. The three-argument constructor passes mandatory as
 * false.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class DA_UNICODE_STRING : Iec61850DataAttribute
    {
        public override tBasicTypeEnum bType
        {
            get { return tBasicTypeEnum.Unicode255; }
        }

        public override MappingDataTypeEnum DataType
        {
            get
            {
                return MappingDataTypeEnum.UNICODE_STRING;
            }
        }
        public DA_UNICODE_STRING(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false) { }
        public DA_UNICODE_STRING(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) :
            base(parentNode, fc, name, mandatory)
        {
        }
    }
}
