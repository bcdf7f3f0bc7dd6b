using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;

namespace PeldeZa.Devices.Encm.Encm3V5.View
{
    /// <summary>
    /// Монитор адресации опрашиваемого канала: выбор канала IEC 104 (сервер), IP и значения
    /// параметров по адресам этого канала.
    /// </summary>
    public class ChannelPollingView : UserControl
    {
        private Encm3V5ViewModel _viewModel;

        public ChannelPollingView()
        {
            var panel = new DockPanel { Margin = new Thickness(5) };

            var top = new StackPanel { Orientation = Orientation.Horizontal };
            var channels = new ComboBox { Margin = new Thickness(3), MinWidth = 120, DisplayMemberPath = "Name" };
            channels.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("PollingChannels"));
            channels.SetBinding(Selector.SelectedItemProperty, new Binding("PollingChannel"));
            var ip = new TextBox { Margin = new Thickness(3), MinWidth = 120 };
            ip.SetBinding(TextBox.TextProperty, new Binding("PollingChannelIp"));
            top.Children.Add(channels);
            top.Children.Add(ip);
            DockPanel.SetDock(top, Dock.Top);
            panel.Children.Add(top);

            var grid = new DataGrid { Margin = new Thickness(3), IsReadOnly = true, AutoGenerateColumns = false };
            grid.Columns.Add(new DataGridTextColumn { Header = "Parameter", Binding = new Binding("FullName") });
            grid.Columns.Add(new DataGridTextColumn { Header = "Value", Binding = new Binding("ValueString") });
            grid.Columns.Add(new DataGridTextColumn { Header = "Quality", Binding = new Binding("ValueValidString") });
            grid.Columns.Add(new DataGridTextColumn { Header = "Time", Binding = new Binding("ValueTimeString") });
            grid.Columns.Add(new DataGridTextColumn { Header = "COT", Binding = new Binding("ValueCotString") });
            grid.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("ParametersAdressing"));
            panel.Children.Add(grid);

            Content = panel;
        }

        public void Init(Encm3V5ViewModel viewModel)
        {
            _viewModel = viewModel;
            DataContext = viewModel.ChannelsAdressing;
            viewModel.ChannelsAdressing?.UpdatePollingChannels();
        }

        /// <summary>
        /// Закончить опрос: значения монитора сбрасываются
        /// </summary>
        public void EndPolling()
        {
            _viewModel?.ChannelsAdressing?.ClearPollingChannel();
        }
    }
}
