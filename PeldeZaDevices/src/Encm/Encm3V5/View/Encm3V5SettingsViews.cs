using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace PeldeZa.Devices.Encm.Encm3V5.View
{
    /// <summary>
    /// Строитель простых панелей настроек: подписи с полями и таблицы, привязанные к модели
    /// представления (DataContext - Encm3V5ViewModel).
    /// </summary>
    internal static class Encm3V5Panels
    {
        public static void AddField(Grid grid, string label, string path, bool isCheck = false)
        {
            int row = grid.RowDefinitions.Count;
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            var text = new TextBlock { Text = label, Margin = new Thickness(3), VerticalAlignment = VerticalAlignment.Center };
            Grid.SetRow(text, row);
            grid.Children.Add(text);
            FrameworkElement field;
            if (isCheck)
            {
                var check = new CheckBox { Margin = new Thickness(3), VerticalAlignment = VerticalAlignment.Center };
                check.SetBinding(System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty, new Binding(path));
                field = check;
            }
            else
            {
                var box = new TextBox { Margin = new Thickness(3), MinWidth = 200 };
                box.SetBinding(TextBox.TextProperty, new Binding(path) { UpdateSourceTrigger = UpdateSourceTrigger.LostFocus });
                field = box;
            }
            Grid.SetRow(field, row);
            Grid.SetColumn(field, 1);
            grid.Children.Add(field);
        }

        public static Grid NewFieldGrid()
        {
            var grid = new Grid { Margin = new Thickness(5) };
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            return grid;
        }

        public static UIElement Table(string header, string path)
        {
            var box = new GroupBox { Header = header, Margin = new Thickness(3) };
            var grid = new DataGrid { AutoGenerateColumns = true, CanUserAddRows = false };
            grid.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(path));
            box.Content = grid;
            return box;
        }
    }

    /// <summary>
    /// Общие настройки устройства
    /// </summary>
    public class CommonView : UserControl
    {
        public CommonView()
        {
            var grid = Encm3V5Panels.NewFieldGrid();
            Encm3V5Panels.AddField(grid, "Description", "Common.Info");
            Encm3V5Panels.AddField(grid, "Password", "Common.Password");
            Encm3V5Panels.AddField(grid, "Time source", "Common.TimeSource");
            Encm3V5Panels.AddField(grid, "General interrogation, s", "Common.CommonAskTime");
            Encm3V5Panels.AddField(grid, "UTC offset, h", "Common.ShiftFromUtc");
            Encm3V5Panels.AddField(grid, "SIM 2 at power up", "Common.BaseSim", true);
            Encm3V5Panels.AddField(grid, "Simulated GPS", "Common.IsSimulatedGps", true);
            Encm3V5Panels.AddField(grid, "ENLZ synchronization", "Common.SyncENLZ", true);
            Encm3V5Panels.AddField(grid, "RS-232 as TS input", "Common.UseRs232asDI", true);
            Content = new ScrollViewer { Content = grid };
        }
    }

    /// <summary>
    /// Сеть: интерфейсы, маршруты, NTP, NAT
    /// </summary>
    public class EthernetView : UserControl
    {
        public EthernetView()
        {
            var panel = new StackPanel();
            panel.Children.Add(Encm3V5Panels.Table("LAN", "NetWorkLans.ListNetWorkLans"));
            panel.Children.Add(Encm3V5Panels.Table("Routing", "RoutingSettings.ListRoutingItems"));
            panel.Children.Add(Encm3V5Panels.Table("NTP", "NtpSettings"));
            panel.Children.Add(Encm3V5Panels.Table("NAT", "Nat.NatList"));
            Content = new ScrollViewer { Content = panel };
        }
    }

    /// <summary>
    /// Последовательные и UDP порты
    /// </summary>
    public class PortsView : UserControl
    {
        public PortsView()
        {
            var panel = new StackPanel();
            panel.Children.Add(Encm3V5Panels.Table("UART", "AsyncPorts.ListAsyncPorts"));
            panel.Children.Add(Encm3V5Panels.Table("UDP", "UdpPorts.ListUdpPorts"));
            panel.Children.Add(Encm3V5Panels.Table("SNMP UDP", "UdpSnmpPorts.ListUdpSnmpPorts"));
            Content = new ScrollViewer { Content = panel };
        }
    }

    /// <summary>
    /// Опрашиваемые устройства (основные и резервные)
    /// </summary>
    public class DevicesView : UserControl
    {
        public DevicesView()
        {
            var panel = new StackPanel();
            panel.Children.Add(DeviceTable("IED", "Devices.ListDevices"));
            panel.Children.Add(DeviceTable("Reserve", "Devices.ListReserveDevices"));
            Content = new ScrollViewer { Content = panel };
        }

        private static UIElement DeviceTable(string header, string path)
        {
            var box = new GroupBox { Header = header, Margin = new Thickness(3) };
            var grid = new DataGrid { AutoGenerateColumns = false, CanUserAddRows = false };
            grid.Columns.Add(new DataGridTextColumn { Header = "Name", Binding = new Binding("Name"), IsReadOnly = true });
            grid.Columns.Add(new DataGridTextColumn { Header = "Type", Binding = new Binding("TypeString"), IsReadOnly = true });
            grid.Columns.Add(new DataGridTextColumn { Header = "Description", Binding = new Binding("Description") });
            grid.Columns.Add(new DataGridTextColumn { Header = "Port", Binding = new Binding("Port.ShortDescription"), IsReadOnly = true });
            grid.Columns.Add(new DataGridTextColumn { Header = "Address", Binding = new Binding("DeviceAddressString") });
            grid.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(path));
            box.Content = grid;
            return box;
        }
    }

    /// <summary>
    /// GPRS: настройки каждой SIM
    /// </summary>
    public class GprsView : UserControl
    {
        public GprsView()
        {
            Content = Encm3V5Panels.Table("SIM", "GprsSettings");
        }
    }
}
