/*
 * Enumerated attribute whose ListValues offers five periods, Hour through Year; the shorter
 * constructor forwards with mandatory false.
 */
namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    public class DA_CalendarTime_occPer : DA_ENUMERATED
    {
        #region Constructors

        public DA_CalendarTime_occPer(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false)
        {
        }

        public DA_CalendarTime_occPer(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
        {
            // Numbering starts at 0 for Hour and rises to 4 for Year, with all three numbers of an
            // entry equal, unlike DA_CalendarTime_month, which starts at 1.
            ListValues = new System.Collections.Generic.List<EnumDescriptor>{
                new EnumDescriptor(0, 0, 0, "Hour", "Hour" ),
                new EnumDescriptor(1, 1, 1, "Day", "Day" ),
                new EnumDescriptor(2, 2, 2, "Week", "Week" ),
                new EnumDescriptor(3, 3, 3, "Month", "Month" ),
                new EnumDescriptor(4, 4, 4, "Year", "Year" ),
            };
        }

        #endregion
    }
}
