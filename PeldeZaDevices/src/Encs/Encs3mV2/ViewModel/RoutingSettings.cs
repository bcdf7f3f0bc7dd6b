/*
 * Holds the routing table rows and the localized labels that each RoutingItem displays. Each
 * tooltip equals its description. The constructor starts with an empty collection, and
 * UpdateVersion has an empty body.
 */
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using System.Collections.ObjectModel;


namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class RoutingSettings : NotifyPropertyChanged
    {
        /// <summary>
        /// As an ObservableCollection, it reports added and removed rows to bound views. Assigning
        /// a new collection through the public setter raises no notification.
        /// </summary>
        public ObservableCollection<RoutingItem> ListRoutingItems { get; set; }

        #region Use
        public string UseDescription { get { return Localization.Use; } }
        public string UseToolTip { get { return UseDescription; } }
        #endregion
        #region Interface
        public string InterfaceDescription { get { return Localization.Interface; } }
        public string InterfaceToolTip { get { return InterfaceDescription; } }
        #endregion

        #region DstNet
        public string DstNetDescription { get { return Localization.NetworkIpAddress; } }
        public string DstNetToolTip { get { return DstNetDescription; } }
        #endregion
        #region NetMask
        public string NetMaskDescription { get { return Localization.NetworkMask; } }
        public string NetMaskToolTip { get { return NetMaskDescription; } }
        #endregion
        #region Gateway
        public string GatewayDescription { get { return Localization.Gateway; } }
        public string GatewayToolTip { get { return GatewayDescription; } }
        #endregion

        public RoutingSettings()
        {
            ListRoutingItems = new ObservableCollection<RoutingItem>();
        }

        public void UpdateVersion()
        {

        }
    }
}
