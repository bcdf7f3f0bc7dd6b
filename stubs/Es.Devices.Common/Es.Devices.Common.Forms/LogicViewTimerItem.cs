// Stand-in for Es.Devices.Common.Forms.LogicViewTimerItem of the maker's shared library (not
// shipped): a timer block of a logic scheme, with its interval and the kind of timer.
using System.Drawing;

namespace Es.Devices.Common.Forms
{
    public class LogicViewTimerItem : LogicViewItem
    {
        internal LogicViewTimerItem(Point location, int interval, LogicViewTimerType timerType)
            : base(LogicViewItemFunction.Timer, location, 1, true)
        {
            Interval = interval;
            TimerType = timerType;
        }

        public int Interval { get; set; }

        public LogicViewTimerType TimerType { get; set; }
    }
}
