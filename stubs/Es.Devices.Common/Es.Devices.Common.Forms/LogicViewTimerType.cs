// Stand-in for Es.Devices.Common.Forms.LogicViewTimerType of the maker's shared library (not
// shipped): the kinds of timer block. Each device family offers its own set through
// LogicEditor.TimerTypes and maps them to its stored codes; this lists the kinds they name.
namespace Es.Devices.Common.Forms
{
    public enum LogicViewTimerType
    {
        None,
        OnDelay,
        OffDelay,
        Impulse,
        Followup,
        TimerRelease,
        On,
        Off,
        OnDelayOff,
        OffDelayOn,
        TimeReleaseInput,
        ShortPulse,
        OddConnectedEvenDisconnected,
        OddDisconnectedEvenConnected,
        OddDisconnectedEvenShortPulse,
        OddShortPulseEvenDisconnected,
        OnDelayTimer,
        OnDelayDurationTimer,
        OffDelayTimer,
        OffDelayDurationTimer,
        PulseTimer,
        FlashTimer
    }
}
