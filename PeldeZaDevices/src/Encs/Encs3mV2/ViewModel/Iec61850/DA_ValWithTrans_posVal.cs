/*
 * Defines an 8-bit attribute whose IntValue setter clamps every value to the range -64 to 63.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class DA_ValWithTrans_posVal : DA_INT8
    {

        /// <summary>
        /// Holds the clamped value; the override reads and writes only this field, not the base's
        /// storage.
        /// </summary>
        private int _intValue;
        public override int IntValue
        {
            get
            {
                return _intValue;
            }
            set
            {
                // Out-of-range input is clipped, not rejected: 100 becomes 63, -70 becomes -64,
                // and 10 stays 10.
                _intValue = value > 63 ? 63 : value < -64 ? -64 : value;
            }
        }
        public DA_ValWithTrans_posVal(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false) { }
        public DA_ValWithTrans_posVal(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) :
            base(parentNode, fc, name, mandatory)
        {
           
        }
    }
}
