using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;

namespace PeldeZa.Devices.Encm.Encm3V5.View
{
    /// <summary>
    /// ТС, передаваемые по SMS: группа и условие у каждого ТС
    /// </summary>
    public class SmsSettingsView : UserControl
    {
        public SmsSettingsView()
        {
            var grid = new DataGrid { Margin = new Thickness(3), AutoGenerateColumns = false, CanUserAddRows = false };
            grid.Columns.Add(new DataGridTextColumn { Header = "TS", Binding = new Binding("FullName"), IsReadOnly = true });
            grid.Columns.Add(new DataGridTextColumn { Header = "Group", Binding = new Binding("SmsGroupIndex") });
            grid.Columns.Add(new DataGridTextColumn { Header = "Condition", Binding = new Binding("SmsConditionIndex") });
            grid.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("ListParameters"));
            Content = grid;
        }

        public void Init(Encm3V5ViewModel viewModel)
        {
            viewModel.SmsSettings?.UpdateParameters();
            DataContext = viewModel.SmsSettings;
        }
    }
}
