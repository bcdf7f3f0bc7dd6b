namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    /// <summary>
    /// Calendar time attribute (occurrence, period, week day, month, day, hour, minute).
    /// </summary>
    public class CalendarTime : Iec61850DataObject
    {
        public DA_INT16U occ { get; set; }
        public DA_CalendarTime_occType occType { get; set; }
        public DA_CalendarTime_occPer occPer { get; set; }
        public DA_CalendarTime_weekDay weekDay { get; set; }
        public DA_CalendarTime_month month { get; set; }
        public DA_INT8U day { get; set; }
        public DA_INT8U hr { get; set; }
        public DA_INT8U mn { get; set; }

        public CalendarTime(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false)
        {
        }

        public CalendarTime(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
        {
            occ = new DA_INT16U(this, fc, "occ", true);
            occType = new DA_CalendarTime_occType(this, fc, "occType", true);
            occPer = new DA_CalendarTime_occPer(this, fc, "occPer", true);
            weekDay = new DA_CalendarTime_weekDay(this, fc, "weekDay", true);
            month = new DA_CalendarTime_month(this, fc, "month", true);
            day = new DA_INT8U(this, fc, "day", true);
            hr = new DA_INT8U(this, fc, "hr", true);
            mn = new DA_INT8U(this, fc, "mn", true);
            Nodes.Add(occ);
            Nodes.Add(occType);
            Nodes.Add(occPer);
            Nodes.Add(weekDay);
            Nodes.Add(month);
            Nodes.Add(day);
            Nodes.Add(hr);
            Nodes.Add(mn);
        }
    }
}
