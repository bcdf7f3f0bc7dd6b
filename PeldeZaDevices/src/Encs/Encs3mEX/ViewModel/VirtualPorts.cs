/*
 * Owns the observable collection of virtual ports for one view model; each port derives its Index
 * from its position in this collection.
 */
namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    public class VirtualPorts:NotifyPropertyChanged
    {
        private Encs3mEXViewModel _viewModel { get; set; }

        public System.Collections.ObjectModel.ObservableCollection<VirtualPort> ListVirtualPorts { get; set; }
        public VirtualPorts(Encs3mEXViewModel viewModel)
        {
            this._viewModel = viewModel;
            ListVirtualPorts=new System.Collections.ObjectModel.ObservableCollection<VirtualPort>();
        }

        /// <summary>
        /// Refreshes the connection-setting bindings of every port in order.
        /// </summary>
        public void UpdateVersion()
        {
            foreach(var item in ListVirtualPorts)
            {
                item.UpdateVersion();
            }
        }
    }
}
