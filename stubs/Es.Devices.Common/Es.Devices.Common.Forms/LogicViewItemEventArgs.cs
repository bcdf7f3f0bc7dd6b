// Stand-in for Es.Devices.Common.Forms.LogicViewItemEventArgs of the maker's shared library (not
// shipped): the block that was added to (NewItem) or removed from (OldItem) a logic editor.
using System;

namespace Es.Devices.Common.Forms
{
    public class LogicViewItemEventArgs : EventArgs
    {
        public LogicViewItemEventArgs(LogicViewItem newItem, LogicViewItem oldItem)
        {
            NewItem = newItem;
            OldItem = oldItem;
        }

        public LogicViewItem NewItem { get; }

        public LogicViewItem OldItem { get; }
    }
}
