/*
 * Declares a string attribute reporting VisString255 as its basic type and VISIBLE_STRING as its
 * mapping type. It adds no state, and the three-argument constructor passes mandatory as false.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class DA_VISIBLE_STRING : Iec61850DataAttribute
    {
        public override tBasicTypeEnum bType
        {
            get { return tBasicTypeEnum.VisString255; }
        }

        public override MappingDataTypeEnum DataType
        {
            get
            {
                return MappingDataTypeEnum.VISIBLE_STRING;
            }
        }
        public DA_VISIBLE_STRING(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false) { }
        public DA_VISIBLE_STRING(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) :
            base(parentNode, fc, name, mandatory)
        {
        }                
   }            
}
