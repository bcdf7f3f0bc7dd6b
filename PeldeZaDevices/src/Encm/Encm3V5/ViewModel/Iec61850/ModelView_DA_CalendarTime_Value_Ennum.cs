/*
 * Calendar time enums: months 1 to 12 and weekdays 1 to 7, each with reserved at 0, and period and
 * occurrence types numbered from 0.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    public enum DA_CalendarTime_month_Value_Enum { reserved = 0, January = 1, February = 2, March = 3, April = 4, May = 5, 
        June = 6, July = 7, August = 8, September = 9, October = 10, November = 11, December = 12, }
    /// <summary>
    /// Monday is 1 and Sunday 7, unlike System.DayOfWeek, where Sunday is 0, which is reserved
    /// here.
    /// </summary>
    public enum DA_CalendarTime_weekDay_Value_Enum { reserved = 0, Monday = 1, Tuesday = 2, Wednesday = 3, Thursday = 4, Friday = 5, Saturday = 6, Sunday = 7}
    public enum DA_CalendarTime_occPer_Value_Enum { Hour = 0, Day = 1, Week = 2, Month = 3, Year = 4 }
    public enum DA_CalendarTime_occType_Value_Enum { Time = 0, WeekDay = 1, WeekOfYear = 2, DayOfMonth = 3, DayOfYear = 4 }

}
