/*
 * Binds the shared view model as the data context. When a tab is shown, it asks the IEC 61850
 * model to refresh what that tab lists: data-set parameters for the data sets tab, model
 * attributes for the model tab, and attributes and parameters for the mapping tab.
 */
using System.Windows;
using System.Windows.Controls;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;

namespace PeldeZa.Devices.Encm.Encm3V5.View
{
    /// <summary>
    /// Логика взаимодействия для Iec61850View.xaml
    /// </summary>
    public partial class Iec61850View
    {
        private Encm3V5ViewModel _viewModel;


        public Iec61850View(Encm3V5ViewModel viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;
            DataContext = viewModel;
        }

        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged also bubbles up from nested selectors inside the tabs, so only the
            // tab control's own change is handled.
            if (e.OriginalSource != TabControl)
            {
                return;
            }
            
            TabItem tabItem = (TabItem) ((TabControl)sender).SelectedItem;

            // Tabs are told apart by their XAML names, so renaming a tab in the markup stops its
            // refresh.
            if (tabItem.Name == "DataSetsTabItem")
            {
                _viewModel.Iec61850Model.DataSets.UpdateListDataSetParameters();
                _viewModel.Iec61850Model.DataSets.UpdateDataSetParameters();
            }

            if (tabItem.Name == "ModelTabItem")
            {
                _viewModel.Iec61850Model.Model.UpdateModelAttributes();
            }
        }

        private void OnMappingTabItemSelected(object sender, RoutedEventArgs e)
        {
            // Runs each time the mapping tab is selected and reloads both lists it shows.
            _viewModel.Iec61850Model.Model.UpdateListModelAttributes();
            _viewModel.Iec61850Model.Model.UpdateListParameters();
        }
    }
}
