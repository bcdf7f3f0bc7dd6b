/*
 * Narrows an 8-bit integer attribute so that its integer value is kept in the range -64 to 63.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850 {
    public class DA_ValWithTrans_posVal : DA_INT8 {
        /// <summary>
        /// This field backs the overridden property; the getter reads only this field, so every
        /// value it returns has passed the clamp.
        /// </summary>
        private int _intValue;

        public override int IntValue {
            get => this._intValue;
            // Values above 63 become 63 and values below -64 become -64; for example 100 is stored
            // as 63, -70 as -64, and 5 stays 5.
            set => this._intValue = value > 63 ? 63 : value < -64 ? -64 : value;
        }

        public DA_ValWithTrans_posVal(ModelNode parentNode, TypeFunctionalConstrain fc, string name)
          : this(parentNode, fc, name, false) {
        }

        public DA_ValWithTrans_posVal(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
          : base(parentNode, fc, name, mandatory) {
        }
    }
}
