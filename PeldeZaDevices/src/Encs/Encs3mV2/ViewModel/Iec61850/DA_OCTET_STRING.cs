/*
 * Serves as the octet string attribute whose DataType reports OCTET_STRING. DA_Originator_orIdent
 * and DA_TimeStamp derive from it and set their own bType.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class DA_OCTET_STRING : Iec61850DataAttribute
    {
        public override MappingDataTypeEnum DataType
        {
            get
            {
                return MappingDataTypeEnum.OCTET_STRING;
            }
        }
        public DA_OCTET_STRING(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false) { }
        public DA_OCTET_STRING(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) :
            base(parentNode, fc, name, mandatory)
        {
        }

        
   }            
}
