// Stand-in for Es.Devices.Common.Forms.LogicViewItemConnection of the maker's shared library (not
// shipped): a wire of a logic scheme from a result (output) of one block to an argument (input)
// of another, possibly inverted.
namespace Es.Devices.Common.Forms
{
    public class LogicViewItemConnection
    {
        public LogicViewItemConnection(LogicViewItem source, LogicViewItem destination)
        {
            Source = source;
            Destination = destination;
        }

        public LogicViewItem Source { get; }

        public LogicViewItem Destination { get; }

        public bool IsSourceInput => Source != null && Source.IsInput;

        public int ResultIndex { get; set; }

        public int ArgumentIndex { get; set; }

        public bool Inverted { get; set; }
    }
}
