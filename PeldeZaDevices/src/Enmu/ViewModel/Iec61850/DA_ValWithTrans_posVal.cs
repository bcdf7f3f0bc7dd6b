/*
 * Holds a DA_INT8 value whose IntValue lives in its own field and is clamped on every set.
 */
namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    public class DA_ValWithTrans_posVal : DA_INT8
    {
        int _intValue;

        public override int IntValue
        {
            get { return _intValue; }
            set
            {
                // Clamps to -64 through 63, the signed seven-bit range. Setting 100 stores 63,
                // -100 stores -64, and 5 stays 5.
                _intValue = value > 63 ? 63: value < -64 ? -64: value;
            }
        }

        public DA_ValWithTrans_posVal(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false)
        {
        }

        public DA_ValWithTrans_posVal(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
            : base(parentNode, fc, name, mandatory)
        {

        }


    }

}
