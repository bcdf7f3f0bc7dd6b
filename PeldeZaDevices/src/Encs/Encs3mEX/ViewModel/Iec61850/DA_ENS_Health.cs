/*
 * Enumerated attribute with three health levels, Ok, Warning and Alarm, matching DA_ENS_EEHealth
 * and DA_ENS_PhyHealth; the shorter constructor forwards with mandatory false.
 */
namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    public class DA_ENS_Health : DA_ENUMERATED
    {
        #region Constructors

        public DA_ENS_Health(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false)
        {
        }

        public DA_ENS_Health(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
        {
            // The first column counts from 0 and the other two count from 1, so Warning is 1, 2,
            // 2.
            ListValues = new System.Collections.Generic.List<EnumDescriptor>{
                new EnumDescriptor(0, 1, 1, "Ok", "Ok" ),
                new EnumDescriptor(1, 2, 2, "Warning", "Warning" ),
                new EnumDescriptor(2, 3, 3, "Alarm", "Alarm" ),
            };
        }

        #endregion
    }
}
