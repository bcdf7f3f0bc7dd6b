using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;

namespace PeldeZa.Devices.Encs.Encs3mEX.View
{
    /// <summary>
    /// Builds the plain settings panels of the device tree: captions with fields and tables bound
    /// to the view model (DataContext: Encs3mEXViewModel).
    /// </summary>
    internal static class Encs3mEXPanels
    {
        public static Grid NewFieldGrid()
        {
            var grid = new Grid { Margin = new Thickness(5) };
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            return grid;
        }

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
    /// Common settings: description, password, time, reserving.
    /// </summary>
    public class CommonView : UserControl
    {
        public CommonView()
        {
            var grid = Encs3mEXPanels.NewFieldGrid();
            Encs3mEXPanels.AddField(grid, Localization.Description, "Common.Info");
            Encs3mEXPanels.AddField(grid, Localization.Password, "Common.Password");
            Encs3mEXPanels.AddField(grid, Localization.TimeSource, "Common.TimeSource");
            Encs3mEXPanels.AddField(grid, "General interrogation, s", "Common.CommonAskTime");
            Encs3mEXPanels.AddField(grid, "UTC offset, h", "Common.ShiftFromUtc");
            Encs3mEXPanels.AddField(grid, Localization.Reserving, "Common.EnableReserving", true);
            Encs3mEXPanels.AddField(grid, "Main", "Common.MainReserving", true);
            Encs3mEXPanels.AddField(grid, Localization.IpAddress, "Common.ReservingIp.IPstring");
            Content = new ScrollViewer { Content = grid };
        }
    }

    /// <summary>
    /// Network: LANs, routes, SNTP servers, NAT rules.
    /// </summary>
    public class EthernetView : UserControl
    {
        public EthernetView()
        {
            var panel = new StackPanel();
            panel.Children.Add(Encs3mEXPanels.Table("LAN", "NetWorkLans.ListNetWorkLans"));
            panel.Children.Add(Encs3mEXPanels.Table("Routing", "RoutingSettings.ListRoutingItems"));
            panel.Children.Add(Encs3mEXPanels.Table("SNTP", "NtpSettings"));
            panel.Children.Add(Encs3mEXPanels.Table("NAT", "Nat.NatList"));
            Content = new ScrollViewer { Content = panel };
        }
    }

    /// <summary>
    /// Serial, virtual, UDP and SNMP ports.
    /// </summary>
    public class PortsView : UserControl
    {
        public PortsView()
        {
            var panel = new StackPanel();
            panel.Children.Add(Encs3mEXPanels.Table("UART", "AsyncPorts.ListAsyncPorts"));
            panel.Children.Add(Encs3mEXPanels.Table("RS-TCP", "VirtualPorts.ListVirtualPorts"));
            panel.Children.Add(Encs3mEXPanels.Table("UDP", "UdpPorts.ListUdpPorts"));
            panel.Children.Add(Encs3mEXPanels.Table("SNMP UDP", "UdpSnmpPorts.ListUdpSnmpPorts"));
            Content = new ScrollViewer { Content = panel };
        }
    }

    /// <summary>
    /// The polled devices (main and reserve).
    /// </summary>
    public class DevicesView : UserControl
    {
        public DevicesView(Encs3mEXViewModel viewModel)
        {
            DataContext = viewModel;
            var panel = new StackPanel();
            panel.Children.Add(DeviceTable("IED", "Devices.ListDevices"));
            panel.Children.Add(DeviceTable(Localization.Reserving, "Devices.ListReserveDevices"));
            Content = new ScrollViewer { Content = panel };
        }

        private static UIElement DeviceTable(string header, string path)
        {
            var box = new GroupBox { Header = header, Margin = new Thickness(3) };
            var grid = new DataGrid { AutoGenerateColumns = false, CanUserAddRows = false };
            grid.Columns.Add(new DataGridTextColumn { Header = "Name", Binding = new Binding("Name"), IsReadOnly = true });
            grid.Columns.Add(new DataGridTextColumn { Header = Localization.Type, Binding = new Binding("Type"), IsReadOnly = true });
            grid.Columns.Add(new DataGridTextColumn { Header = Localization.Description, Binding = new Binding("Description") });
            grid.Columns.Add(new DataGridTextColumn { Header = Localization.Port, Binding = new Binding("Port.ShortDescription"), IsReadOnly = true });
            grid.Columns.Add(new DataGridTextColumn { Header = Localization.Address, Binding = new Binding("DeviceAddressString") });
            grid.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(path));
            box.Content = grid;
            return box;
        }
    }

    /// <summary>
    /// The groups and the sets of their transmission algorithms.
    /// </summary>
    public class GroupsView : UserControl
    {
        public GroupsView(Encs3mEXViewModel viewModel)
        {
            var panel = new StackPanel();
            var groups = new DataGrid { AutoGenerateColumns = false, CanUserAddRows = false, Margin = new Thickness(3) };
            groups.Columns.Add(new DataGridTextColumn { Header = Localization.Group, Binding = new Binding("Name") });
            groups.Columns.Add(new DataGridTextColumn { Header = Localization.Type, Binding = new Binding("GroupType.Description"), IsReadOnly = true });
            groups.Columns.Add(new DataGridTextColumn { Header = Localization.Coefficient, Binding = new Binding("CoefTransformationString") });
            groups.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("GroupsSettings.Groups"));
            panel.Children.Add(groups);
            var algoritms = new ChannelAlgoritmsView();
            algoritms.Init(viewModel);
            panel.Children.Add(algoritms);
            Content = new ScrollViewer { Content = panel };
        }
    }

    /// <summary>
    /// The IEC 61850 server: names, the data model tree, data sets, reports and GOOSE.
    /// </summary>
    public class Iec61850View : UserControl
    {
        public Iec61850View(Encs3mEXViewModel viewModel)
        {
            var panel = new StackPanel();
            var grid = Encs3mEXPanels.NewFieldGrid();
            Encs3mEXPanels.AddField(grid, Localization.IedName, "Iec61850Model.Common.IedName");
            Encs3mEXPanels.AddField(grid, "AP", "Iec61850Model.Common.ApName");
            panel.Children.Add(grid);
            var tree = new TreeView { Margin = new Thickness(3), MinHeight = 200 };
            var nodeTemplate = new HierarchicalDataTemplate { ItemsSource = new Binding("Nodes") };
            var text = new FrameworkElementFactory(typeof(TextBlock));
            text.SetBinding(TextBlock.TextProperty, new Binding("DisplayName"));
            nodeTemplate.VisualTree = text;
            tree.ItemTemplate = nodeTemplate;
            tree.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("Iec61850Model.Model.ListLogicalDevices"));
            panel.Children.Add(tree);
            panel.Children.Add(Encs3mEXPanels.Table("DataSet", "Iec61850Model.DataSets.ListDataSets"));
            panel.Children.Add(Encs3mEXPanels.Table("Report", "Iec61850Model.Reports.ListReports"));
            panel.Children.Add(Encs3mEXPanels.Table("GOOSE", "Iec61850Model.GoosePublishers.ListGoosePublishers"));
            Content = new ScrollViewer { Content = panel };
        }
    }
}
