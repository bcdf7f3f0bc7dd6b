/*
 * Represents one row of the static routing table: a use flag, an outgoing interface, a destination
 * network, a mask and a gateway. Labels and tooltips are read from the owning RoutingSettings, so
 * every row shows the same localized text. The interface is chosen from two fixed names, and
 * UpdateInterface replaces any value outside them with the first name.
 */
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class RoutingItem : NotifyPropertyChanged
    {
        /// <summary>
        /// Every label getter dereferences this field, so the constructor argument must not be
        /// null.
        /// </summary>
        private RoutingSettings _routingSettings { get; set; }

        #region Use
        public string UseDescription { get { return _routingSettings.UseDescription; } }
        public string UseToolTip { get { return _routingSettings.UseToolTip; } }

        private bool _use;
        public bool Use
        {
            get { return _use; }
            set
            {
                _use = value;
                OnPropertyChanged(nameof(Use));
            }
        }
        #endregion

        #region Interface
        public string InterfaceDescription { get { return _routingSettings.InterfaceDescription; } }
        public string InterfaceToolTip { get { return _routingSettings.InterfaceToolTip; } }
        /// <summary>
        /// Returns a new two-element list on every read, so list identity changes with each access.
        /// </summary>
        public List<string> InterfaceList { get { return new List<string>() { "LAN-1", "LAN-2" }; } }

        private string _interface;
        public string Interface
        {
            get { return _interface; }
            set
            {
                _interface = value;
                OnPropertyChanged(nameof(Interface));
            }
        }
        /// <summary>
        /// IndexOf compares string values. Null or "LAN-3" gives -1, so Interface becomes "LAN-1",
        /// while "LAN-2" is kept. Interface is then raised again even when it was unchanged,
        /// followed by the list.
        /// </summary>
        public void UpdateInterface()
        {
            if (InterfaceList.IndexOf(Interface) < 0)
            {
                Interface = InterfaceList.First();
            }
            OnPropertyChanged(nameof(Interface));
            OnPropertyChanged(nameof(InterfaceList));
        }
        #endregion

        #region DstNet
        public string DstNetDescription { get { return _routingSettings.DstNetDescription; } }
        public string DstNetToolTip { get { return _routingSettings.DstNetToolTip; } }

        /// <summary>
        /// The address object is stored as given, with no validation in this class.
        /// </summary>
        private IpAddress2 _dstNet;
        public IpAddress2 DstNet
        {
            get { return _dstNet; }
            set
            {
                _dstNet = value;
                OnPropertyChanged(nameof(DstNet));
            }
        }

        #endregion
        #region NetMask
        public string NetMaskDescription { get { return _routingSettings.NetMaskDescription; } }
        public string NetMaskToolTip { get { return _routingSettings.NetMaskToolTip; } }

        private IpAddress2 _netMask;
        public IpAddress2 NetMask
        {
            get { return _netMask; }
            set
            {
                _netMask = value;
                OnPropertyChanged(nameof(NetMask));
            }
        }

        #endregion
        #region Gateway
        public string GatewayDescription { get { return _routingSettings.GatewayDescription; } }
        public string GatewayToolTip { get { return _routingSettings.GatewayToolTip; } }

        private IpAddress2 _gateway;
        public IpAddress2 Gateway
        {
            get { return _gateway; }
            set
            {
                _gateway = value;
                OnPropertyChanged(nameof(Gateway));
            }
        }
        #endregion
        public RoutingItem(RoutingSettings RoutingSettings)
        {
            _routingSettings = RoutingSettings;
        }
    }
}
