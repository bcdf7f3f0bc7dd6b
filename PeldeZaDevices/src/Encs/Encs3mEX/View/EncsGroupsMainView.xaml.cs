/*
 * Runs the groups table and six selected-group panels. The constructor binds each panel to one
 * group type and to the shared grid. Grid selection and type-combo changes are forwarded to all
 * panels, and each panel gets the same filtered group list on a selection change. Rows are
 * reordered by dragging: mouse moves with the left button held record the row under the pointer in
 * rowIndex and start a drag from an already selected row. The drop handler reads rowIndex, moves
 * that group inside the view model's collection, then refreshes device names and channel
 * addressing, so Init must run before any drop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;

namespace PeldeZa.Devices.Encs.Encs3mEX.View
{
    public partial class EncsGroupsMainView : UserControl
    {
        /// <summary>
        /// Set by Init and used only by the drop handler; a drop before Init would dereference
        /// null.
        /// </summary>
        private Encs3mEXViewModel _encsViewModel;

        /// <summary>
        /// Matches the GetPosition methods of both MouseEventArgs and DragEventArgs, so one
        /// hit-test routine serves mouse moves and drops.
        /// </summary>
        public delegate Point GetPosition(IInputElement element);
        /// <summary>
        /// Source row of a drag, updated on every move with the left button held; -1 means the
        /// pointer was not over a row.
        /// </summary>
        int rowIndex = -1;

        public EncsGroupsMainView()
        {
            InitializeComponent();

            // Each panel is told which group type it handles and which grid it works against.
            TsSelectedGroup.Init(EncsGroupType.Ts, GroupsDataGrid);
            DoubleTsSelectedGroup.Init(EncsGroupType.DoubleTs, GroupsDataGrid);
            DiSelectedGroup.Init(EncsGroupType.DiscreteInformation, GroupsDataGrid);
            TiSelectedGroup.Init(EncsGroupType.ScalableSumm, GroupsDataGrid);
            TiiSelectedGroup.Init(EncsGroupType.IntegrSumm, GroupsDataGrid);
            BitStringSelectedGroup.Init(EncsGroupType.Bitstring32, GroupsDataGrid);
        }

        public void Init(Encs3mEXViewModel encsViewModel)
        {
            _encsViewModel = encsViewModel;
        }


        private void GroupsDataGrid_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {

            List<EncsGroup> selectedGroups = new List<EncsGroup>();
            // Cells are reduced to their row items, so a row with three selected cells gives one
            // group after Distinct, and groups flagged IsTsOprosa are left out.
            selectedGroups = GroupsDataGrid.SelectedCells.Where(c => c.IsValid).Select(cell =>
            {
                var x = cell;
                return (EncsGroup)x.Item;
            })
                .Where(g => !g.IsTsOprosa)
                .Distinct().ToList();

            // Every panel receives the same list, even when it is empty.
            TsSelectedGroup.GroupsDataGrid_SelectedCellsChanged(selectedGroups);
            DoubleTsSelectedGroup.GroupsDataGrid_SelectedCellsChanged(selectedGroups);
            DiSelectedGroup.GroupsDataGrid_SelectedCellsChanged(selectedGroups);
            TiSelectedGroup.GroupsDataGrid_SelectedCellsChanged(selectedGroups);
            TiiSelectedGroup.GroupsDataGrid_SelectedCellsChanged(selectedGroups);
            BitStringSelectedGroup.GroupsDataGrid_SelectedCellsChanged(selectedGroups);

        }

        private void TypeComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            TsSelectedGroup.TypeComboBox_SelectionChanged();
            DoubleTsSelectedGroup.TypeComboBox_SelectionChanged();
            DiSelectedGroup.TypeComboBox_SelectionChanged();
            TiSelectedGroup.TypeComboBox_SelectionChanged();
            TiiSelectedGroup.TypeComboBox_SelectionChanged();
            BitStringSelectedGroup.TypeComboBox_SelectionChanged();

        }

        private void TextBlock_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // When the cell is not already editing, a keystroke focuses it and starts edit mode on
            // the grid.
            var cell = sender as DataGridCell;
            if (cell == null)
                return;
            if (cell.IsEditing)
                return;
            cell.Focus();
            GroupsDataGrid.BeginEdit();
        }

        private void GroupsDataGrid_Drop(object sender, DragEventArgs e)
        {
            // Nothing is dragged unless the last move found a source row.
            if (rowIndex < 0)
                return;

            // Dropping outside any row, or back on the source row, changes nothing.
            var index = GetCurrentRowIndex(e.GetPosition);
            if (index < 0)
                return;
            if (index == rowIndex)
                return;

            // The index is applied after the removal, so the moved group lands at the target row's
            // index: with [A,B,C,D,E], dropping B on row 3 gives [A,C,D,B,E].
            var selectedGroup = _encsViewModel.GroupsSettings.Groups[rowIndex];
            _encsViewModel.GroupsSettings.Groups.RemoveAt(rowIndex);
            _encsViewModel.GroupsSettings.Groups.Insert(index, selectedGroup);

            // After the order changes, every device rebuilds its name, and channel addressing is
            // updated when it exists.
            foreach (var device in _encsViewModel.Devices.ListDevices)
                device.RefreshName();

            _encsViewModel.ChannelsAdressing?.UpdateParameters();

        }

        private void GroupsDataGrid_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // Recomputed on every move, so a later drop uses the row where the drag began.
                rowIndex = GetCurrentRowIndex(e.GetPosition);
                if (rowIndex < 0)
                    return;

                // Only the currently selected row can be dragged; pressing on another row only
                // moves the selection.
                if (GroupsDataGrid.SelectedIndex != rowIndex)
                    return;


                var row = GroupsDataGrid.Items[rowIndex] as EncsGroup;
                if (row == null)
                    return;

                try
                {
                    DragDropEffects dragEffect = DragDropEffects.Move;
                    // DoDragDrop returns only once the drag ends, so the drop handler has already
                    // reordered the items and the moved group is selected again.
                    if (DragDrop.DoDragDrop(GroupsDataGrid, row, dragEffect) != DragDropEffects.None)
                    {
                        GroupsDataGrid.SelectedItem = row;
                    }
                }
                catch { }
            }
        }


        private bool GetMouseTargetRow(Visual theTarget, GetPosition position)
        {
            // Compares the row's visual bounds with the pointer position taken relative to that
            // same row.
            Rect rect = VisualTreeHelper.GetDescendantBounds(theTarget);
            Point point = position((IInputElement)theTarget);
            return rect.Contains(point);
        }

        private DataGridRow GetRowItem(int index)
        {
            // Returns null until the grid has generated its row containers; rows with no container
            // are also returned as null.
            if (GroupsDataGrid.ItemContainerGenerator.Status != System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
                return null;
            return GroupsDataGrid.ItemContainerGenerator.ContainerFromIndex(index) as DataGridRow;
        }

        /// <summary>
        /// Linear scan that returns the first row containing the point, or -1 when none does or no
        /// containers exist.
        /// </summary>
        private int GetCurrentRowIndex(GetPosition pos)
        {
            int curIndex = -1;
            for (int i = 0; i < GroupsDataGrid.Items.Count; i++)
            {
                DataGridRow itm = GetRowItem(i);
                if (itm == null) continue;
                if (GetMouseTargetRow(itm, pos))
                {
                    curIndex = i;
                    break;
                }
            }
            return curIndex;
        }


    }
}
