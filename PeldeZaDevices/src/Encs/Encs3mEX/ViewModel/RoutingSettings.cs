/*
 * Models the static routing table. Each RoutingItem is one route: a use flag, an outgoing
 * interface, a destination network, a mask and a gateway. A RoutingItem takes its captions from
 * the view model's RoutingSettings, so that object must be set before the captions are read.
 * RoutingSettings owns the item collection and the localized captions. NetWorkLans calls
 * UpdateInterface on every item after LAN names change.
 */
using System.Linq;
using PeldeZa.Encs.Common;
using EnsCommon;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel

{
    public class RoutingItem : NotifyPropertyChanged
    {
        private Encs3mEXViewModel _viewModel { get; set; }

        /// <summary>
        /// Read through _viewModel.RoutingSettings, so it needs that property to be set on the view
        /// model.
        /// </summary>
        public string UseDescription => _viewModel.RoutingSettings.UseDescription;
        public string UseToolTip => _viewModel.RoutingSettings.UseToolTip;
        private bool _use;

        public bool Use
        {
            get { return _use; }
            set
            {
                _use = value;
                OnPropertyChanged("Use");
            }
        }

        public string InterfaceDescription => _viewModel.RoutingSettings.InterfaceDescription;
        public string InterfaceToolTip => _viewModel.RoutingSettings.InterfaceToolTip;

        /// <summary>
        /// Rebuilt from the features on each read, so it lists the LANs as they are currently
        /// configured.
        /// </summary>
        public List<EnumDescriptor> InterfaceList => Encs3mEXFeatures.GetListEthernetPort(_viewModel);
        private EnumDescriptor _interface;

        public EnumDescriptor Interface
        {
            get { return _interface; }
            set
            {
                _interface = value;
                OnPropertyChanged("Interface");
            }
        }

        /// <summary>
        /// Keeps the selection valid after the LAN list changes. If the current interface is not
        /// found in the fresh list (IndexOf gives -1, for example when it is null), the first entry
        /// is chosen. First throws on an empty list. Both properties are raised at the end, so
        /// bindings read the new list.
        /// </summary>
        public void UpdateInterface()
        {
            if (InterfaceList.IndexOf(Interface) < 0)
            {
                Interface = InterfaceList.First();
            }

            OnPropertyChanged("Interface");
            OnPropertyChanged("InterfaceList");
        }

        public string DstNetDescription => _viewModel.RoutingSettings.DstNetDescription;
        public string DstNetToolTip => _viewModel.RoutingSettings.DstNetToolTip;
        private IpAddress2 _dstNet;

        public IpAddress2 DstNet
        {
            get { return _dstNet; }
            set
            {
                _dstNet = value;
                OnPropertyChanged("DstNet");
            }
        }

        public string NetMaskDescription => _viewModel.RoutingSettings.NetMaskDescription;
        public string NetMaskToolTip => _viewModel.RoutingSettings.NetMaskToolTip;
        private IpAddress2 _netMask;

        public IpAddress2 NetMask
        {
            get { return _netMask; }
            set
            {
                _netMask = value;
                OnPropertyChanged("NetMask");
            }
        }

        public string GatewayDescription => _viewModel.RoutingSettings.GatewayDescription;
        public string GatewayToolTip => _viewModel.RoutingSettings.GatewayToolTip;
        private IpAddress2 _gateway;

        public IpAddress2 Gateway
        {
            get { return _gateway; }
            set
            {
                _gateway = value;
                OnPropertyChanged("Gateway");
            }
        }

        public RoutingItem(Encs3mEXViewModel viewModel)
        {
            _viewModel = viewModel;
        }
    }

    /// <summary>
    /// Shared captions and the collection of routes; RoutingItem reads its captions from here.
    /// </summary>
    public class RoutingSettings : NotifyPropertyChanged
    {
        public ObservableCollection<RoutingItem> ListRoutingItems { get; set; }
        public string UseDescription => Properties.Localization.Use;
        public string UseToolTip => UseDescription;
        public string InterfaceDescription => Properties.Localization.Interface;
        public string InterfaceToolTip => InterfaceDescription;
        public string DstNetDescription => Properties.Localization.NetworkIpAddress;
        public string DstNetToolTip => DstNetDescription;
        public string NetMaskDescription => Properties.Localization.NetworkMask;
        public string NetMaskToolTip => NetMaskDescription;
        public string GatewayDescription => Properties.Localization.Gateway;
        public string GatewayToolTip => GatewayDescription;

        /// <summary>
        /// Starts with no routes; items are added to ListRoutingItems from outside this class.
        /// </summary>
        public RoutingSettings()
        {
            ListRoutingItems = new ObservableCollection<RoutingItem>();
        }

        public void UpdateVersion()
        {
        }
    }
}
