/*
 * Holds the observable list of route rows together with the localized captions those rows display.
 * RoutingItem reads each caption through the view model, so a caption is defined only here. The
 * tooltips return the same text as their descriptions.
 */
using EnsCommon;
using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class RoutingSettings : NotifyPropertyChanged
    {
        public ObservableCollection<RoutingItem> ListRoutingItems { get; set; }

        public string UseDescription { get { return Properties.Localization.Use; } }
        public string UseToolTip { get { return UseDescription; } }

        public string InterfaceDescription { get { return Properties.Localization.Interface; } }
        public string InterfaceToolTip { get { return InterfaceDescription; } }

        public string DstNetDescription { get { return Properties.Localization.NetworkIpAddress; } }
        public string DstNetToolTip { get { return DstNetDescription; } }

        public string NetMaskDescription { get { return Properties.Localization.NetworkMask; } }
        public string NetMaskToolTip { get { return NetMaskDescription; } }

        public string GatewayDescription { get { return Properties.Localization.Gateway; } }
        public string GatewayToolTip { get { return GatewayDescription; } }

        public RoutingSettings()
        {
           // Created here so the list exists as soon as the object is built. Adding or removing
           // rows notifies bound list views, but assigning a new collection through the setter
           // raises no notification.
           ListRoutingItems = new ObservableCollection<RoutingItem>();
        }

        public void UpdateVersion()
        {
        }
    }
}
