/*
 * Maps device parameters onto model attributes by drag and drop between two grids. Moving the
 * mouse with the left button held over the parameters grid starts a Move drag whose payload is
 * that row's ParameterAddress. Dropping onto the mapping grid selects the target row and, if its
 * attribute offers a source with EnumIndex 2, sets that source and points the attribute at the
 * dropped parameter and its device. Both handlers find the row under the pointer with the same
 * scan, using the event's own GetPosition. The filter buttons ask the ModelClass data context to
 * rebuild its lists.
 */
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace PeldeZa.Devices.Encs.Encs3mEX.View 
{
    /// <summary>
    /// Логика взаимодействия для Iec61850ModelMappingView.xaml
    /// </summary>
    public partial class Iec61850ModelMappingView : UserControl
    {
        /// <summary>
        /// Matches the GetPosition methods of both mouse and drag event arguments, so one row
        /// lookup serves move and drop.
        /// </summary>
        public delegate System.Windows.Point GetPosition(IInputElement element);
        private int rowIndex = -1;

        public Iec61850ModelMappingView()
        {
            InitializeComponent();
        }

        private void ModelMappingDataGrid_Drop(object sender, DragEventArgs e)
        {
                var index = GetCurrentRowIndex(ModelMappingDataGrid, e.GetPosition);
                if (index < 0)
                    return;

                // подсветка d’n’d
                ModelMappingDataGrid.SelectedItem = ModelMappingDataGrid.Items[index];

                // The grid index is used directly on ListModelAttributes, so the grid's items must
                // be in that list's order.
                var node = ((ModelClass)DataContext).ListModelAttributes[index];
                // Only the first offered format is read; payloads that are not a ParameterAddress
                // leave the attribute unchanged.
                var value = e.Data.GetData(e.Data.GetFormats()[0]) as ParameterAddress;
                if (value == null)
                    return;

                if (node.ListSource.Where(s => s.EnumIndex == 2).ToList().Count > 0) {
                    node.Source = node.ListSource.Where(s => s.EnumIndex == 2).FirstOrDefault();
                    node.DeviceRef = value.ParentDevice;
                    node.ValueRef = value;
                }
        }

        private void ParametersDataGrid_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed) {
                rowIndex = GetCurrentRowIndex(ParametersDataGrid, e.GetPosition);
                if (rowIndex < 0)
                    return;

                ParameterAddress selectedEmployee = ParametersDataGrid.Items[rowIndex] as ParameterAddress;
                if (selectedEmployee == null)
                    return;

                try {
                    DragDropEffects dragdropeffects = DragDropEffects.Move;
                    // DoDragDrop returns only after the drop ends; the dragged row is selected
                    // when a target accepted it.
                    if (DragDrop.DoDragDrop(ParametersDataGrid, selectedEmployee, dragdropeffects) != DragDropEffects.None) {
                        ParametersDataGrid.SelectedItem = selectedEmployee;
                    }
                }
                catch (Exception ex) {
                    AppServices.Log.Write(ex);
                }
            }
        }

        /// <summary>
        /// The bounds and the pointer are both in the row's own coordinates, so for a row 24 units
        /// high a pointer at y 10 counts as inside and one at y 30 does not.
        /// </summary>
        private bool GetMouseTargetRow(Visual theTarget, GetPosition position)
        {
            Rect rect = VisualTreeHelper.GetDescendantBounds(theTarget);
            System.Windows.Point point = position((IInputElement)theTarget);
            return rect.Contains(point);
        }

        private DataGridRow GetRowItem(DataGrid grid, int index)
        {
            if (grid.ItemContainerGenerator.Status != System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
                return null;
            return grid.ItemContainerGenerator.ContainerFromIndex(index) as DataGridRow;
        }

        /// <summary>
        /// Scans rows in order and returns the first whose bounds hold the pointer, or -1 when none
        /// do or the row containers are not yet generated.
        /// </summary>
        private int GetCurrentRowIndex(DataGrid grid, GetPosition pos)
        {
            int curIndex = -1;
            for (int i = 0; i < grid.Items.Count; i++) {
                DataGridRow itm = GetRowItem(grid, i);
                if (itm != null && GetMouseTargetRow(itm, pos)) {
                    curIndex = i;
                    break;
                }
            }
            return curIndex;
        }

        private void AttributeFilterButton_Click(object sender, RoutedEventArgs e)
        {
            ((ModelClass)DataContext).UpdateListModelAttributes();        
        }

        private void ParameterFilterButton_Click(object sender, RoutedEventArgs e)
        {
            ((ModelClass)DataContext).UpdateListParameters();
        }
    }
}
