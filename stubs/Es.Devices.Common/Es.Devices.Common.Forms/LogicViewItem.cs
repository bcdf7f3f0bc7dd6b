// Stand-in for Es.Devices.Common.Forms.LogicViewItem of the maker's shared library (not shipped):
// one block of a logic scheme (an input or a function), with its number, text, place and size,
// and the counts of its arguments (inputs) and results (outputs). The Create methods make the
// blocks; the numbers they take are the block's place in the editor.
using System.Drawing;

namespace Es.Devices.Common.Forms
{
    public class LogicViewItem
    {
        protected LogicViewItem(LogicViewItemFunction function, Point location, int argumentCount, bool fixedArguments)
        {
            Function = function;
            Location = location;
            ArgumentCount = argumentCount;
            FixedArguments = fixedArguments;
            ResultCount = 1;
        }

        public LogicViewItemFunction Function { get; }

        public bool IsInput => Function == LogicViewItemFunction.Input;

        public bool IsFunction => !IsInput;

        /// <summary>The number of the block (inputs and functions are numbered from 1).</summary>
        public int Index { get; set; }

        public string Text { get; set; }

        public Point Location { get; set; }

        public Size Size { get; set; }

        public int ArgumentCount { get; set; }

        public int ResultCount { get; set; }

        /// <summary>Whether the number of arguments is fixed by the function (RS flip-flop, comparison, timer, input).</summary>
        public bool FixedArguments { get; }

        public static LogicViewItem CreateInputItem(int index, int x)
        {
            return new LogicViewItem(LogicViewItemFunction.Input, new Point(x, 0), 0, true) { Index = index };
        }

        public static LogicViewItem CreateOrItem(int x, int y)
        {
            return new LogicViewItem(LogicViewItemFunction.Or, new Point(x, y), 0, false);
        }

        public static LogicViewItem CreateAndItem(int x, int y)
        {
            return new LogicViewItem(LogicViewItemFunction.And, new Point(x, y), 0, false);
        }

        public static LogicViewItem CreateXorItem(int x, int y)
        {
            return new LogicViewItem(LogicViewItemFunction.Xor, new Point(x, y), 0, false);
        }

        public static LogicViewItem CreateEqItem(int x, int y)
        {
            return new LogicViewItem(LogicViewItemFunction.Eq, new Point(x, y), 2, true);
        }

        /// <summary>An RS flip-flop: two arguments, set and reset.</summary>
        public static LogicViewItem CreateRsFfItem(int x)
        {
            return new LogicViewItem(LogicViewItemFunction.RsFf, new Point(x, 0), 2, true);
        }

        public static LogicViewItem CreateTimerItem(int x, int interval, LogicViewTimerType timerType)
        {
            return new LogicViewTimerItem(new Point(x, 0), interval, timerType);
        }
    }
}
