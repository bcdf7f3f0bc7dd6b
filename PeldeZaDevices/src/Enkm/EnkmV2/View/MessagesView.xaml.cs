/*
 * Hosts the messages settings editor: the constructor keeps the given MessagesSettings and makes
 * it the data context for the XAML bindings.
 */
using System.Windows;
using System.Windows.Controls;

namespace PeldeZa.Devices.Enkm.EnkmV2.View
{
    /// <summary>
    /// Логика взаимодействия для MessagesView.xaml
    /// </summary>
    public partial class MessagesView : UserControl
    {
        private ViewModel.MessagesSettings _messages;

        public MessagesView(ViewModel.MessagesSettings messages)
        {
            _messages = messages;
            InitializeComponent();
            // Without this the bindings would use any context inherited from the parent.
            DataContext = _messages;
        }
    }
}
