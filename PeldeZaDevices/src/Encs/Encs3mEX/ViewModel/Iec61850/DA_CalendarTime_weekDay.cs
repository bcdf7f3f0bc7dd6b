/*
 * Enumerated attribute whose ListValues holds the seven weekdays; the shorter constructor forwards
 * with mandatory false.
 */
namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    public class DA_CalendarTime_weekDay : DA_ENUMERATED
    {
        #region Constructors

        public DA_CalendarTime_weekDay(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false)
        {
        }

        public DA_CalendarTime_weekDay(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
        {
            // The week starts on Monday as 1 and ends on Sunday as 7, with all three numbers of an
            // entry equal and no 0 entry, so 6 is Saturday.
            ListValues = new System.Collections.Generic.List<EnumDescriptor>{
                new EnumDescriptor(1, 1, 1, "Monday", "Monday" ),
                new EnumDescriptor(2, 2, 2, "Tuesday", "Tuesday" ),
                new EnumDescriptor(3, 3, 3, "Wednesday", "Wednesday" ),
                new EnumDescriptor(4, 4, 4, "Thursday", "Thursday" ),
                new EnumDescriptor(5, 5, 5, "Friday", "Friday" ),
                new EnumDescriptor(6, 6, 6, "Saturday", "Saturday" ),
                new EnumDescriptor(7, 7, 7, "Sunday", "Sunday" ),
            };
        }

        #endregion
    }
}
