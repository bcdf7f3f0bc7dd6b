/*
 * Enumerated attribute limited to the twelve months. The three-argument constructor forwards with
 * mandatory false, and the four-argument one fills ListValues once the base constructor has run.
 */
namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    public class DA_CalendarTime_month : DA_ENUMERATED
    {
        #region Constructors

        public DA_CalendarTime_month(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false)
        {
        }

        public DA_CalendarTime_month(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
        {
            // All three numbers of an entry equal the month's ordinal, from 1 for January to 12
            // for December, so no entry uses 0. Both text fields repeat the English month name.
            ListValues = new System.Collections.Generic.List<EnumDescriptor>{
                new EnumDescriptor(1, 1, 1, "January", "January" ),
                new EnumDescriptor(2, 2, 2, "February", "February" ),
                new EnumDescriptor(3, 3, 3, "March", "March" ),
                new EnumDescriptor(4, 4, 4, "April", "April" ),
                new EnumDescriptor(5, 5, 5, "May", "May" ),
                new EnumDescriptor(6, 6, 6, "June", "June" ),
                new EnumDescriptor(7, 7, 7, "July", "July" ),
                new EnumDescriptor(8, 8, 8, "August", "August" ),
                new EnumDescriptor(9, 9, 9, "September", "September" ),
                new EnumDescriptor(10, 10, 10, "October", "October" ),
                new EnumDescriptor(11, 11, 11, "November", "November" ),
                new EnumDescriptor(12, 12, 12, "December", "December" ),
            };
        }

        #endregion
    }
}
