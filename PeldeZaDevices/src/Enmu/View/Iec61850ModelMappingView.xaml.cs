/*
 * Code-behind that lets the user drag a ParameterAddress from the parameters grid onto a row of
 * the model mapping grid, binding that row's attribute to the parameter. Pressing the left button
 * while moving over a parameter row starts a Move drag. Dropping on a mapping row finds the
 * matching attribute in the ModelClass data context and sets its source, device and value
 * references. Both handlers share one hit test, which checks each generated row's bounds against a
 * cursor position supplied through a delegate. The filter buttons ask the data context to rebuild
 * its lists, so DataContext must be a ModelClass.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using PeldeZa.Devices.Enmu.ViewModel;
using PeldeZa.Devices.Enmu.ViewModel.Iec61850;

namespace PeldeZa.Devices.Enmu.View
{
    /// <summary>
    /// Interaction logic for Iec61850ModelMappingView.xaml
    /// </summary>
    public partial class Iec61850ModelMappingView
    {
        /// <summary>
        /// Lets one hit test take the position from either MouseEventArgs or DragEventArgs, since
        /// both give GetPosition relative to an element.
        /// </summary>
        public delegate System.Windows.Point GetPosition(IInputElement element);
       
        /// <summary>
        /// Parameter row last found under the cursor when a drag starts; stays -1 until then.
        /// </summary>
        private int rowIndex = -1;
        
        public Iec61850ModelMappingView () => InitializeComponent();

        private void ModelMappingDataGrid_Drop(object sender, DragEventArgs e)
        {
            
            // Returns -1 when the drop lands outside every generated row, for example on the
            // header, and the drop is then ignored.
            int currentRow = GetCurrentRowIndex(ModelMappingDataGrid, i => e.GetPosition(i));
            if (currentRow < 0)
                return;
            ModelMappingDataGrid.SelectedItem = ModelMappingDataGrid.Items[currentRow];

            // Looks up the view model attribute that is shown in the grid row under the cursor.
            var rowItem = ModelMappingDataGrid.Items[currentRow];
            var target = ((ModelClass)DataContext).ListModelAttributes.First(a => Equals(a, rowItem));
            // Reads the payload in the first offered format; anything that is not a
            // ParameterAddress leaves the attribute unchanged.
            var parameter = e.Data.GetData(e.Data.GetFormats()[0]) as ParameterAddress;
            if (parameter == null)
                return;

            // Updates the attribute only when its source list has an entry with EnumIndex 2; that
            // entry becomes Source, and the dropped parameter supplies both references.
            if (target.ListSource.Where(s => s.EnumIndex == 2).ToList().Count > 0)
            {
                target.Source = target.ListSource.Where(s => s.EnumIndex == 2).FirstOrDefault();
                target.DeviceRef = parameter.ParentDevice;
                target.ValueRef = parameter;
            }
        }

        private void ParametersDataGrid_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                rowIndex = GetCurrentRowIndex(ParametersDataGrid, i => e.GetPosition(i));
                if (rowIndex < 0)
                    return;
                var selectedEmp = ParametersDataGrid.Items[rowIndex] as ParameterAddress;
                if (selectedEmp == null)
                    return;

                try
                {
                    var effects=DragDropEffects.Move;
                    // Blocks until the drop completes and returns the effect the target reported.
                    var explorer = DragDrop.DoDragDrop(ParametersDataGrid, selectedEmp, effects);

                    if (explorer != DragDropEffects.None)
                    {
                        ParametersDataGrid.SelectedItem = selectedEmp;
                    }
                }
                catch(Exception ex)
                {
                    // Drag failures are logged here instead of leaving the mouse handler.
                    AppServices.Log.Write(ex);
                }
            }
        }

        private bool GetMouseTargetRow(Visual theTarget, GetPosition position)
        {
            // The bounds are in the row's own coordinates, so the position is also taken relative
            // to that row.
            var rect = VisualTreeHelper.GetDescendantBounds(theTarget);
            var point = position((IInputElement)theTarget);
            return rect.Contains(point);
        }

        private DataGridRow GetRowItem(DataGrid grid, int index)
        {
            // Until containers are generated no row can match, so the caller's scan yields -1.
            if (grid.ItemContainerGenerator.Status!= System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
                return null;
            return grid.ItemContainerGenerator.ContainerFromIndex(index)as DataGridRow; 
        }

        private int GetCurrentRowIndex(DataGrid grid, GetPosition pos)
        {
            int currentRowIndex = -1;
            // Rows are scanned in order and the first one containing the cursor wins.
            for (int i = 0; i < grid.Items.Count; i++)
            {
                var gridRow=GetRowItem(grid,i);
                if (gridRow != null && GetMouseTargetRow(gridRow, pos))
                {
                    currentRowIndex = i;
                    break;
                }
            }
            return currentRowIndex;
        }

        /// <summary>
        /// Rebuilds the attribute list on the ModelClass data context.
        /// </summary>
        private void AttributeFilterButton_Click(object sender, RoutedEventArgs e)
        {
            ((ModelClass)DataContext)
                .UpdateListModelAttributes();
        }

        /// <summary>
        /// Rebuilds the parameter list on the ModelClass data context.
        /// </summary>
        private void ParameterFilterButton_Click(object sender, RoutedEventArgs e)
        {
            ((ModelClass)this.DataContext)
                .UpdateListParameters();
              
        }
    }
}
