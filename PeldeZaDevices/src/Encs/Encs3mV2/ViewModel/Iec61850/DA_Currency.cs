/*
 * Declares a data attribute whose DataType reports the Currency mapping type and that adds nothing
 * else to its base. The three-argument constructor passes mandatory as false.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class DA_Currency : Iec61850DataAttribute
    {
        public override MappingDataTypeEnum DataType
        {
            get
            {
                return MappingDataTypeEnum.Currency;
            }
        }

        public DA_Currency(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false) { }
        public DA_Currency(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) :
            base(parentNode, fc, name, mandatory)
        {
        }
    }
}
