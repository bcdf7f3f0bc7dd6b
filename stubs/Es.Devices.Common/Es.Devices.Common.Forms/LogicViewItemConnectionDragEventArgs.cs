// Stand-in for Es.Devices.Common.Forms.LogicViewItemConnectionDragEventArgs of the maker's shared
// library (not shipped): a wire about to be drawn between two blocks; the handler says whether
// it may be.
using System;

namespace Es.Devices.Common.Forms
{
    public class LogicViewItemConnectionDragEventArgs : EventArgs
    {
        public LogicViewItemConnectionDragEventArgs(LogicViewItem source, LogicViewItem destination)
        {
            Source = source;
            Destination = destination;
            IsValidConnection = true;
        }

        public LogicViewItem Source { get; }

        public LogicViewItem Destination { get; }

        public bool IsValidConnection { get; set; }
    }
}
