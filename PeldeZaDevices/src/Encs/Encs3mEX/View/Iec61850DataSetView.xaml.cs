/*
 * Lets the user drag one or more selected data set parameters out of a data grid. The preview
 * press handler records the selection before the grid reacts to the click. Once the left button is
 * held over a selected row, the move handler uses that record to restore the earlier
 * multi-selection. It then starts a Move drag that carries the selected items as a list under the
 * format name "DataSetParameters". The filter button hands refreshing to the DataSetsClass data
 * context.
 */
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace PeldeZa.Devices.Encs.Encs3mEX.View
{
    /// <summary>
    /// Логика взаимодействия для Iec61850DataSetView.xaml
    /// </summary>
    public partial class Iec61850DataSetView : UserControl
    {
        /// <summary>
        /// Holds the selection as it stood at the last left press; the preview handler fills it and
        /// only the move handler reads it.
        /// </summary>
        private List<DataSetParameter> _selected = new List<DataSetParameter>();
        public Iec61850DataSetView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This runs as a preview, before the grid processes the click and narrows the selection,
        /// so the earlier multi-selection can still go into the drag.
        /// </summary>
        private void DataGrid_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var datagrid = sender as DataGrid;
            if (datagrid == null)
                return;

            _selected.Clear();
            _selected.AddRange(datagrid.SelectedItems.Cast<DataSetParameter>());
        }

        private void DataGrid_MouseMove(object sender, MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (e.LeftButton == MouseButtonState.Pressed) {
                var datagrid = sender as DataGrid;
                if (datagrid == null)
                    return;

                if (datagrid.SelectedItems.Count == 0)
                    return;

                var point = e.GetPosition(this);
                var element = VisualTreeHelper.HitTest(this, point);
                if (element == null)
                    return;

                DependencyObject visual = element.VisualHit;
                // Climbs from the hit element to the enclosing row; the loop also stops at the
                // visual root, so the result may not be a row, which the cast below checks.
                while (VisualTreeHelper.GetParent(visual) != null && !(visual is DataGridRow))
                    visual = VisualTreeHelper.GetParent(visual);

                if (visual == null)
                    return;

                var row = visual as DataGridRow;
                if (row == null)
                    return;

                if (datagrid.SelectedItems.Contains(row.DataContext)) {

                    e.Handled = true;
                    // Re-adds rows the click deselected so the drag carries the whole earlier
                    // selection, when the pressed row was part of it.
                    if (_selected.Contains(row.DataContext as DataSetParameter)) {
                        foreach (DataSetParameter kv in _selected) {
                            if (!datagrid.SelectedItems.Contains(kv))
                                datagrid.SelectedItems.Add(kv);
                        }
                    }

                    var data = new DataObject();
                    // Drop targets must read this exact format name; the payload is a new list
                    // built from the selection at drag start.
                    data.SetData("DataSetParameters", datagrid.SelectedItems.Cast<DataSetParameter>().ToList());

                    DragDrop.DoDragDrop(this, data, System.Windows.DragDropEffects.Move);
                }
            }
        }

        private void AttributeFilterButton_Click(object sender, RoutedEventArgs e)
        {
            ((DataSetsClass)DataContext).UpdateListDataSetParameters();
        }
    }
}
