/*
 * Binds the IEC 61850 tabs to the shared view model. When the data set or model tab is chosen, it
 * calls that part's update methods. A separate handler refreshes the model attribute and parameter
 * lists.
 */
namespace PeldeZa.Devices.Enmu.View
{
    using System.Windows.Controls;

    public partial class Iec61850View : UserControl
    {
        private ViewModel.EnmuViewModel _viewModel;

        public Iec61850View(ViewModel.EnmuViewModel viewModel)
        {
            this.InitializeComponent();
            this._viewModel = viewModel;
            this.DataContext = viewModel;
        }

        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged bubbles up from nested selectors such as lists or combo boxes
            // inside the tabs, so only the tab control's own change triggers a refresh.
            if (e.OriginalSource != this.TabControl)
            {
                return;
            }

            var tabItem = (TabItem)((TabControl)sender).SelectedItem;

            if (tabItem.Name == "DataSetsTabItem")
            {
                this._viewModel.Iec61850Model.DataSets.UpdateListDataSetParameters();
                this._viewModel.Iec61850Model.DataSets.UpdateDataSetParameters();
            }

            if (tabItem.Name == "ModelTabItem")
            {
                this._viewModel.Iec61850Model.Model.UpdateModelAttributes();
            }
        }

        private void OnMappingTabItemSelected(object sender, System.Windows.RoutedEventArgs e)
        {
            this._viewModel.Iec61850Model.Model.UpdateListModelAttributes();
            this._viewModel.Iec61850Model.Model.UpdateListParameters();
        }
    }
}
