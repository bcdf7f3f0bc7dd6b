/*
 * Handles drops onto the data set list by adding the dragged parameters to whichever data set is
 * currently selected.
 */
namespace PeldeZa.Devices.Enmu.View
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;

    using PeldeZa.Devices.Enmu.ViewModel.Iec61850;

    public partial class Iec61850ModelDataSetView : UserControl
    {
        public Iec61850ModelDataSetView()
        {
            this.InitializeComponent();
        }

        private void ListView_Drop(object sender, DragEventArgs e)
        {
            var data = (List<DataSetParameter>)e.Data.GetData("DataSetParameters");
            var dataSet = (ViewModel.Iec61850.DataSet)this.ListViewDataSets.SelectedItem;
            // With no data set selected, the drop is ignored.
            dataSet?.AddParameters(data);
        }
    }
}
