/*
 * Code-behind for the states settings control, bound to the CommandsSettings it is given. The
 * tree's selection handler shows the command detail panel for a StateSettings item and the answer
 * panel for a SocketNextState item, hiding the other one. It also takes the newly selected item
 * out of editing mode.
 */
using System.Windows;
using System.Windows.Controls;
using PeldeZa.Devices.Encs.EncsGT.ViewModel;

namespace PeldeZa.Devices.Encs.EncsGT.View
{
    /// <summary>
    /// Логика взаимодействия для StatesSettingsView.xaml
    /// </summary>
    public partial class StatesSettingsView : UserControl
    {        
        public StatesSettingsView(CommandsSettings commandsSettings)
        {
            InitializeComponent();
            DataContext = commandsSettings;

            // Both detail panels stay hidden until a tree item is selected.
            stateCommandStackPanel.Visibility = Visibility.Collapsed;            
            stateAnswerStackPanel.Visibility = Visibility.Collapsed;
        }

        private void stateTreeViewSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // A null selection returns early and leaves the panels as they were.
            if (stateTreeView.SelectedItem == null)
                return;
       
            // GetType() is compared exactly, so an instance of a type derived from StateSettings
            // would not match.
            if (stateTreeView.SelectedItem.GetType() == typeof(StateSettings))
            {
                stateCommandStackPanel.Visibility = Visibility.Visible;
                StateSettings state = stateTreeView.SelectedItem as StateSettings;                
                // Only the newly selected item leaves editing mode; the item that lost the
                // selection is not touched.
                state.IsEditing = false;
            }
            else
            {
                stateCommandStackPanel.Visibility = Visibility.Collapsed;                   
            }

            // This check is separate from the first one, so an item of neither type hides both
            // panels.
            if (stateTreeView.SelectedItem.GetType() == typeof(SocketNextState))
            {
                stateAnswerStackPanel.Visibility = Visibility.Visible;
                SocketNextState state = stateTreeView.SelectedItem as SocketNextState;                
                state.IsEditing = false;
            }
            else
            {
                stateAnswerStackPanel.Visibility = Visibility.Collapsed;
            }                      
        }
    }    
}
