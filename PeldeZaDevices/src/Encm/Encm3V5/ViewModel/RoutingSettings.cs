/*
 * Holds the static route table. RoutingSettings owns an observable list of RoutingItem rows and
 * the shared column labels, and each row keeps a reference to its owner to read those labels. A
 * row stores whether it is used, the interface name, and the destination network, mask and
 * gateway. Each of these raises its own notice when set. The list starts empty.
 */
using PeldeZa.Encs.Common;
using EnsCommon;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class RoutingItem : NotifyPropertyChanged
    {
        private bool _use;
        private string _interface;
        private IpAddress2 _dstNet;
        private IpAddress2 _netMask;
        private IpAddress2 _gateway;
        /// <summary>
        /// The owning settings. Every label and tool tip of the row is read from it, so it must be
        /// non-null.
        /// </summary>
        private RoutingSettings _routingSettings { get; set;}

        public string UseDescription => _routingSettings.UseDescription;
        public string UseToolTip => _routingSettings.UseToolTip;
        public bool Use
        {
            get { return _use; }
            set
            {
                _use = value;
                OnPropertyChanged("Use");
            }
        }

        public string InterfaceDescription => _routingSettings.InterfaceDescription;
        public string InterfaceToolTip => _routingSettings.InterfaceToolTip;
        /// <summary>
        /// Builds a new two-entry list on each read. Interface stores its choice as plain text
        /// rather than as an index into this list.
        /// </summary>
        public List<string> InterfaceList => new List<string>
        {
            "LAN",
            "4G/3G/GSM"
        };
        public string Interface
        {
            get { return _interface; }
            set
            {
                _interface = value;
                OnPropertyChanged("Interface");
            }
        }

        public string DstNetDescription => _routingSettings.DstNetDescription;
        public string DstNetToolTip => _routingSettings.DstNetToolTip;
        public IpAddress2 DstNet
        {
            get { return _dstNet; }
            set
            {
                _dstNet = value;
                OnPropertyChanged("DstNet");
            }
        }

        public string NetMaskDescription => _routingSettings.NetMaskDescription;
        public string NetMaskToolTip => _routingSettings.NetMaskToolTip;
        public IpAddress2 NetMask
        {
            get { return _netMask; }
            set
            {
                _netMask = value;
                OnPropertyChanged("NetMask");
            }
        }

        public string GatewayDescription => _routingSettings.GatewayDescription;
        public string GatewayToolTip => _routingSettings.GatewayToolTip;
        public IpAddress2 Gateway
        {
            get { return _gateway; }
            set
            {
                _gateway = value;
                OnPropertyChanged("Gateway");
            }
        }

        /// <summary>
        /// Only the owner is stored. All row values start unset: the addresses and interface are
        /// null and Use is false.
        /// </summary>
        public RoutingItem(RoutingSettings RoutingSettings)
        {
            _routingSettings = RoutingSettings;
        }
    }

    public class RoutingSettings : NotifyPropertyChanged
    {
        public ObservableCollection<RoutingItem> ListRoutingItems { get; set; }

        public string UseDescription => PeldeZa.Properties.Localization.Use;
        public string UseToolTip => UseDescription;

        public string InterfaceDescription => PeldeZa.Properties.Localization.Interface;
        public string InterfaceToolTip => InterfaceDescription;

        public string DstNetDescription => PeldeZa.Properties.Localization.NetworkIpAddress;
        public string DstNetToolTip => DstNetDescription;

        public string NetMaskDescription => PeldeZa.Properties.Localization.NetworkMask;
        public string NetMaskToolTip => NetMaskDescription;

        public string GatewayDescription => PeldeZa.Properties.Localization.Gateway;
        public string GatewayToolTip => GatewayDescription;


        /// <summary>
        /// Creates the empty row list that rows are added to; the labels need no setup, since they
        /// read localized resources on each access.
        /// </summary>
        public RoutingSettings()
        {
            ListRoutingItems = new ObservableCollection<RoutingItem>();
        }

        /// <summary>
        /// Has no body, so a version change leaves the route table as it is.
        /// </summary>
        public void UpdateVersion()
        {
        }
    }
}
