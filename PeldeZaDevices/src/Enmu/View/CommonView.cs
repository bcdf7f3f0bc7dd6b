using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Enmu.View
{
    /// <summary>
    /// The common settings page: description, password, time source, interrogation period and shift from UTC of the configuration (DataContext: EnmuViewModel).
    /// </summary>
    public class CommonView : UserControl
    {
        public CommonView()
        {
            var panel = new StackPanel { Margin = new Thickness(4) };
            AddRow(panel, Localization.Description, "Common.Info");
            AddRow(panel, "Password", "Common.Password");
            AddRow(panel, "Common ask time", "Common.CommonAskTime");
            AddRow(panel, "Shift from UTC", "Common.ShiftFromUtc");
            Content = new ScrollViewer { Content = panel, HorizontalScrollBarVisibility = ScrollBarVisibility.Auto };
        }

        private static void AddRow(Panel panel, string label, string path)
        {
            var row = new DockPanel { Margin = new Thickness(2) };
            row.Children.Add(new TextBlock { Text = label, Width = 200 });
            var box = new TextBox();
            box.SetBinding(TextBox.TextProperty, new Binding(path) { UpdateSourceTrigger = UpdateSourceTrigger.LostFocus });
            row.Children.Add(box);
            panel.Children.Add(row);
        }
    }
}
