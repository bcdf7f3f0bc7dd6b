/*
 * Models a table of static routes in which each row sets whether it is used, its interface,
 * destination network, mask and gateway. The settings object owns the observable list of rows and
 * the captions shared by every row. Each row keeps a reference to it and reads its labels from
 * there, so headers and tooltips stay identical across rows and are defined in one place.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class Encm3V5RoutingItem : NotifyPropertyChanged
    {
        private bool _use;
        private string _interface;
        private IP_adr _dstNet;
        private IP_adr _netMask;
        private IP_adr _gateway;

        /// <summary>
        /// Must be non-null: every Description and ToolTip getter of the row dereferences it, so a
        /// row built with null throws NullReferenceException when a view reads a label.
        /// </summary>
        private Encm3V5RoutingSettings _routingSettings { get; set; }

        /// <summary>
        /// Delegates to the shared settings so that the caption is the same for every row.
        /// </summary>
        public string UseDescription { get { return _routingSettings.UseDescription; } }
        public string UseToolTip { get { return _routingSettings.UseToolTip; } }
        public bool Use
        {
            get { return _use; }
            set
            {
                _use = value;
                this.OnPropertyChanged("Use");
            }
        }

        public string InterfaceDescription { get { return _routingSettings.InterfaceDescription; } }
        public string InterfaceToolTip { get { return _routingSettings.InterfaceToolTip; } }
        /// <summary>
        /// Builds a new two-item list on every read. Interface is not checked against this list, so
        /// any string can be stored.
        /// </summary>
        public List<string> InterfaceList { get { return new List<string>() { "LAN", "3G/GPRS" }; } }
        public string Interface
        {
            get { return _interface; }
            set
            {
                _interface = value;
                this.OnPropertyChanged("Interface");
            }
        }

        public string DstNetDescription { get { return _routingSettings.DstNetDescription; } }
        public string DstNetToolTip { get { return _routingSettings.DstNetToolTip; } }
        public IP_adr DstNet
        {
            get { return _dstNet; }
            set
            {
                _dstNet = value;
                this.OnPropertyChanged("DstNet");
            }
        }

        public string NetMaskDescription { get { return _routingSettings.NetMaskDescription; } }
        public string NetMaskToolTip { get { return _routingSettings.NetMaskToolTip; } }
        public IP_adr NetMask
        {
            get { return _netMask; }
            set
            {
                _netMask = value;
                this.OnPropertyChanged("NetMask");
            }
        }

        public string GatewayDescription { get { return _routingSettings.GatewayDescription; } }
        public string GatewayToolTip { get { return _routingSettings.GatewayToolTip; } }
        public IP_adr Gateway
        {
            get { return _gateway; }
            set
            {
                _gateway = value;
                this.OnPropertyChanged("Gateway");
            }
        }

        /// <summary>
        /// The row gets its settings object here but does not add itself to ListRoutingItems;
        /// adding it is a separate step.
        /// </summary>
        public Encm3V5RoutingItem(Encm3V5RoutingSettings RoutingSettings)
        {
            _routingSettings = RoutingSettings;
        }
    }

    public class Encm3V5RoutingSettings : NotifyPropertyChanged
    {
        public ObservableCollection<Encm3V5RoutingItem> ListRoutingItems { get; set; }

        public string UseDescription { get { return Localization.Use; } }
        public string UseToolTip { get { return UseDescription; } }
        public string InterfaceDescription { get { return Localization.Interface; } }
        public string InterfaceToolTip { get { return InterfaceDescription; } }
        public string DstNetDescription { get { return Localization.NetworkIpAddress; } }
        public string DstNetToolTip { get { return DstNetDescription; } }
        public string NetMaskDescription { get { return Localization.NetworkMask; } }
        public string NetMaskToolTip { get { return NetMaskDescription; } }
        public string GatewayDescription { get { return Localization.Gateway; } }
        public string GatewayToolTip { get { return GatewayDescription; } }

        public Encm3V5RoutingSettings()
        {
            // The list starts empty, so a new settings object has no routes until rows are added.
            ListRoutingItems = new ObservableCollection<Encm3V5RoutingItem>();
        }

        /// <summary>
        /// The body is empty, so calling it changes nothing.
        /// </summary>
        public void UpdateVersion()
        {
        }
    }
}
