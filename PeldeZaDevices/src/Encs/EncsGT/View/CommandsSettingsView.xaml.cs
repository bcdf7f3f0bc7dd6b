/*
 * Code-behind for a WPF user control that stores the CommandsSettings it is given and, once
 * InitializeComponent has built the XAML, makes it the data context for every binding.
 */
using System.Windows.Controls;
using PeldeZa.Devices.Encs.EncsGT.ViewModel;

namespace PeldeZa.Devices.Encs.EncsGT.View
{
    /// <summary>
    /// Логика взаимодействия для CommandsSettingsView.xaml
    /// </summary>
    public partial class CommandsSettingsView : UserControl
    {
        private CommandsSettings _commands;

        public CommandsSettingsView(CommandsSettings commands)
        {
            _commands = commands;
            InitializeComponent();
            this.DataContext = _commands;
        }
    }
}
