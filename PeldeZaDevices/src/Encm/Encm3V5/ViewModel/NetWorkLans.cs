/*
 * Keeps the list of wired interfaces for a view model and passes a version change to each of them
 * in turn. The list starts empty.
 */
using EnsCommon;
using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class NetWorkLans : NotifyPropertyChanged
    {
        private Encm3V5ViewModel _viewModel { get; set; }

        public ObservableCollection<NetWorkLan> ListNetWorkLans { get; set; }

        public NetWorkLans(Encm3V5ViewModel viewModel)
        {
            _viewModel = viewModel;
            ListNetWorkLans = new ObservableCollection<NetWorkLan>();
        }

        public void UpdateVersion()
        {
            foreach (NetWorkLan item in ListNetWorkLans)
                item.UpdateVersion();
        }
    }
}
