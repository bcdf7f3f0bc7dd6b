/*
 * Enumerated attribute whose ListValues offers five occurrence kinds, Time through DayOfYear; the
 * shorter constructor forwards with mandatory false.
 */
namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    public class DA_CalendarTime_occType : DA_ENUMERATED
    {
        #region Constructors

        public DA_CalendarTime_occType(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false)
        {
        }

        public DA_CalendarTime_occType(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
        {
            // Entries run from 0 for Time to 4 for DayOfYear, with all three numbers equal, so a
            // value of 2 selects WeekOfYear.
            ListValues = new System.Collections.Generic.List<EnumDescriptor>{
                new EnumDescriptor(0, 0, 0, "Time", "Time" ),
                new EnumDescriptor(1, 1, 1, "WeekDay", "WeekDay" ),
                new EnumDescriptor(2, 2, 2, "WeekOfYear", "WeekOfYear" ),
                new EnumDescriptor(3, 3, 3, "DayOfMonth", "DayOfMonth" ),
                new EnumDescriptor(4, 4, 4, "DayOfYear", "DayOfYear" ),
            };
        }

        #endregion
    }
}
