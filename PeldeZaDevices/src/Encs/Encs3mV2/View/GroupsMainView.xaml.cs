/*
 * Shows a grid of groups next to six per-type panels, each tied to the grid in the constructor,
 * and forwards every grid selection change and type-combo change to all six. Rows are reordered by
 * dragging: MouseMove records the row under the pointer and starts a move drag only from the
 * selected row, and Drop moves that group in the view model's list to the row under the drop
 * point. Init must run before any drop, because Drop reads the view model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;


namespace PeldeZa.Devices.Encs.Encs3mV2.View
{
    public partial class GroupsMainView : UserControl
    {
        private Encs3mV2ViewModel _encsViewModel;
        /// <summary>
        /// Row where the last drag was started, or -1 when the pointer was over no row. Drop
        /// ignores drops while it is negative.
        /// </summary>
        private int rowIndex = -1;


        public GroupsMainView()
        {
            InitializeComponent();

            TsSelectedGroup.Init(GroupTypeEnum.Ts, GroupsDataGrid);
            DoubleTsSelectedGroup.Init(GroupTypeEnum.DoubleTs, GroupsDataGrid);
            DiSelectedGroup.Init(GroupTypeEnum.DiscreteInformation, GroupsDataGrid);
            TiSelectedGroup.Init(GroupTypeEnum.ScalableSumm, GroupsDataGrid);
            TiiSelectedGroup.Init(GroupTypeEnum.IntegrSumm, GroupsDataGrid);
            BitStringSelectedGroup.Init(GroupTypeEnum.Bitstring32, GroupsDataGrid);
        }

        public void Init(Encs3mV2ViewModel encsViewModel)
        {
            this._encsViewModel = encsViewModel;
        }

        private void GroupsDataGrid_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            List<Group> groups = new List<Group>();
            // Selecting several cells in one row yields that row once per cell, so Distinct
            // collapses them to one group. Groups flagged IsTsOprosa are never passed to the
            // panels.
            groups = GroupsDataGrid.SelectedCells.Where(c => c.IsValid).Select(cell => (Group)cell.Item)
                .Where(g => !g.IsTsOprosa).Distinct().ToList();
            TsSelectedGroup.GroupsDataGrid_SelectedCellsChanged(groups);
            DoubleTsSelectedGroup.GroupsDataGrid_SelectedCellsChanged(groups);
            DiSelectedGroup.GroupsDataGrid_SelectedCellsChanged(groups);
            TiSelectedGroup.GroupsDataGrid_SelectedCellsChanged(groups);
            TiiSelectedGroup.GroupsDataGrid_SelectedCellsChanged(groups);
            BitStringSelectedGroup.GroupsDataGrid_SelectedCellsChanged(groups);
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
            DataGridCell cell = sender as DataGridCell;
            if (cell == null)
            {
                return;
            }

            // Typing into a cell that is not being edited focuses it and opens the editor. While
            // it is already editing, the input is left to the editor.
            if (cell.IsEditing)
            {
                return;
            }
            cell.Focus();
            GroupsDataGrid.BeginEdit();
        }

        private void GroupsDataGrid_Drop(object sender, DragEventArgs e)
        {
            if (rowIndex < 0)
            {
                return;
            }
            int index = this.GetCurrentRowIndex(j => e.GetPosition(j));
            if (index < 0)
            {
                return;
            }
            if (index == rowIndex)
            {
                return;
            }
            // Removing first and then inserting shifts the target. For the list A B C D E with
            // rowIndex 1 and index 3, the result is A C D B E.
            Group item = _encsViewModel.GroupsSettings.Groups[rowIndex];
            _encsViewModel.GroupsSettings.Groups.RemoveAt(rowIndex);
            _encsViewModel.GroupsSettings.Groups.Insert(index, item);
            // After the reorder, every device refreshes its name and channel addressing updates
            // its parameters. ChannelsAdressing is skipped when it is null.
            foreach (var device in _encsViewModel.Devices.ListDevices)
            {
                device.RefreshName();
            }
            _encsViewModel.ChannelsAdressing?.UpdateParameters();
        }

        private void GroupsDataGrid_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                rowIndex = this.GetCurrentRowIndex(j => e.GetPosition(j));
                if (rowIndex < 0)
                {
                    return;
                }
                // A drag starts only from the row that is already selected.
                if (GroupsDataGrid.SelectedIndex != rowIndex)
                {
                    return;
                }
                var itm = GroupsDataGrid.Items[rowIndex] as Group;
                if (itm == null)
                {
                    return;
                }
                try
                {
                    DragDropEffects dragdropeffects = DragDropEffects.Move;
                    // DoDragDrop returns after the drop finishes. Any result other than None
                    // reselects the dragged group, and exceptions are logged, not rethrown.
                    if (DragDrop.DoDragDrop(GroupsDataGrid, itm, dragdropeffects)
                        != DragDropEffects.None)
                    {
                        GroupsDataGrid.SelectedItem = itm;
                    }
                }
                catch (Exception ex)
                {
                    AppServices.Log.Write(ex);
                }
            }
        }



        /// <summary>
        /// Gives a point relative to a given element, so the same row search serves both mouse and
        /// drag event args.
        /// </summary>
        public delegate Point GetPosition(IInputElement element);

        private bool GetMouseTargetRow(Visual theTarget, GetPosition position)
        {
            Rect rect = VisualTreeHelper.GetDescendantBounds(theTarget);
            Point point = position((IInputElement)theTarget);
            // Hit-tests against the bounds of the row's visual descendants, in the row's own
            // coordinates.
            return rect.Contains(point);
        }

        private DataGridRow GetRowItem(int index)
        {
            // Until the row containers are generated, no row is returned, so the search below
            // finds nothing and yields -1.
            if (GroupsDataGrid.ItemContainerGenerator.Status != System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
                return null;
            return GroupsDataGrid.ItemContainerGenerator.ContainerFromIndex(index) as DataGridRow;
        }

        /// <summary>
        /// Checks rows from the top and returns the first one whose bounds contain the pointer, or
        /// -1. Rows with no container are skipped.
        /// </summary>
        private int GetCurrentRowIndex(GetPosition pos)
        {
            int curIndex = -1;
            for (int i = 0; i < GroupsDataGrid.Items.Count; i++)
            {
                DataGridRow itm = GetRowItem(i);
                if (itm == null)
                    continue;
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
