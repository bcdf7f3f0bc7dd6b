/*
 * Handles a drop of data-set parameters onto the data set list and adds them to the data set that
 * is currently selected.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850;

namespace PeldeZa.Devices.Encm.Encm3V5.View
{
    /// <summary>
    /// Логика взаимодействия для Iec61850ModelDataSetView.xaml
    /// </summary>
    public partial class Iec61850ModelDataSetView
    {
        public Iec61850ModelDataSetView()
        {
            InitializeComponent();
        }


        private void ListView_Drop(object sender, DragEventArgs e)
        {
            // The payload is read under the format name "DataSetParameters" as a
            // List<DataSetParameter>. With no data set selected, the drop is ignored.
            var list = (List<DataSetParameter>) e.Data.GetData("DataSetParameters");
            var item = (DataSet)ListViewDataSets.SelectedItem;
            item?.AddParameters(list);
        }
    }
}
