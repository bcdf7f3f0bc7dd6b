/*
 * Models one editable static route: whether it is used, the interface name, the destination
 * network, its mask and the gateway. Each value has a backing field and a setter that raises its
 * own notification. Label and tooltip texts are not stored per item; they are read from the
 * EncsRoutingSettings passed to the constructor, so all routes share one set of texts.
 */
using System.Collections.Generic;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    public class EncsRoutingItem : NotifyPropertyChanged
    {
        /// <summary>
        /// This is the shared source of every label and tooltip below; if it is null, reading any
        /// of them throws NullReferenceException.
        /// </summary>
        private EncsRoutingSettings _routingSettings { get; set; }
                
        public string UseDescription
        {
            get { return _routingSettings.UseDescription; }
        }
        public string UseToolTip
        {
            get { return _routingSettings.UseToolTip; }
        }
        private bool _use;
        /// <summary>
        /// The setter only records the flag; no other member of the item reads it.
        /// </summary>
        public bool Use
        {
            get { return _use; }
            set
            {
                _use = value;
                OnPropertyChanged("Use");
            }
        }

        public string InterfaceDescription
        {
            get { return _routingSettings.InterfaceDescription; }
        }
        public string InterfaceToolTip
        {
            get { return _routingSettings.InterfaceToolTip; }
        }
        /// <summary>
        /// Builds a fresh two-entry list on each read. Interface is not checked against this list,
        /// so any string can be stored.
        /// </summary>
        public List<string> InterfaceList
        {
            get { return new List<string>() { "Lan-1", "Lan-2" }; }
        }
        private string _interface;
        public string Interface
        {
            get { return _interface; }
            set
            {
                _interface = value;
                OnPropertyChanged("Interface");
            }
        }

        public string DstNetDescription
        {
            get { return _routingSettings.DstNetDescription; }
        }
        public string DstNetToolTip
        {
            get { return _routingSettings.DstNetToolTip; }
        }
        private IP_adr _dstNet;
        public IP_adr DstNet
        {
            get { return _dstNet; }
            set
            {
                _dstNet = value;
                OnPropertyChanged("DstNet");
            }
        }

        public string NetMaskDescription
        {
            get { return _routingSettings.NetMaskDescription; }
        }
        public string NetMaskToolTip
        {
            get { return _routingSettings.NetMaskToolTip; }
        }
        private IP_adr _netMask;
        public IP_adr NetMask
        {
            get { return _netMask; }
            set
            {
                _netMask = value;
                OnPropertyChanged("NetMask");
            }
        }

        public string GatewayDescription
        {
            get { return _routingSettings.GatewayDescription; }
        }
        public string GatewayToolTip
        {
            get { return _routingSettings.GatewayToolTip; }
        }
        private IP_adr _gateway;
        public IP_adr Gateway
        {
            get { return _gateway; }
            set
            {
                _gateway = value;
                OnPropertyChanged("Gateway"); 
            }
        }

        /// <summary>
        /// The settings object is stored as given, without a null check, and the item does not add
        /// itself to ListRoutingItems.
        /// </summary>
        public EncsRoutingItem(EncsRoutingSettings RoutingSettings)
        {
            _routingSettings = RoutingSettings;
        }
    }
}
