/*
 * Code-behind for the groups table: it forwards grid selection and type changes to four
 * selected-group panels and supports drag-and-drop reordering of rows. Each panel is bound to one
 * group type and to the same grid in the constructor. A left-button mouse move over the selected
 * row records its index in rowIndex and starts a drag. On drop, the row under the cursor is found
 * the same way, and the group is moved in the view model's ListGroups. Init must supply the view
 * model before a drop, since Drop reads _viewModel.
 */
using PeldeZa.Devices.Enkm.EnkmV2.ViewModel;
using PeldeZa.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace PeldeZa.Devices.Enkm.EnkmV2.View
{
    /// <summary>
    /// Логика взаимодействия для GroupsMainView.xaml
    /// </summary>
    public partial class GroupsMainView : UserControl
    {
        #region [Public methods]

        /// <summary>
        /// Конструктор
        /// </summary> 
        public GroupsMainView()
        {          
            InitializeComponent();
            // Each panel receives its own group type and the shared grid, so later selection and
            // type events can be sent to all four alike.
            TsSelectedGroup.Init(GroupTypeEnum.Ts, GroupsDataGrid);
            DiSelectedGroup.Init(GroupTypeEnum.DiscreteInformation, GroupsDataGrid);
            TiSelectedGroup.Init(GroupTypeEnum.ScalableSumm, GroupsDataGrid);
            TiiSelectedGroup.Init(GroupTypeEnum.IntegrSumm, GroupsDataGrid);
        }

        /// <summary>
        /// Инициализация
        /// </summary>
        /// <param name="viewModel"> ViewModel </param>
        public void Init(EnkmV2ViewModel viewModel)
        {
            _viewModel = viewModel;
        }
        #endregion

        #region [Events]
        private void GroupsDataGrid_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            List<Group> selectedGroups = new List<Group>();
            
            // A row with several selected cells would otherwise appear several times, so Distinct
            // leaves one Group per row. Cells that are not valid are dropped first.
            selectedGroups = GroupsDataGrid.SelectedCells.Where(c => c.IsValid).Select((cell) => (Group) cell.Item).Distinct().ToList();
            TsSelectedGroup.GroupsDataGrid_SelectedCellsChanged(selectedGroups);
            DiSelectedGroup.GroupsDataGrid_SelectedCellsChanged(selectedGroups);
            TiSelectedGroup.GroupsDataGrid_SelectedCellsChanged(selectedGroups);
            TiiSelectedGroup.GroupsDataGrid_SelectedCellsChanged(selectedGroups);
        }

        private void TypeComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            TsSelectedGroup.TypeComboBox_SelectionChanged();
            DiSelectedGroup.TypeComboBox_SelectionChanged();
            TiSelectedGroup.TypeComboBox_SelectionChanged();
            TiiSelectedGroup.TypeComboBox_SelectionChanged();
        }

        /// <summary>
        /// Typing into a cell that is not in edit mode focuses it and starts editing the grid.
        /// Senders other than DataGridCell are ignored.
        /// </summary>
        private void TextBlock_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (!(sender is DataGridCell textBlock))
                return;

            if (textBlock.IsEditing)
                return;

            textBlock.Focus();
            GroupsDataGrid.BeginEdit();
        }

        private void GroupsDataGrid_Drop(object sender, DragEventArgs e)
        {
            // rowIndex is the source row recorded by MouseMove, and a value of -1 means no drag
            // source was found.
            if (rowIndex < 0)
                return;
            int index = GetCurrentRowIndex(new GetPosition(e.GetPosition));
            if (index < 0)
                return;
            if (index == rowIndex)
                return;
            // The grid row index is used directly in ListGroups, so grid rows must follow
            // ListGroups in order. For example, moving 1 to 3 in [A,B,C,D] removes B to give
            // [A,C,D], then inserts it at 3 to give [A,C,D,B].
            var item = _viewModel.Groups.ListGroups[rowIndex];
            _viewModel.Groups.ListGroups.RemoveAt(rowIndex);
            _viewModel.Groups.ListGroups.Insert(index, item);

            // Device names are refreshed after every reorder, and channel addressing is updated
            // only when it exists.
            foreach (Device device in _viewModel.Devices.ListDevices)
            {
                device.RefreshName();            
            }
            _viewModel.ChannelsAdressing?.UpdateParameters();
        }

        /// <summary>
        /// Wraps the GetPosition of either MouseEventArgs or DragEventArgs, so one row hit test
        /// serves both mouse moves and drops.
        /// </summary>
        public delegate Point GetPosition(IInputElement element);

        private void GroupsDataGrid_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton != MouseButtonState.Pressed)
                return;

            rowIndex = GetCurrentRowIndex(new GetPosition(e.GetPosition));
            if (rowIndex < 0)
                return;
            // A drag starts only from the row that is already selected. Pressing on another row
            // just records its index.
            if (GroupsDataGrid.SelectedIndex != rowIndex)
                return;
            if (!(GroupsDataGrid.Items[rowIndex] is Group selectedEmployee))
                return;
            try
            {
                DragDropEffects dragdropeffects = DragDropEffects.Move;
                if (DragDrop.DoDragDrop(GroupsDataGrid, selectedEmployee, dragdropeffects)
                    != DragDropEffects.None)
                {
                    GroupsDataGrid.SelectedItem = selectedEmployee;
                }
            }
            catch (Exception error)
            {
                AppServices.Log.Write(error);
            }
        }
        #endregion

        #region [Help Functions]
        private bool GetMouseTargetRow(Visual theTarget, GetPosition position)
        {
            // The bounds are in the row's own coordinates, and the point is taken relative to the
            // same row, so Contains tells whether the cursor is over that row.
            Rect rect = VisualTreeHelper.GetDescendantBounds(theTarget);
            Point point = position((IInputElement)theTarget);
            return rect.Contains(point);
        }

        private DataGridRow GetRowItem(int index)
        {
            // Until row containers have been generated, there is no row to hit-test, so null is
            // returned.
            if (GroupsDataGrid.ItemContainerGenerator.Status
                    != System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
                return null;
            return GroupsDataGrid.ItemContainerGenerator.ContainerFromIndex(index) as DataGridRow;
        }

        /// <summary>
        /// Scans rows from the top and returns the first one under the cursor, or -1 if none. Rows
        /// without a container are skipped.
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
        #endregion

        #region [Private fields]
        private EnkmV2ViewModel _viewModel;

        /// <summary>
        /// Drag source row index, with -1 meaning no source row.
        /// </summary>
        private int rowIndex = -1;
        #endregion
    }
}
