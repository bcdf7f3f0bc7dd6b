/*
 * Enumerated attribute with three health levels: Ok, Warning and Alarm. DA_ENS_Health and
 * DA_ENS_PhyHealth build the same list. The shorter constructor forwards with mandatory false.
 */
namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    public class DA_ENS_EEHealth : DA_ENUMERATED
    {
        #region Constructors

        public DA_ENS_EEHealth(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false)
        {
        }

        public DA_ENS_EEHealth(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
        {
            // Ok is 0, 1, 1 and Alarm is 2, 3, 3, because the first column starts at 0 and the
            // others start at 1.
            ListValues = new System.Collections.Generic.List<EnumDescriptor>{
                new EnumDescriptor(0, 1, 1, "Ok", "Ok" ),
                new EnumDescriptor(1, 2, 2, "Warning", "Warning" ),
                new EnumDescriptor(2, 3, 3, "Alarm", "Alarm" ),
            };
        }

        #endregion
    }
}
