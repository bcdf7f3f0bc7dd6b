/*
 * Lets the user reorder the device grid by dragging rows, with the view model as the data context.
 * MouseMove records the source row in rowIndex and starts a Move drag, but only when the button is
 * held over the already-selected row. Drop then finds the row under the cursor and moves the
 * device within ListDevices to that position. It then refreshes every device's name and updates
 * channel addressing. Both handlers locate rows by hit-testing each generated row container.
 */
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PeldeZa.Devices.Encs.Encs3mEX.View
{
    /// <summary>
    /// Логика взаимодействия для EncsDevicesView.xaml
    /// </summary>
    public partial class EncsDevicesView : UserControl
    {
        private Encs3mEXViewModel _encsViewModel;
        /// <summary>
        /// Index of the row where the drag began, or -1. MouseMove sets it and Drop reads it, so
        /// Drop ignores drops that did not start from a grid row.
        /// </summary>
        private int rowIndex = -1;

        public EncsDevicesView(Encs3mEXViewModel encsViewModel)
        {
            this.InitializeComponent();
            this._encsViewModel = encsViewModel;
            this.DataContext = encsViewModel;
        }

        #region Перетащить строку

        private void devicesDataGrid_Drop(object sender, DragEventArgs e)
        {
            // проверка на корректность перетаскивания
            if (this.rowIndex < 0)
                return;
            int currentRow = this.GetCurrentRowIndex(e.GetPosition);
            if (currentRow < 0)
                return;
            if (currentRow == this.rowIndex)
                return;

            // перетащить строку данных
            EncsDevice dataRow = this._encsViewModel.Devices.ListDevices[this.rowIndex];
            // Example: dragging row 4 onto row 1 does RemoveAt(4), then Insert(1), so the device
            // lands at index 1 and old rows 1–3 shift down by one.
            this._encsViewModel.Devices.ListDevices.RemoveAt(this.rowIndex);
            this._encsViewModel.Devices.ListDevices.Insert(currentRow, dataRow);

            // Every device is refreshed, not only the moved one, because all rows between the two
            // indices change position.
            foreach (EncsDevice enc in this._encsViewModel.Devices.ListDevices)
                enc.RefreshName();

            // When ChannelsAdressing is null, the update is skipped.
            this._encsViewModel.ChannelsAdressing?.UpdateParameters();
        }

        private void devicesDataGrid_MouseMove(object sender, MouseEventArgs e)
        {
            // Get the current mouse position
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // Grid item indices are used, and Drop later applies the same index to
                // ListDevices.
                this.rowIndex = this.GetCurrentRowIndex(e.GetPosition);
                if (this.rowIndex < 0)
                    return;
                if (this.devicesDataGrid.SelectedIndex != this.rowIndex)
                    return;

                EncsDevice row = this.devicesDataGrid.Items[this.rowIndex] as EncsDevice;
                if (row == null)
                    return;
                try
                {
                    DragDropEffects status = DragDropEffects.Move;
                    // DoDragDrop blocks until the drop finishes, so Drop has already run before
                    // the row is reselected here. Any exception from the drag is swallowed.
                    if (DragDrop.DoDragDrop(this.devicesDataGrid, row, status) != DragDropEffects.None)
                        this.devicesDataGrid.SelectedItem = row;
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Both the bounds and the point are in the row's own coordinates, so the test is whether
        /// the cursor lies inside that row.
        /// </summary>
        private bool GetMouseTargetRow(System.Windows.Media.Visual theTarget, GetPosition position)
        {
            Rect rect = System.Windows.Media.VisualTreeHelper.GetDescendantBounds(theTarget);
            Point point = position((IInputElement)theTarget);
            return rect.Contains(point);
        }

        private DataGridRow GetRowItem(int index)
        {
            // While containers are not yet generated, this returns null and the row counts as not
            // under the cursor.
            if (this.devicesDataGrid.ItemContainerGenerator.Status != System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
                return (DataGridRow)null;
            return this.devicesDataGrid.ItemContainerGenerator.ContainerFromIndex(index) as DataGridRow;
        }

        /// <summary>
        /// Matches the signature of GetPosition on both DragEventArgs and MouseEventArgs, so either
        /// handler can pass its method.
        /// </summary>
        public delegate Point GetPosition(IInputElement element);

        /// <summary>
        /// Scans rows in order and returns the first one containing the cursor, or -1 when none
        /// does.
        /// </summary>
        private int GetCurrentRowIndex(GetPosition pos)
        {
            int curIndex = -1;
            for (int i = 0; i < this.devicesDataGrid.Items.Count; ++i)
            {
                DataGridRow itm = this.GetRowItem(i);
                if (itm != null && this.GetMouseTargetRow((System.Windows.Media.Visual)itm, pos))
                {
                    curIndex = i;
                    break;
                }
            }
            return curIndex;
        }
        #endregion
    }
}
