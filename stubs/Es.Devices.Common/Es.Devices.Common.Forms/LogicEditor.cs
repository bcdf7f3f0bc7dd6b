// Stand-in for the maker's logic editor control (Es.Devices.Common.Forms.LogicEditor), a WPF editor
// of logic schemes that no registry serves. It is a plain control that holds what it is given:
// the blocks (Items) and wires (Connections) of the scheme and the editor's settings; it draws
// nothing. A block added to or removed from Items raises ItemAdded or ItemRemoved (removing a block
// removes its wires too), a function block over MaximumFunctionCount is not taken, and a wire
// added to Connections is first offered to ConnectionDrag and left out when a handler refuses it.
// SetState loads a scheme without raising the events.
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;

namespace Es.Devices.Common.Forms
{
    public class LogicEditor : Control
    {
        private readonly BlockCollection _items;
        private readonly WireCollection _connections;
        private bool _loading;

        public LogicEditor()
        {
            _items = new BlockCollection(this);
            _connections = new WireCollection(this);
            TimerTypes = new LogicViewTimerType[0];
        }

        public event EventHandler<LogicViewItemEventArgs> ItemAdded;

        public event EventHandler<LogicViewItemEventArgs> ItemRemoved;

        public event EventHandler<LogicViewItemConnectionDragEventArgs> ConnectionDrag;

        public ObservableCollection<LogicViewItem> Items => _items;

        public ObservableCollection<LogicViewItemConnection> Connections => _connections;

        /// <summary>The kinds of timer that the timer blocks may take.</summary>
        public LogicViewTimerType[] TimerTypes { get; set; }

        public float TimeScale { get; set; }

        public int MaximumFunctionCount { get; set; } = int.MaxValue;

        public bool DebugModeAllowed { get; set; }

        public bool HasFinalItem { get; set; }

        public bool ShowFunctionIndices { get; set; }

        public bool IsValidityButtonVisible { get; set; }

        public bool IsCompareButtonVisible { get; set; }

        public bool IsTimerButtonVisible { get; set; } = true;

        public bool IsRsFfButtonVisible { get; set; }

        public bool IsEqButtonVisible { get; set; }

        /// <summary>Replaces the scheme by the given input blocks, function blocks and wires.</summary>
        public void SetState(LogicViewItem[] inputItems, LogicViewItem[] functionItems, LogicViewItemConnection[] connections)
        {
            _loading = true;
            try
            {
                _connections.Clear();
                _items.Clear();
                foreach (var item in (inputItems ?? new LogicViewItem[0]).Concat(functionItems ?? new LogicViewItem[0]))
                    _items.Add(item);
                foreach (var connection in connections ?? new LogicViewItemConnection[0])
                    _connections.Add(connection);
            }
            finally
            {
                _loading = false;
            }
        }

        private sealed class BlockCollection : ObservableCollection<LogicViewItem>
        {
            private readonly LogicEditor _editor;

            public BlockCollection(LogicEditor editor)
            {
                _editor = editor;
            }

            protected override void InsertItem(int index, LogicViewItem item)
            {
                if (item == null || Contains(item))
                    return;
                if (!_editor._loading && item.IsFunction && this.Count(x => x.IsFunction) >= _editor.MaximumFunctionCount)
                    return;
                base.InsertItem(index, item);
                if (!_editor._loading)
                    _editor.ItemAdded?.Invoke(_editor, new LogicViewItemEventArgs(item, null));
            }

            protected override void RemoveItem(int index)
            {
                var item = this[index];
                base.RemoveItem(index);
                if (_editor._loading)
                    return;
                foreach (var connection in _editor._connections.Where(c => c.Source == item || c.Destination == item).ToList())
                    _editor._connections.Remove(connection);
                _editor.ItemRemoved?.Invoke(_editor, new LogicViewItemEventArgs(null, item));
            }
        }

        private sealed class WireCollection : ObservableCollection<LogicViewItemConnection>
        {
            private readonly LogicEditor _editor;

            public WireCollection(LogicEditor editor)
            {
                _editor = editor;
            }

            protected override void InsertItem(int index, LogicViewItemConnection item)
            {
                if (item == null)
                    return;
                if (!_editor._loading)
                {
                    var drag = new LogicViewItemConnectionDragEventArgs(item.Source, item.Destination);
                    _editor.ConnectionDrag?.Invoke(_editor, drag);
                    if (!drag.IsValidConnection)
                        return;
                }
                base.InsertItem(index, item);
            }
        }
    }
}
