/*
 * Represents one entry of a routing table, with an on/off flag, an Ethernet interface, a
 * destination network, a mask and a gateway. Every label and tooltip is read through the owning
 * view model's RoutingSettings, so all rows share one set of captions. The interface choices come
 * from the same EnmuFeatures port list used elsewhere, and UpdateInterface picks the first port
 * again when the current one is no longer offered. Each setter stores its value and notifies bound
 * views.
 */
using PeldeZa.Encs.Common;
using EnsCommon;
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class RoutingItem : NotifyPropertyChanged
    {
        EnmuViewModel _viewModel { get; set; }

        bool _use;

        EnumDescriptor _interface;

        IpAddress2 _dstNet;
        IpAddress2 _netMask;
        IpAddress2 _gateway;

        /// <summary>
        /// Every caption getter dereferences _viewModel.RoutingSettings on each read, so that
        /// object has to exist before a view binds to the row.
        /// </summary>
        public string UseDescription { get { return _viewModel.RoutingSettings.UseDescription; } }
        public string UseToolTip { get { return _viewModel.RoutingSettings.UseToolTip; } }
        public bool Use
        {
            get { return _use; }
            set
            {
                _use = value;
                OnPropertyChanged("Use");
            }
        }

        public string InterfaceDescription { get { return _viewModel.RoutingSettings.InterfaceDescription; } }
        public string InterfaceToolTip { get { return _viewModel.RoutingSettings.InterfaceToolTip; } }
        /// <summary>
        /// Rebuilt from the view model on every read, so it always reflects the current set of
        /// ports.
        /// </summary>
        public List<EnumDescriptor> InterfaceList { get { return EnmuFeatures.GetListEthernetPort(_viewModel); } }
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
        /// Keeps Interface valid against the current list: a missing or null selection is replaced
        /// by the first port, and an empty list makes First throw. Both names are raised so the
        /// view refreshes its choices and its selection.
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

        public string DstNetDescription { get { return _viewModel.RoutingSettings.DstNetDescription; } }
        public string DstNetToolTip { get { return _viewModel.RoutingSettings.DstNetToolTip; } }
        public IpAddress2 DstNet
        {
            get { return _dstNet; }
            set
            {
                _dstNet = value;
                OnPropertyChanged("DstNet");
            }
        }

        public string NetMaskDescription { get { return _viewModel.RoutingSettings.NetMaskDescription; } }
        public string NetMaskToolTip { get { return _viewModel.RoutingSettings.NetMaskToolTip; } }
        public IpAddress2 NetMask
        {
            get { return _netMask; }
            set
            {
                _netMask = value;
                OnPropertyChanged("NetMask");
            }
        }

        public string GatewayDescription { get { return _viewModel.RoutingSettings.GatewayDescription; } }
        public string GatewayToolTip { get { return _viewModel.RoutingSettings.GatewayToolTip; } }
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
        /// A new row starts with Use false and with a null interface and null addresses until they
        /// are assigned.
        /// </summary>
        public RoutingItem(EnmuViewModel viewModel)
        {
            _viewModel = viewModel;
        }
    }

}
