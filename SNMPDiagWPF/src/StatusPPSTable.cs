/*
 * Row object for a table of readings: a time label, a current value, and hourly and per-minute
 * maximum, average and minimum figures. TimeID is stored by both constructors but has no accessor,
 * so bindings see only the public properties.
 */
using SNMPDiagWPF.Classes;
using System.Windows;

public class StatusPPSTable
{
    private int TimeID;
    public string Time { get; set; }
    public int Value { get; set; }
    public int MaxHour { get; set; }
    public int AvgHour { get; set; }
    public int MinHour { get; set; }
    public int MaxMinute { get; set; }
    public int AvgMinute { get; set; }
    public int MinMinute { get; set; }


    /// <summary>
    /// This shorter constructor leaves all six statistics at zero.
    /// </summary>
    public StatusPPSTable(int TimeID, string Time, int Value)
    {
        this.TimeID = TimeID;
        this.Time = Time;
        this.Value = Value;
    }
    public StatusPPSTable(int TimeID, string Time, int Value, int MaxHour, int AvgHour,
        int MinHour, int MaxMinute, int AvgMinute, int MinMinute)
    {
        this.TimeID = TimeID;
        this.Time = Time;
        this.Value = Value;
        this.MaxHour = MaxHour;
        this.AvgHour = AvgHour;
        this.MinHour = MinHour;
        this.MaxMinute = MaxMinute;
        this.AvgMinute = AvgMinute;
        this.MinMinute = MinMinute;
    }
}
