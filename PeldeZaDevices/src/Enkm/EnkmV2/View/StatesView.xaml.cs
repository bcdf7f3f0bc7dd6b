/*
 * Shows the states settings as a tree and switches the editing panel below it to match the
 * selected node. Both panels start hidden. On each selection change, a State node shows the
 * command panel and a SocketNextState node shows the answer panel, the other panel is hidden, and
 * the chosen item's IsEditing flag is cleared.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace PeldeZa.Devices.Enkm.EnkmV2.View
{
    /// <summary>
    /// Логика взаимодействия для StatesView.xaml
    /// </summary>
    public partial class StatesView : UserControl
    {

        public StatesView(ViewModel.StatesSettings states)
        {
            InitializeComponent();
            DataContext = states;

            // No node is selected at first, so neither detail panel applies until the first
            // selection change.
            stateCommandStackPanel.Visibility = Visibility.Collapsed;
            stateAnswerStackPanel.Visibility = Visibility.Collapsed;
        }

        private void stateTreeViewSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // When the selection becomes null, the panels keep their previous visibility.
            if (stateTreeView.SelectedItem == null)
                return;

            // This is an exact type match, so a subclass of State would not show the command
            // panel.
            if (stateTreeView.SelectedItem.GetType() == typeof(ViewModel.State))
            {
                stateCommandStackPanel.Visibility = Visibility.Visible;
                ViewModel.State state = stateTreeView.SelectedItem as ViewModel.State;               
                state.IsEditing = false;
            }
            else
            {
                stateCommandStackPanel.Visibility = Visibility.Collapsed;
            }

            // Any node that is neither type hides both panels.
            if (stateTreeView.SelectedItem.GetType() == typeof(ViewModel.SocketNextState))
            {
                stateAnswerStackPanel.Visibility = Visibility.Visible;
                ViewModel.SocketNextState socket = stateTreeView.SelectedItem as ViewModel.SocketNextState;
                socket.IsEditing = false;
            }
            else
            {
               stateAnswerStackPanel.Visibility = Visibility.Collapsed;
            }

            
        }
    }
}
