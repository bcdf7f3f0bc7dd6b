/*
 * Keeps an observable list of port settings, created empty in the constructor, and passes
 * UpdateVersion on to every port in list order.
 */
using EnsCommon;
using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Enkm.EnkmV2.ViewModel
{
    public class PortsSettings : NotifyPropertyChanged
    {
        public ObservableCollection<PortSettings> ListPorts { get; set; }

        public PortsSettings()
        {
            ListPorts = new ObservableCollection<PortSettings>();
        }

        public void UpdateVersion()
        {
            foreach (PortSettings port in ListPorts)
            {
                port.UpdateVersion();
            }
        }
    }
}
