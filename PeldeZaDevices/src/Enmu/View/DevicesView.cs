using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using PeldeZa.Devices.Enmu.ViewModel;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Enmu.View
{
    /// <summary>
    /// The polled devices page: the devices and their reserves with their main settings; the
    /// context menus add, copy, paste and remove devices (DataContext: the view model's Devices).
    /// </summary>
    public class DevicesView : UserControl
    {
        public DevicesView(EnmuViewModel viewModel)
        {
            DataContext = viewModel.Devices;
            var panel = new StackPanel { Margin = new Thickness(4) };

            var devices = new DataGrid { AutoGenerateColumns = false, Margin = new Thickness(2), SelectionMode = DataGridSelectionMode.Extended };
            devices.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("ListDevices"));
            devices.Columns.Add(new DataGridTextColumn { Header = Localization.Name, Binding = new Binding("Name"), IsReadOnly = true });
            devices.Columns.Add(new DataGridTextColumn { Header = Localization.Type, Binding = new Binding("TypeDescription"), IsReadOnly = true });
            devices.Columns.Add(new DataGridTextColumn { Header = Localization.Description, Binding = new Binding("Description") });
            devices.Columns.Add(new DataGridTextColumn { Header = Localization.Address, Binding = new Binding("DeviceAddressString") });
            devices.Columns.Add(new DataGridTextColumn { Header = Localization.Port, Binding = new Binding("Port.ShortDescription"), IsReadOnly = true });
            devices.ContextMenu = new ContextMenu();
            devices.ContextMenu.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("DevicesContextMenuItems"));
            panel.Children.Add(devices);

            var reserves = new DataGrid { AutoGenerateColumns = false, Margin = new Thickness(2), SelectionMode = DataGridSelectionMode.Extended };
            reserves.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("ListReserveDevices"));
            reserves.Columns.Add(new DataGridTextColumn { Header = Localization.Name, Binding = new Binding("Name"), IsReadOnly = true });
            reserves.Columns.Add(new DataGridTextColumn { Header = Localization.Port, Binding = new Binding("Port.ShortDescription"), IsReadOnly = true });
            reserves.ContextMenu = new ContextMenu();
            reserves.ContextMenu.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("ReserveDevicesContextMenuItems"));
            panel.Children.Add(reserves);

            Content = new ScrollViewer { Content = panel, HorizontalScrollBarVisibility = ScrollBarVisibility.Auto };
        }
    }
}
