/*
 * Code-behind for a data grid of data-set parameters that lets the user drag several selected rows
 * at once. A click can collapse the grid's multi-selection, so the selection is saved when the
 * button goes down. When the mouse then moves with the button held over a selected row, the saved
 * rows are restored and the whole selection is dragged as one list. The filter button asks the
 * view model to rebuild its parameter list.
 */
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace PeldeZa.Devices.Encs.Encs3mV2.View
{
    /// <summary>
    /// Логика взаимодействия для Iec61850DataSetView.xaml
    /// </summary>
    public partial class Iec61850DataSetView : UserControl
    {
        /// <summary>
        /// Selection saved at each left press. The Preview event runs before the grid handles the
        /// click, so it holds the rows as they were before the press.
        /// </summary>
        List<DataSetParameter> _selected = new List<DataSetParameter>();

        public Iec61850DataSetView()
        {
            InitializeComponent();
        }

        private void DataGrid_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DataGrid dataGrid = sender as DataGrid;
            if (dataGrid == null) return;
            _selected.Clear();
            _selected.AddRange(dataGrid.SelectedItems.Cast<DataSetParameter>());
        }

        private void DataGrid_MouseMove(object sender, MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
            {
                DataGrid dataGrid = sender as DataGrid; if (dataGrid == null) return;
                if (dataGrid.SelectedItems.Count == 0) return;

                // Hit-tests at the cursor, then walks up the visual parents until a DataGridRow or
                // the root is reached.
                var point = e.GetPosition(this);
                var hitTest = VisualTreeHelper.HitTest(this, point); if (hitTest == null) return;

                DependencyObject dep = hitTest.VisualHit;
                while (VisualTreeHelper.GetParent(dep) != null && !(dep is DataGridRow))
                    dep = VisualTreeHelper.GetParent(dep);
                if (dep == null) return;

                // If the walk reached the root without finding a row, the cast gives null and no
                // drag starts.
                var row = dep as DataGridRow; if (row == null) return;

                if (dataGrid.SelectedItems.Contains(row.DataContext))
                {
                    // Marking the event handled and restoring the snapshot puts back rows the
                    // click deselected before the drag begins, when the pressed row was among them.
                    e.Handled = true;
                    if (_selected.Contains(row.DataContext as DataSetParameter))
                    {
                        foreach (var item in _selected)
                        {
                            if(!dataGrid.SelectedItems.Contains(item))
                            {
                                dataGrid.SelectedItems.Add(item);
                            }
                        }
                    }
                    var dataObject = new DataObject();
                    // The payload is a new list under the format name "DataSetParameters", so a
                    // drop target must read that exact name. Cast throws if any selected item is
                    // not a DataSetParameter.
                    dataObject.SetData("DataSetParameters", dataGrid.SelectedItems.Cast<DataSetParameter>().ToList());
                    // DoDragDrop blocks until the drop finishes and offers only Move.
                    DragDrop.DoDragDrop(this, dataObject, DragDropEffects.Move);
                }
            }
        }

        private void AttributeFilterButton_Click(object sender, RoutedEventArgs e)
        {
            // The direct cast throws if DataContext is not a DataSetsClass.
            DataSetsClass dataSetsClass = (DataSetsClass)DataContext;
            dataSetsClass.UpdateListDataSetParameters();
        }
    }
}
