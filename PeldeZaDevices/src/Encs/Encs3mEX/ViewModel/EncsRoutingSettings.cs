/*
 * Holds the list of routing entries and the label and tooltip texts that every EncsRoutingItem
 * reads through its reference back to this object. Each tooltip returns its description text.
 */
using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    public class EncsRoutingSettings : NotifyPropertyChanged
    {
        public ObservableCollection<EncsRoutingItem> ListRoutingItems { get; set; }

        public string UseDescription
        {
            get { return PeldeZa.Properties.Localization.Use; }
        }
        public string UseToolTip
        {
            get { return UseDescription; }
        }

        public string InterfaceDescription
        {
            get { return PeldeZa.Properties.Localization.Interface; }
        }
        public string InterfaceToolTip
        {
            get { return InterfaceDescription; }
        }

        public string DstNetDescription
        {
            get { return PeldeZa.Properties.Localization.NetworkIpAddress; }
        }
        public string DstNetToolTip
        {
            get { return DstNetDescription; }
        }

        public string NetMaskDescription
        {
            get { return PeldeZa.Properties.Localization.NetworkMask; }
        }
        public string NetMaskToolTip
        {
            get { return NetMaskDescription; }
        }

        public string GatewayDescription
        {
            get { return PeldeZa.Properties.Localization.Gateway; }
        }
        public string GatewayToolTip
        {
            get { return GatewayDescription; }
        }

        public EncsRoutingSettings()
        {
            // The collection starts empty and nothing in this class adds to it. Each
            // EncsRoutingItem built with this object reads its labels from here whether or not it
            // is in the list.
            ListRoutingItems = new ObservableCollection<EncsRoutingItem>();
        }

        public void UpdateVersion()
        {

        }
    }
}
