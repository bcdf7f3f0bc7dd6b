/*
 * Code-behind for mapping device parameters onto model nodes by drag and drop between two grids.
 * Pressing and moving the mouse over a ParametersDataGrid row drags that row's ParameterAddress.
 * Dropping it on a ModelMappingDataGrid row sets that row's MappingNode to point at the address
 * and its parent device. Both sides find the row under the cursor through GetCurrentRowIndex,
 * which scans the generated row containers. The filter buttons have the ModelClass view model
 * rebuild its lists.
 */
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace PeldeZa.Devices.Encs.Encs3mV2.View
{
    /// <summary>
    /// Логика взаимодействия для Iec61850ModelMappingView.xaml
    /// </summary>
    public partial class Iec61850ModelMappingView : UserControl
    {
        /// <summary>
        /// This signature matches GetPosition on both MouseEventArgs and DragEventArgs, so one row
        /// lookup serves both the drag source and the drop target.
        /// </summary>
        public delegate Point GetPosition(IInputElement element);
        /// <summary>
        /// Index of the row found on the last mouse move, or -1 when the cursor was over no row.
        /// </summary>
        int rowIndex = -1;


        public Iec61850ModelMappingView()
        {
            InitializeComponent();
        }

        private void ModelMappingDataGrid_Drop(object sender, DragEventArgs e)
        {
            int index = this.GetCurrentRowIndex(this.ModelMappingDataGrid, e.GetPosition);
            if (index < 0)
            {
                return;
            }
            ModelMappingDataGrid.SelectedItem = ModelMappingDataGrid.Items[index];
            // Takes the node shown in the grid row, so a sorted view maps the row under the cursor.
            MappingNode mappingNode = (MappingNode)ModelMappingDataGrid.Items[index];
            // Reads the payload in the first offered format. Anything other than a
            // ParameterAddress is ignored, though the target row stays selected.
            ParameterAddress parameterAddress = e.Data.GetData(e.Data.GetFormats()[0]) as ParameterAddress;
            if (parameterAddress == null)
            {
                return;
            }

            // Only nodes whose ListSource has an entry with EnumIndex 2 accept the drop. That
            // entry becomes Source; other nodes are left unchanged.
            if (mappingNode.ListSource.Where(s => s.EnumIndex == 2).ToList().Count > 0)
            {
                mappingNode.Source = mappingNode.ListSource.Where(s => s.EnumIndex == 2).FirstOrDefault();
                mappingNode.DeviceRef = parameterAddress.ParentDevice;
                mappingNode.ValueRef = parameterAddress;
            }

        }

        private void ParametersDataGrid_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
            {
                rowIndex = this.GetCurrentRowIndex(this.ParametersDataGrid, e.GetPosition);
                if (rowIndex < 0)
                {
                    return;
                }
                var dataSetParameter = ParametersDataGrid.Items[rowIndex] as ParameterAddress;

                if (dataSetParameter == null)
                    return;
                try
                {
                    DragDropEffects dragdropeffects = DragDropEffects.Move;
                    // DoDragDrop blocks until the drop ends. The row is selected only if the
                    // target accepted some effect.
                    if (DragDrop.DoDragDrop(ParametersDataGrid, dataSetParameter, dragdropeffects) != DragDropEffects.None)
                    {
                        ParametersDataGrid.SelectedItem = dataSetParameter;
                    }
                }
                catch (Exception ex)
                {
                    // Drag errors are logged rather than passed to the caller.
                    AppServices.Log.Write(ex);
                }
            }
        }

        private bool GetMouseTargetRow(Visual theTarget, GetPosition position)
        {
            // The bounds and the point are both taken relative to the row, so they share its
            // coordinate space.
            Rect rect = VisualTreeHelper.GetDescendantBounds(theTarget);
            Point point = position((IInputElement)theTarget);
            
            return rect.Contains(point);
        }

        private DataGridRow GetRowItem(DataGrid grid, int index)
        {
            // Until containers are generated this gives null, and ContainerFromIndex also gives
            // null for rows not realized, so only visible rows can match.
            if (grid.ItemContainerGenerator.Status != System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
            {
                return null;
            }
            return grid.ItemContainerGenerator.ContainerFromIndex(index) as DataGridRow;
        }

        private int GetCurrentRowIndex(DataGrid grid, GetPosition pos)
        {
            int index = -1;

            // This is a linear scan where the first matching row wins. For example, with three
            // rows and the cursor inside the second, it returns 1.
            for (int i = 0; i < grid.Items.Count; i++)
            {

                DataGridRow row = this.GetRowItem(grid, i);
                if (row != null && this.GetMouseTargetRow(row, pos))
                {
                    index = i;
                    break;
                }
            }
            return index;
        }

        private void AttributeFilterButton_Click(object sender, RoutedEventArgs e)
        {
            // The direct cast throws if DataContext is not a ModelClass.
            ModelClass dataSetsClass = (ModelClass)DataContext;
            dataSetsClass.UpdateListModelAttributes();
        }

        private void ParameterFilterButton_Click(object sender, RoutedEventArgs e)
        {
            ModelClass dataSetsClass = (ModelClass)DataContext;
            dataSetsClass.UpdateListParameters();
        }
    }
}
