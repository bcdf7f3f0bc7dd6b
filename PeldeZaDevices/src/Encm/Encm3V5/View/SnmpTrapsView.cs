using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;

namespace PeldeZa.Devices.Encm.Encm3V5.View
{
    /// <summary>
    /// Таблица SNMP трапов
    /// </summary>
    public class SnmpTrapsView : UserControl
    {
        public SnmpTrapsView()
        {
            var grid = new DataGrid { Margin = new Thickness(3), AutoGenerateColumns = true, CanUserAddRows = false };
            grid.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("ListTrap"));
            Content = grid;
        }

        public void Init(Encm3V5ViewModel viewModel)
        {
            DataContext = viewModel.SnmpTrapsSettings;
        }
    }
}
