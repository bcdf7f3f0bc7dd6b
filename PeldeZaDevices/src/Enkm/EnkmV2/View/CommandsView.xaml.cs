/*
 * Hosts the commands settings editor: the constructor keeps the given CommandsSettings and makes
 * it the data context for the XAML bindings.
 */
using System.Windows;
using System.Windows.Controls;

namespace PeldeZa.Devices.Enkm.EnkmV2.View
{
    /// <summary>
    /// Логика взаимодействия для CommandsView.xaml
    /// </summary>
    public partial class CommandsView : UserControl
    {
        private ViewModel.CommandsSettings _commands;

        public CommandsView(ViewModel.CommandsSettings commands)
        {
            _commands = commands;
            InitializeComponent();
            // Without this the bindings would use any context inherited from the parent.
            DataContext = _commands;
        }
    }
}
