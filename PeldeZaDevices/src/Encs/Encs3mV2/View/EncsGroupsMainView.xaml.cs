/*
 * Code-behind for a WPF user control that shows the groups in GroupsDataGrid beside six panels,
 * one per group type. The constructor binds each panel to the same grid; grid selection changes
 * and type combo box changes are forwarded to all six panels. Rows can be reordered by dragging:
 * MouseMove records the source row and starts a Move drag, and Drop moves that group inside the
 * view model's Groups collection, then refreshes device names and channel addressing. Init must
 * run before any drop, because Drop reads the view model.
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
    /// <summary>
    /// ГРУППЫ
    /// </summary>
    /// <seealso cref="System.Windows.Controls.UserControl" />
    public partial class EncsGroupsMainView
    {
        #region Fields

        // ReSharper disable once InconsistentNaming
        private Encs3mV2ViewModel _encsViewModel;

        #endregion

        #region Constructors

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="EncsGroupsMainView" />.
        /// </summary>
        public EncsGroupsMainView()
        {
            InitializeComponent();

            // Each panel gets its own group type and the same grid instance.
            TsSelectedGroup.Init(EncsGroupType.Ts, GroupsDataGrid);
            DoubleTsSelectedGroup.Init(EncsGroupType.DoubleTs, GroupsDataGrid);
            DiSelectedGroup.Init(EncsGroupType.DiscreteInformation, GroupsDataGrid);
            TiSelectedGroup.Init(EncsGroupType.ScalableSumm, GroupsDataGrid);
            TiiSelectedGroup.Init(EncsGroupType.IntegrSumm, GroupsDataGrid);
            BitStringSelectedGroup.Init(EncsGroupType.Bitstring32, GroupsDataGrid);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Инициализация вью модели
        /// </summary>
        /// <param name="encsViewModel">Вью модель прибора ENCS</param>
        public void Init(Encs3mV2ViewModel encsViewModel)
        {
            _encsViewModel = encsViewModel;
        }

        /// <summary>
        /// Событие выделения ячеек таблицы с группами
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GroupsDataGrid_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            List<EncsGroup> selectedGroups = new List<EncsGroup>();

            // Only valid cells are kept. Several selected cells of one row collapse to one group
            // through Distinct, and groups with IsTsOprosa set are dropped. For example, selecting
            // three cells of row 1 and one cell of row 4 yields two groups.
            selectedGroups =
                GroupsDataGrid.SelectedCells.Where(c => c.IsValid)
                    .Select(
                        cell =>
                            (EncsGroup)cell.Item)
                    .Where(g => !g.IsTsOprosa)
                    .Distinct()
                    .ToList();

            // All six panels receive the same filtered list.
            TsSelectedGroup.GroupsDataGrid_SelectedCellsChanged(selectedGroups);
            DoubleTsSelectedGroup.GroupsDataGrid_SelectedCellsChanged(selectedGroups);
            DiSelectedGroup.GroupsDataGrid_SelectedCellsChanged(selectedGroups);
            TiSelectedGroup.GroupsDataGrid_SelectedCellsChanged(selectedGroups);
            TiiSelectedGroup.GroupsDataGrid_SelectedCellsChanged(selectedGroups);
            BitStringSelectedGroup.GroupsDataGrid_SelectedCellsChanged(selectedGroups);
        }

        /// <summary>
        /// Метод обновления формы после трансформации соответствующего комбобокса таблицы GroupsDataGrid
        /// </summary>
        private void TypeComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            TsSelectedGroup.TypeComboBox_SelectionChanged();
            DoubleTsSelectedGroup.TypeComboBox_SelectionChanged();
            DiSelectedGroup.TypeComboBox_SelectionChanged();
            TiSelectedGroup.TypeComboBox_SelectionChanged();
            TiiSelectedGroup.TypeComboBox_SelectionChanged();
            BitStringSelectedGroup.TypeComboBox_SelectionChanged();
        }


        /// <summary>
        /// Typing into a cell that is not yet in edit mode focuses the cell and starts editing, so
        /// a keystroke opens the editor. Senders that are not a DataGridCell are ignored.
        /// </summary>
        private void TextBlock_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            var cell = sender as DataGridCell;
            if (cell == null)
            {
                return;
            }
            if (cell.IsEditing)
            {
                return;
            }
            cell.Focus();
            GroupsDataGrid.BeginEdit();
        }

        /// <summary>
        /// Index of the drag source row. It is rewritten on every mouse move while the left button
        /// is held, and -1 means the pointer was over no generated row.
        /// </summary>
        private int rowIndex = -1;

        private void GroupsDataGrid_Drop(object sender, DragEventArgs e)
        {
            // The drop is ignored when there is no source row, when the pointer is over no row, or
            // when the target is the source row.
            if (rowIndex < 0)
            {
                return;
            }
            var index = GetCurrentRowIndex(e.GetPosition);
            if (index < 0)
            {
                return;
            }
            if (index == rowIndex)
            {
                return;
            }
            // The target index is taken before removal. With A,B,C,D, dragging 1 to 3 gives
            // A,C,D,B, and dragging 3 to 1 gives A,D,B,C.
            var droppedData = _encsViewModel.GroupsSettings.Groups[rowIndex];
            _encsViewModel.GroupsSettings.Groups.RemoveAt(rowIndex);
            _encsViewModel.GroupsSettings.Groups.Insert(index, droppedData);

            // After the reorder, every device refreshes its name and channel addressing is updated
            // when it exists.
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
                rowIndex = GetCurrentRowIndex(e.GetPosition);

                if (rowIndex < 0)
                {
                    return;
                }
                // A drag starts only from the currently selected row, so a press on another row
                // just selects it first.
                if (GroupsDataGrid.SelectedIndex != rowIndex)
                {
                    return;
                }
                var selectedGroup = GroupsDataGrid.Items[rowIndex] as EncsGroup;
                if (selectedGroup == null)
                {
                    return;
                }

                try
                {
                    const DragDropEffects dragDropEffects = DragDropEffects.Move;
                    // DoDragDrop blocks until the drag ends. Unless the effect is None, the moved
                    // group is selected again.
                    if (DragDrop.DoDragDrop(GroupsDataGrid, selectedGroup, dragDropEffects)
                        != DragDropEffects.None)
                    {
                        GroupsDataGrid.SelectedItem = selectedGroup;
                    }
                }
                catch
                {
                    // ignored
                }
            }
        }

        /// <summary>
        /// Matches both DragEventArgs.GetPosition and MouseEventArgs.GetPosition, so one hit test
        /// serves Drop and MouseMove.
        /// </summary>
        public delegate Point GetPosition(IInputElement element);

        private bool GetMouseTargetRow(Visual theTarget, GetPosition position)
        {
            // The row bounds and the pointer position are both in the row's own coordinates, so
            // Contains is a direct test.
            Rect rect = VisualTreeHelper.GetDescendantBounds(theTarget);
            Point point = position((IInputElement)theTarget);
            return rect.Contains(point);
        }

        private DataGridRow GetRowItem(int index)
        {
            // Returns null until containers are generated, and ContainerFromIndex gives null for
            // rows that are not realized; callers skip such rows.
            if (GroupsDataGrid.ItemContainerGenerator.Status !=
                    System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
            {
                return null;
            }
            return GroupsDataGrid.ItemContainerGenerator.ContainerFromIndex(index) as DataGridRow;
        }

        private int GetCurrentRowIndex(GetPosition pos)
        {
            // Scans rows in order and returns the first whose bounds contain the pointer, or -1.
            int curIndex = -1;
            for (int i = 0; i < GroupsDataGrid.Items.Count; i++)
            {
                var item = GetRowItem(i);
                if (item == null || !GetMouseTargetRow((Visual)item, pos))
                {
                    continue;
                }
                curIndex = i;
                break;
            }
            return curIndex;
        }
        #endregion
    }
}
