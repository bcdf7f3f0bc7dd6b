/*
 * Code-behind for a WPF control that lets a DataGrid drag its selected DataSetParameter rows as
 * one group. The tunnelling mouse-down handler saves the selection into _selected before the
 * grid's click handling can narrow it to the pressed row. The mouse-move handler then restores
 * that saved group and starts a Move drag. The filter button asks the DataSetsClass in DataContext
 * to rebuild its parameter list.
 */
using PeldeZa.Devices.Enmu.ViewModel.Iec61850;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace PeldeZa.Devices.Enmu.View
{
    /// <summary>
    /// Логика взаимодействия для Iec61850DataSetView.xaml
    /// </summary>
    public partial class Iec61850DataSetView : UserControl
    {
        /// <summary>
        /// Holds the selection as it was at the last left-button press; only rewritten by the
        /// mouse-down handler.
        /// </summary>
        List<DataSetParameter> _selected = new List<DataSetParameter>();
        public Iec61850DataSetView()
        {
            InitializeComponent();
        }
        private void DataGrid_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!(sender is DataGrid dataGrid))
            {
                return;
            }
            // Clear before AddRange so a press with nothing selected leaves the snapshot empty.
            _selected.Clear();
            _selected.AddRange(dataGrid.SelectedItems.Cast<DataSetParameter>());
        }
        private void DataGrid_MouseMove(object sender, MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.LeftButton != MouseButtonState.Pressed) return;
            if (!(sender is DataGrid dataGrid)) return;
            if (dataGrid.SelectedItems.Count == 0) return;
            var point = e.GetPosition(this);
            var result = VisualTreeHelper.HitTest(this, point);
            if (result == null) return;
            var dependencyObject = result.VisualHit;
            // The walk stops at the visual root when no DataGridRow encloses the hit, so the cast
            // check below, not the null check, rejects that case.
            while (VisualTreeHelper.GetParent(dependencyObject) != null && !(dependencyObject is DataGridRow))
            {
                dependencyObject = VisualTreeHelper.GetParent(dependencyObject);
            }
            if (dependencyObject == null) return;
            var row = dependencyObject as DataGridRow;
            if (row == null) return;
            if (dataGrid.SelectedItems.Contains(row.DataContext))
            {
                e.Handled = true;
                // Re-add the rows that were selected before the click, so the whole group is
                // dragged, when the pressed row was among them.
                if (_selected.Contains(row.DataContext as DataSetParameter))
                {
                    foreach (var item in _selected)
                    {
                        if (!dataGrid.SelectedItems.Contains(item))
                        { 
                            dataGrid.SelectedItems.Add(item);
                        }
                    }
                }
                var data = new DataObject();
                // A drop target must ask for format "DataSetParameters" and read it as
                // List<DataSetParameter>.
                data.SetData("DataSetParameters", dataGrid.SelectedItems.Cast<DataSetParameter>().ToList());
                DragDrop.DoDragDrop(this, data, DragDropEffects.Move);
            }
        }
        /// <summary>
        /// The cast throws InvalidCastException if DataContext is any other type.
        /// </summary>
        private void AttributeFilterButton_Click(object sender, RoutedEventArgs e)
        {
            ((DataSetsClass)DataContext).UpdateListDataSetParameters();
        }
    }
}
