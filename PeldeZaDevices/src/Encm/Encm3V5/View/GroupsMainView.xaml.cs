/*
 * Code-behind for a grid of groups. It passes selection and type-combo changes to six per-type
 * detail panels, and it lets the user reorder groups by dragging rows. The constructor ties each
 * panel to the grid and gives it a group type. Init stores the view model, which the drop handler
 * reads groups, devices and channel addressing from. A drag begins in the mouse-move handler,
 * which records the source row in rowIndex. The drop handler hit-tests the generated row
 * containers to find the target row, moves the group in the view model's collection, and then
 * refreshes device names and channel addressing parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;

namespace PeldeZa.Devices.Encm.Encm3V5.View
{
    /// <summary>
    /// Логика взаимодействия для GroupsMainView.xaml
    /// </summary>
    public partial class GroupsMainView
    {
        #region Private Fields

        /// <summary>
        /// Set only by Init. It supplies the group collection, the device list and the channel
        /// addressing that are updated after a drop.
        /// </summary>
        private Encm3V5ViewModel _viewModel;
        /// <summary>
        /// Index of the row under the mouse at the last move with the left button pressed. A value
        /// of -1 means there is no source row, and the drop handler then does nothing.
        /// </summary>
        private int rowIndex = -1;

        #endregion


        #region Constructor

        public GroupsMainView()
        {
            InitializeComponent();

            // Each panel gets the grid and the one group type it handles, so it can react to the
            // grid's selection.
            TsSelectedGroup.Init(GroupTypeEnum.Ts, GroupsDataGrid);
            DoubleTsSelectedGroup.Init(GroupTypeEnum.DoubleTs, GroupsDataGrid);
            DiSelectedGroup.Init(GroupTypeEnum.DiscreteInformation, GroupsDataGrid);
            TiSelectedGroup.Init(GroupTypeEnum.ScalableSumm, GroupsDataGrid);
            TiiSelectedGroup.Init(GroupTypeEnum.IntegrSumm, GroupsDataGrid);
            BitStringSelectedGroup.Init(GroupTypeEnum.Bitstring32, GroupsDataGrid);
        }


        #endregion


        #region Public Methods

        public void Init(Encm3V5ViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        #endregion


        #region privates

        private void GroupsDataGrid_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            var groups = new List<Group>();
            // Cells of one row all map to the same Group, so Distinct leaves one entry per row;
            // for example, three cells in row 2 and one in row 5 give two groups. Invalid cells
            // are dropped before the cast, and groups with IsTsOprosa set are left out.
            groups = GroupsDataGrid.SelectedCells
                .Where(c => c.IsValid)
                .Select(cell =>
                {
                    var cellInfo = cell;
                    return (Group) cellInfo.Item;
                })
                .Where(g => !g.IsTsOprosa)
                .Distinct()
                .ToList();

            // Every panel receives the same filtered list, which is empty when nothing valid is
            // selected.
            TsSelectedGroup.GroupsDataGrid_SelectedCellsChanged(groups);
            DoubleTsSelectedGroup.GroupsDataGrid_SelectedCellsChanged(groups);
            DiSelectedGroup.GroupsDataGrid_SelectedCellsChanged(groups);
            TiSelectedGroup.GroupsDataGrid_SelectedCellsChanged(groups);
            TiiSelectedGroup.GroupsDataGrid_SelectedCellsChanged(groups);
            BitStringSelectedGroup.GroupsDataGrid_SelectedCellsChanged(groups);
        }


        private void TypeComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The combo change is forwarded to all six panels without arguments.
            TsSelectedGroup.TypeComboBox_SelectionChanged();
            DoubleTsSelectedGroup.TypeComboBox_SelectionChanged();
            DiSelectedGroup.TypeComboBox_SelectionChanged();
            TiSelectedGroup.TypeComboBox_SelectionChanged();
            TiiSelectedGroup.TypeComboBox_SelectionChanged();
            BitStringSelectedGroup.TypeComboBox_SelectionChanged();
        }


        private void TextBlock_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Senders other than a DataGridCell are ignored.
            var cell = sender as DataGridCell;

            if (cell == null)
            {
                return;
            }

            // A cell already in edit mode takes the text in its editor. Otherwise the cell is
            // focused and the grid is put into edit mode.
            if (cell.IsEditing)
            {
                return;
            }

            cell.Focus();
            GroupsDataGrid.BeginEdit();
        }


        #endregion

        /// <summary>
        /// Matches the GetPosition methods of mouse and drag event args, so one hit-test routine
        /// serves both MouseMove and Drop.
        /// </summary>
        public delegate Point GetPosition(IInputElement element);

        private void GroupsDataGrid_Drop(object sender, DragEventArgs e)
        {
            // No source row was recorded by the mouse-move handler.
            if (rowIndex < 0)
            {
                return;
            }

            // The target is the first row whose bounds contain the drop point. Dropping outside
            // every row, or onto the source row, leaves the order unchanged.
            var index = GetCurrentRowIndex(e.GetPosition);

            if (index < 0)
            {
                return;
            }

            if (index == rowIndex)
            {
                return;
            }

            // Removing and then inserting at the target index moves the group. For example, with
            // A,B,C,D, dragging row 1 onto row 3 gives A,C,D after removal, and inserting at 3
            // (equal to Count) gives A,C,D,B.
            var group = _viewModel.GroupsSettings.Groups[rowIndex];
            _viewModel.GroupsSettings.Groups.RemoveAt(rowIndex);
            _viewModel.GroupsSettings.Groups.Insert(index, group);

            // Device names and channel addressing parameters are refreshed after each reorder.
            foreach (var device in _viewModel.Devices.ListDevices)
            {
                device.RefreshName();
            }

            _viewModel.ChannelsAdressing?.UpdateParameters();
        }


        private void GroupsDataGrid_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // DoDragDrop blocks until the drop finishes, so rowIndex still holds the source
                // row when the Drop handler reads it.
                rowIndex = GetCurrentRowIndex(e.GetPosition);

                if (rowIndex < 0)
                {
                    return;
                }

                // A drag starts only from the currently selected row.
                if (GroupsDataGrid.SelectedIndex != rowIndex)
                {
                    return;
                }

                if (!(GroupsDataGrid.Items[rowIndex] is Group selectedItem))
                {
                    return;
                }

                try
                {
                    DragDropEffects dragDropEffects = DragDropEffects.Move;

                    // If the drag ends with an effect other than None, the dragged group is
                    // selected again at its new position.
                    if (DragDrop.DoDragDrop(GroupsDataGrid, selectedItem, dragDropEffects)
                        != DragDropEffects.None)
                    {
                        GroupsDataGrid.SelectedItem = selectedItem;
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions during the drag are logged and not rethrown.
                    AppServices.Log.Write(ex);
                }
            }
        }


        private bool GetMouseTargetRow(Visual theTarget, GetPosition position)
        {
            // True when the point from the delegate, measured relative to the element, lies inside
            // the bounds of the element and its descendants.
            Rect rect = VisualTreeHelper.GetDescendantBounds(theTarget);
            Point point = position((IInputElement) theTarget);
            return rect.Contains(point);
        }


        private DataGridRow GetRowItem(int index)
        {
            // Until container generation has finished, every row is treated as having no
            // container. Rows without a container, for example virtualized ones, can never be hit.
            if (GroupsDataGrid.ItemContainerGenerator.Status
                != System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
            {
                return null;
            }

            return GroupsDataGrid.ItemContainerGenerator.ContainerFromIndex(index) as DataGridRow;
        }


        private int GetCurrentRowIndex(GetPosition pos)
        {
            int curIndex = -1;
            // Scans rows in order and returns the first hit, or -1 if there is none.
            for (int i = 0; i < GroupsDataGrid.Items.Count; i++)
            {
                DataGridRow itm = GetRowItem(i);
                if (itm != null && GetMouseTargetRow(itm, pos))
                {
                    curIndex = i;
                    break;
                }
            }

            return curIndex;
        }
    }
}
