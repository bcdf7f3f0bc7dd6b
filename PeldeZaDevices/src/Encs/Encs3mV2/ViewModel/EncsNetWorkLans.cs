/*
 * Holds the editable settings of each network interface (IP address, subnet mask, gateway, DHCP
 * and NetBIOS name) and keeps a collection of such interfaces. Each setter stores the value and
 * raises PropertyChanged for the bound view, and the NetBIOS flag setters also raise the names of
 * values computed from them. Subnet and gateway visibility are computed on every read from
 * Encs3mV2Features for the parent view model, so UpdateVersion on the collection raises them
 * again, for the collection and for each interface, after a version change.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    using System.Collections.ObjectModel;
    using System.Windows;

    using PeldeZa.Properties;

    public class EncsNetWorkLan : NotifyPropertyChanged
    {
        /// <summary>
        /// Parent view model that is passed to Encs3mV2Features to decide subnet and gateway
        /// visibility.
        /// </summary>
        public Encs3mV2ViewModel _parentViewModel { get; set; }

        public EncsNetWorkLan(Encs3mV2ViewModel viewModel)
        {
            this._parentViewModel = viewModel;
        }

        public string Name { get; set; }

        #region ip

        private IP_adr _myIP;

        public string MyIpDescription => Localization.IpAddress;

        public string MyIpToolTip => this.MyIpDescription;

        public IP_adr MyIP
        {
            get => this._myIP;

            set
            {
                this._myIP = value;
                this.OnPropertyChanged("MyIP");
            }
        }
        #endregion ip

        #region subnet

        private IP_adr _subnet;

        public string SubnetDescription => Localization.SubnetMask;

        public string SubnetToolTip => this.SubnetDescription;

        /// <summary>
        /// Computed on each read; a new value reaches the view only when SubnetAvailability is
        /// raised, as UpdateVersion does.
        /// </summary>
        public Visibility SubnetAvailability => Encs3mV2Features.NetWorkLanSubnetVisibility(this._parentViewModel);

        public IP_adr Subnet
        {
            get => this._subnet;
            set
            {
                this._subnet = value;
                this.OnPropertyChanged("Subnet");
            }
        }

        #endregion subnet

        #region gateway

        private IP_adr _gateway;

        /// <summary>
        /// The label and tooltip are a fixed English string, not a Localization resource.
        /// </summary>
        public string GatewayDescription => "Gateway";

        public string GatewayToolTip => this.GatewayDescription;

        public Visibility GatewayAvailability => Encs3mV2Features.NetWorkLanGatewayVisibility(this._parentViewModel);

        public IP_adr Gateway
        {
            get => this._gateway;

            set
            {
                this._gateway = value;
                this.OnPropertyChanged("Gateway");
            }
        }
        #endregion gateway

        #region dhcp

        private bool _enableDHCP;

        public string EnableDhcpDescription => Localization.EnableDhcp;

        public string EnableDhcpToolTip => this.EnableDhcpDescription;

        public bool EnableDHCP
        {
            get => this._enableDHCP;

            set
            {
                this._enableDHCP = value;
                this.OnPropertyChanged("EnableDHCP");
            }
        }

        #endregion dhcp

        #region netbios

        private bool _enableNetBiosName;

        public string EnableNetBiosNameDescription => Localization.EnableNetBiosName;

        public string EnableNetBiosNameToolTip => this.EnableNetBiosNameDescription;

        /// <summary>
        /// Turning NetBIOS on or off also changes DefaultNetBiosNameEnable and NetBiosNameEnable,
        /// which read this flag, so their names are raised too.
        /// </summary>
        public bool EnableNetBiosName
        {
            get => this._enableNetBiosName;

            set
            {
                this._enableNetBiosName = value;
                this.OnPropertyChanged("EnableNetBiosName");
                this.OnPropertyChanged("DefaultNetBiosNameEnable");
                this.OnPropertyChanged("NetBiosNameEnable");
            }
        }
        #endregion netbios

        #region defaultnetbios

        private bool _defaultNetBiosName;

        public string DefaultNetBiosNameDescription => Localization.Default;

        public string DefaultNetBiosNameToolTip => Localization.DefaultNetBiosNamePropertyFullDescription;

        public bool DefaultNetBiosNameEnable => this.EnableNetBiosName;

        /// <summary>
        /// Setting this raises NetBiosNameEnable, whose value depends on it.
        /// </summary>
        public bool DefaultNetBiosName
        {
            get => this._defaultNetBiosName;

            set
            {
                this._defaultNetBiosName = value;
                this.OnPropertyChanged("EnableNetBiosName");
                this.OnPropertyChanged("NetBiosNameEnable");
            }
        }
        #endregion defaultnetbios

        #region nbname

        private string _netBiosName;

        public string NetBiosNameDescription => Localization.NetBiosName;

        public string NetBiosNameToolTip => this.NetBiosNameDescription;

        /// <summary>
        /// The name field can be edited only when NetBIOS is on and the default name is off; e.g.
        /// NetBIOS enabled with the default name on gives false.
        /// </summary>
        public bool NetBiosNameEnable => this.EnableNetBiosName && !this.DefaultNetBiosName;

        public string NetBiosName
        {
            get => this._netBiosName;

            set
            {
                this._netBiosName = value;
                this.OnPropertyChanged("NetBiosName");
            }
        }
        #endregion nbname

        /// <summary>
        /// Raises the visibility properties again after a version change, so the view reads the new
        /// values.
        /// </summary>
        public void UpdateVersion()
        {
            this.OnPropertyChanged("SubnetAvailability");
            this.OnPropertyChanged("GatewayAvailability");
        }
    }

    public class EncsNetWorkLans : NotifyPropertyChanged
    {
        /// <summary>
        /// Stored only for the two visibility checks below.
        /// </summary>
        private Encs3mV2ViewModel _viewModel { get; set; }

        public ObservableCollection<EncsNetWorkLan> ListNetWorkLans { get; set; }

        public Visibility SubnetAvailability => Encs3mV2Features.NetWorkLanSubnetVisibility(this._viewModel);

        public Visibility GatewayAvailability => Encs3mV2Features.NetWorkLanGatewayVisibility(this._viewModel);

        public EncsNetWorkLans(Encs3mV2ViewModel viewModel)
        {
            this._viewModel = viewModel;
            this.ListNetWorkLans = new ObservableCollection<EncsNetWorkLan>();
        }

        /// <summary>
        /// Raises the collection's own visibility first, then each interface's, so both levels read
        /// Encs3mV2Features again.
        /// </summary>
        public void UpdateVersion()
        {
            this.OnPropertyChanged("SubnetAvailability");
            this.OnPropertyChanged("GatewayAvailability");

            foreach(EncsNetWorkLan netLan in this.ListNetWorkLans)
            {
                netLan.UpdateVersion();
            }
        }
    }
}
