/*
 * Code-behind for the messages settings control; like the commands view, it binds to the
 * CommandsSettings passed in by setting it as the data context after InitializeComponent has
 * loaded the XAML.
 */
using System.Windows.Controls;
using PeldeZa.Devices.Encs.EncsGT.ViewModel;

namespace PeldeZa.Devices.Encs.EncsGT.View
{
    /// <summary>
    /// Логика взаимодействия для MessagesSettingsView.xaml
    /// </summary>
    public partial class MessagesSettingsView : UserControl
    {
        private CommandsSettings _commands;

        public MessagesSettingsView(CommandsSettings commands)
        {
            _commands = commands;
            InitializeComponent();
            this.DataContext = _commands;
        }
    }
}
