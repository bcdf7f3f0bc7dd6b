/*
 * Code-behind for a WPF view that lets the user drag selected DataSetParameter rows out of a
 * DataGrid as a move. A preview left press saves the grid's selection before the grid reacts to
 * the click. A mouse move with the button held then finds the row under the pointer, restores
 * saved items the click deselected, and starts a drag carrying the selected parameters. A filter
 * button asks the DataContext view model to refresh its parameter list.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.View
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;

    using ViewModel.Iec61850;

    /// <summary>
    /// Interaction logic for Iec61850DataSetView.xaml
    /// </summary>
    public partial class Iec61850DataSetView
    {
        /// <summary>
        /// Selection as it stood just before the latest left press, refilled on each press and read
        /// when a drag starts.
        /// </summary>
        private readonly List<DataSetParameter> _selected = new List<DataSetParameter>();

        public Iec61850DataSetView()
        {
            this.InitializeComponent();
        }

        private void DataGrid_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var dataGrid = sender as DataGrid;

            if (dataGrid == null)
            {
                return;
            }

            this._selected.Clear();

            // The cast throws if any selected item is not a DataSetParameter.
            this._selected.AddRange(dataGrid.SelectedItems.Cast<DataSetParameter>());
        }

        private void DataGrid_MouseMove(object sender, MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (e.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }

            var dataGrid = sender as DataGrid;

            if (dataGrid == null)
            {
                return;
            }

            if (dataGrid.SelectedItems.Count == 0)
            {
                return;
            }

            var pointToVisual = e.GetPosition(this);
            var hitTestResult = VisualTreeHelper.HitTest(this, pointToVisual);

            if (hitTestResult == null)
            {
                return;
            }

            DependencyObject hitTestResultVisualHit = hitTestResult.VisualHit;

            // Walks up to the nearest DataGridRow, or stops at the root, which the row check below
            // then rejects.
            while (VisualTreeHelper.GetParent(hitTestResultVisualHit) != null && !(hitTestResultVisualHit is DataGridRow))
            {
                hitTestResultVisualHit = VisualTreeHelper.GetParent(hitTestResultVisualHit);
            }

            if (hitTestResultVisualHit == null)
            {
                return;
            }

            var dataGridRow = hitTestResultVisualHit as DataGridRow;

            if (dataGridRow == null)
            {
                return;
            }

            // A drag starts only when the pointer is over a row that is currently selected.
            if (!dataGrid.SelectedItems.Contains(dataGridRow.DataContext))
            {
                return;
            }

            e.Handled = true;

            // add mising parameters to use all datagrid, when the pressed row was among them
            if (this._selected.Contains(dataGridRow.DataContext as DataSetParameter))
            {
                // Example: with A, B and C selected, clicking B leaves only B selected; B was
                // saved, so A and C are re-added and all three are dragged.
                foreach (var selectedItem in this._selected)
                {
                    if (!dataGrid.SelectedItems.Contains(selectedItem))
                    {
                        dataGrid.SelectedItems.Add(selectedItem);
                    }
                }
            }

            var data = new DataObject();
            // ToList puts a separate list in the payload, so later selection changes do not alter
            // it.
            data.SetData("DataSetParameters", dataGrid.SelectedItems.Cast<DataSetParameter>().ToList());

            DragDrop.DoDragDrop(this, data, DragDropEffects.Move);
        }

        private void AttributeFilterButton_Click(object sender, RoutedEventArgs e)
        {
            // The cast throws if the DataContext is not a DataSetsClass.
            var vm = (DataSetsClass)this.DataContext;
            vm.UpdateListDataSetParameters();
        }
    }
}
