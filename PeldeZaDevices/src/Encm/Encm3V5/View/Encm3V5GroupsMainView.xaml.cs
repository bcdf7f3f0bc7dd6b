/*
 * Shows the list of groups in a grid and passes grid events on to six editors for the selected
 * group, one per group type. Each editor is initialized in the constructor with its group type and
 * the shared grid. Every selection change and every type-combo change is sent to all six editors.
 * Rows are reordered by drag and drop: a mouse move with the left button held records the source
 * row in rowIndex and starts a drag, and the drop moves that group in the view model's Groups
 * list. Init must supply the view model before any drop, because the drop handler reads it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DataGrid = System.Windows.Controls.DataGrid;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;

namespace PeldeZa.Devices.Encm.Encm3V5.View {
    /// <summary>
    /// Interaction logic for Encm3V5GroupsMainView.xaml
    /// </summary>
    public partial class EncsGroupsMainView : UserControl {
        /// <summary>
        /// Index of the row being dragged, or -1 for none. MouseMove sets it and Drop reads it.
        /// </summary>
        private int rowIndex = -1;
        /// <summary>
        /// Assigned only by Init. Drop dereferences it without a null check.
        /// </summary>
        Encm3V5ViewModel _viewModel = null;
        public EncsGroupsMainView() {
            InitializeComponent();

            // Every editor gets the same grid instance, so all of them see one shared selection.
            TsSelectedGroup.Init(EncsGroupType.Ts, GroupsDataGrid);
            DoubleTsSelectedGroup.Init(EncsGroupType.DoubleTs, GroupsDataGrid);
            DiSelectedGroup.Init(EncsGroupType.DiscreteInformation, GroupsDataGrid);
            TiSelectedGroup.Init(EncsGroupType.ScalableSumm, GroupsDataGrid);
            TiiSelectedGroup.Init(EncsGroupType.IntegrSumm, GroupsDataGrid);
            BitStringSelectedGroup.Init(EncsGroupType.Bitstring32, GroupsDataGrid);
        }

        public void Init(Encm3V5ViewModel viewModel) {
            _viewModel = viewModel;
        }

        private void GroupsDataGrid_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e) {
            List<EncsGroup> groups = new List<EncsGroup>();
            // Invalid cells are dropped, and each cell is mapped to its row item. Distinct
            // collapses cells of the same row into one group, so three selected cells spread over
            // two rows give two groups. Groups whose IsTsOprosa is true are excluded.
            groups = GroupsDataGrid.SelectedCells.Where(c => c.IsValid).Select(cell => (EncsGroup)cell.Item).Distinct().Where(g => g.IsTsOprosa == false).ToList();

            // All six editors receive the same filtered list.
            TsSelectedGroup.GroupsDataGrid_SelectedCellsChanged(groups);
            DoubleTsSelectedGroup.GroupsDataGrid_SelectedCellsChanged(groups);
            DiSelectedGroup.GroupsDataGrid_SelectedCellsChanged(groups);
            TiSelectedGroup.GroupsDataGrid_SelectedCellsChanged(groups);
            TiiSelectedGroup.GroupsDataGrid_SelectedCellsChanged(groups);
            BitStringSelectedGroup.GroupsDataGrid_SelectedCellsChanged(groups);
        }

        private void TypeComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            TsSelectedGroup.TypeComboBox_SelectionChanged();
            DoubleTsSelectedGroup.TypeComboBox_SelectionChanged();
            DiSelectedGroup.TypeComboBox_SelectionChanged();
            TiSelectedGroup.TypeComboBox_SelectionChanged();
            TiiSelectedGroup.TypeComboBox_SelectionChanged();
            BitStringSelectedGroup.TypeComboBox_SelectionChanged();
        }

        /// <summary>
        /// Typing into a cell that is not being edited focuses it and starts editing. Senders that
        /// are not DataGridCell instances are ignored.
        /// </summary>
        private void TextBlock_PreviewTextInput(object sender, TextCompositionEventArgs e) {
            DataGridCell cell = sender as DataGridCell;
            if (cell == null) {
                return;
            }
            // A cell that is already editing takes the input normally.
            if (cell.IsEditing) {
                return;
            }
            cell.Focus();
            GroupsDataGrid.BeginEdit();
        }

        private void GroupsDataGrid_Drop(object sender, DragEventArgs e) {
            if (rowIndex < 0)
                return;
            // The drop target is found by hit-testing rows with the drop event's own mouse
            // position. A result of -1 means the pointer is over no realized row.
            int index = this.GetCurrentRowIndex(new GetPosition(e.GetPosition));
            if (index < 0)
                return;
            if (index == this.rowIndex)
                return;
            // Grid row indices are used directly as indices into Groups. Removing and then
            // inserting keeps the count unchanged, so the target index stays valid. For example,
            // moving row 1 to index 3 removes the item at 1 and inserts it at 3.
            EncsGroup tempGroup = _viewModel.GroupsSettings.Groups[rowIndex];
            _viewModel.GroupsSettings.Groups.RemoveAt(rowIndex);
            _viewModel.GroupsSettings.Groups.Insert(index, tempGroup);
            // After the reorder, every device refreshes its name. Channel addressing is then
            // updated only if that object exists.
            foreach (var item in _viewModel.Devices.ListDevices) {
                item.RefreshName();
            }
            _viewModel.ChannelsAdressing?.UpdateParameters();
        }

        #region Methods
        /// <summary>
        /// Lets one hit-test routine accept GetPosition from both mouse and drag event arguments.
        /// </summary>
        public delegate Point GetPosition(IInputElement element);
        /// <summary>
        /// A drag starts only when the row under the cursor is the selected row and its item is an
        /// EncsGroup.
        /// </summary>
        private void GroupsDataGrid_MouseMove(object sender, MouseEventArgs e) {
            if (e.LeftButton == MouseButtonState.Pressed) {
                rowIndex = this.GetCurrentRowIndex(new GetPosition(e.GetPosition));
                if (rowIndex < 0)
                    return;
                if (GroupsDataGrid.SelectedIndex != rowIndex)
                    return;
                if (!(GroupsDataGrid.Items[rowIndex] is EncsGroup dragToGroup))
                    return;


                try {
                    DragDropEffects dragdropeffects = DragDropEffects.Move;
                    // DoDragDrop blocks until the drop finishes, so the Drop handler runs inside
                    // this call. Afterwards the dragged group is reselected unless the effect was
                    // None.
                    if (DragDrop.DoDragDrop(GroupsDataGrid, dragToGroup, dragdropeffects) != DragDropEffects.None) {
                        GroupsDataGrid.SelectedItem = dragToGroup;
                    }
                } catch {
                }
            }
        }
        /// <summary>
        /// Compares the pointer position, taken relative to the row, with the row's descendant
        /// bounds in its own coordinates.
        /// </summary>
        private bool GetMouseTargetRow(Visual theTarget, GetPosition position) {
            Rect rect = VisualTreeHelper.GetDescendantBounds(theTarget);
            Point point = position((IInputElement)theTarget);
            return rect.Contains(point);
        }
        /// <summary>
        /// Returns null until row containers have been generated. It also returns null for rows
        /// that have no realized container.
        /// </summary>
        private DataGridRow GetRowItem(int index) {
            if (GroupsDataGrid.ItemContainerGenerator.Status != System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
                return null;
            return GroupsDataGrid.ItemContainerGenerator.ContainerFromIndex(index) as DataGridRow;
        }
        /// <summary>
        /// Scans rows in order and returns the first whose bounds contain the point, or -1.
        /// </summary>
        private int GetCurrentRowIndex(GetPosition pos) {
            int curIndex = -1;
            for (int i = 0; i < GroupsDataGrid.Items.Count; i++) {
                DataGridRow itm = GetRowItem(i);
                if (itm == null)
                    continue;
                if (GetMouseTargetRow(itm, pos)) {
                    curIndex = i;
                    break;
                }
            }
            return curIndex;
        }
        #endregion
    }
}
