/*
 * Holds the device's LAN configuration: the LAN mode, the main LAN, and the option lists for
 * Ethernet, GOOSE, TCP and UDP ports. Setting LanMode or MainLan runs UpdateLanInterfaces. That
 * method renames the port options through Encs3mEXFeatures.NetWork_Lan_Name, then asks each part
 * of the shared Encs3mEXViewModel that shows a LAN choice to refresh. Those parts are the
 * reserving LAN list, UDP, async and virtual ports, channel addressing, routing, NTP, RSTP,
 * devices and GOOSE publishers. Each part is skipped while it is still null, so a partly built
 * view model can already take a LAN change.
 */
using PeldeZa.Encs.Common;
using EnsCommon;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850;
using PeldeZa.Properties;
using System.Windows;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    public class NetWorkLans : NotifyPropertyChanged
    {
        /// <summary>
        /// Shared device view model, set once in the constructor; every feature query and every
        /// refresh in this class reads it.
        /// </summary>
        private Encs3mEXViewModel _viewModel { get; set; }
        /// <summary>
        /// Renames each Ethernet option after the LAN at the same index, so option i reads the
        /// feature name for LAN i. Both texts get the same value before UpdateDescription is called
        /// on the descriptor.
        /// </summary>
        public void UpdateListEthernetPortNames(Encs3mEXViewModel viewModel)
        {
            for (var i = 0; i < ListEthernetPort.Count; i++)
            {
                ListEthernetPort[i].ShortDescription = Encs3mEXFeatures.NetWork_Lan_Name(viewModel, i);
                ListEthernetPort[i].Description = Encs3mEXFeatures.NetWork_Lan_Name(viewModel, i);
                ListEthernetPort[i].UpdateDescription();
            }
        }

        /// <summary>
        /// Same renaming as the Ethernet list, applied to the GOOSE options; option 0 takes the
        /// name of LAN index 0.
        /// </summary>
        public void UpdateListGoosePortNames(Encs3mEXViewModel viewModel)
        {
            for (var i = 0; i < ListGoosePort.Count; i++)
            {
                ListGoosePort[i].ShortDescription = Encs3mEXFeatures.NetWork_Lan_Name(viewModel, i);
                ListGoosePort[i].Description = Encs3mEXFeatures.NetWork_Lan_Name(viewModel, i);
                ListGoosePort[i].UpdateDescription();
            }
        }

        /// <summary>
        /// Renames the TCP options with a " (TCP)" suffix, so a LAN named by the features for index
        /// 1 becomes that name followed by " (TCP)".
        /// </summary>
        public void UpdateListTcpPortNames(Encs3mEXViewModel viewModel)
        {
            for (var i = 0; i < ListTcpPort.Count; i++)
            {
                ListTcpPort[i].ShortDescription = Encs3mEXFeatures.NetWork_Lan_Name(viewModel, i) + " (TCP)";
                ListTcpPort[i].Description = Encs3mEXFeatures.NetWork_Lan_Name(viewModel, i) + " (TCP)";
                ListTcpPort[i].UpdateDescription();
            }
        }

        /// <summary>
        /// Renames the UDP options with a " (UDP)" suffix, in the same way as the TCP list.
        /// </summary>
        public void UpdateListUdpPortNames(Encs3mEXViewModel viewModel)
        {
            for (var i = 0; i < ListUdpPort.Count; i++)
            {
                ListUdpPort[i].ShortDescription = Encs3mEXFeatures.NetWork_Lan_Name(viewModel, i) + " (UDP)";
                ListUdpPort[i].Description = Encs3mEXFeatures.NetWork_Lan_Name(viewModel, i) + " (UDP)";
                ListUdpPort[i].UpdateDescription();
            }
        }


        #region LanMode

        public string LanModeDescription => Localization.Mode;
        public string LanModeToolTip => LanModeDescription;
        /// <summary>
        /// Worked out from the device features on each read, so it follows the view model's current
        /// state.
        /// </summary>
        public Visibility LanModeVisibility => Encs3mEXFeatures.NetWork_LanModeVisibility(_viewModel);

        /// <summary>
        /// Filled in the constructor with one entry per possible LAN count.
        /// </summary>
        public List<string> ListLanModes { get; set; }
        private int _lanMode;

        /// <summary>
        /// The setter stores the value without range checks and then spreads the change to every
        /// dependent list and setting.
        /// </summary>
        public int LanMode
        {
            get { return _lanMode; }
            set
            {
                _lanMode = value;
                UpdateLanMode();
            }
        }

        /// <summary>
        /// Also raises ListMainLans and IsRstpAvailable, because both are computed from the
        /// features on each read and can change with the mode. Each LAN updates its reserving state
        /// before the full interface refresh.
        /// </summary>
        private void UpdateLanMode()
        {
            OnPropertyChanged("LanMode");
            OnPropertyChanged("ListMainLans");
            OnPropertyChanged("IsRstpAvailable");
            foreach (var netWorkLan in ListNetWorkLans)
            {
                netWorkLan.UpdateReserving();
            }

            UpdateLanInterfaces();
        }

        /// <summary>
        /// Refreshes the port lists first, so every later step that reads LAN names or Ethernet
        /// port lists sees the new names.
        /// </summary>
        private void UpdateLanInterfaces()
        {
            UpdateListEthernetPortNames(_viewModel);
            UpdateListGoosePortNames(_viewModel);
            UpdateListUdpPortNames(_viewModel);
            UpdateListTcpPortNames(_viewModel);

            foreach (var netWorkLan in ListNetWorkLans)
            {
                netWorkLan.UpdateName();
                netWorkLan.UpdateVisibility();
                netWorkLan.UpdateReserving();
            }

            // The current reserving LAN is saved before its list is cleared and is put back after
            // the list is rebuilt, so the earlier choice survives the rebuild.
            if (_viewModel.Common != null)
            {
                var reservingLan = _viewModel.Common.ReservingLan;
                _viewModel.Common.ListReservingLan.Clear();
                // One entry per LAN the features currently report; with two LANs, the list holds
                // the names for indexes 0 and 1.
                for (int i = 0; i < Encs3mEXFeatures.NetWork_Lan_Count(_viewModel); i++)
                {
                    _viewModel.Common.ListReservingLan.Add(Encs3mEXFeatures.NetWork_Lan_Name(_viewModel, i));
                }

                _viewModel.Common.ReservingLan = reservingLan;
            }

            if (_viewModel.UdpPorts != null)
            {
                foreach (var port in _viewModel.UdpPorts?.ListUdpPorts)
                {
                    port.UpdateName();
                    port.UpdateVisibility();
                }
            }

            if (_viewModel.AsyncPorts != null)
            {
                foreach (var port in _viewModel.AsyncPorts?.ListAsyncPorts)
                {
                    port.UpdatePortThroughMode();
                }
            }

            if (_viewModel.VirtualPorts != null)
            {
                foreach (var port in _viewModel.VirtualPorts?.ListVirtualPorts)
                {
                    port.UpdateEthPortList();
                }
            }

            if (_viewModel.ChannelsAdressing != null)
            {
                foreach (var channel in _viewModel.ChannelsAdressing?.Channels)
                {
                    // Assigning the value to itself runs the Interface setter again, so whatever
                    // that setter does happens against the renamed lists before
                    // UpdateInterfacePort.
                    channel.Interface = channel.Interface;
                    channel.UpdateInterfacePort();
                }
            }

            if (_viewModel.RoutingSettings != null)
            {
                foreach (var routingItem in _viewModel.RoutingSettings.ListRoutingItems)
                {
                    routingItem.UpdateInterface();
                }
            }

            if (_viewModel.NtpSettings != null)
            {
                foreach (var ntp in _viewModel.NtpSettings)
                {
                    ntp.UpdateEthPort();
                }
            }

            if (_viewModel.RstpSettings != null)
            {
                foreach (var rstpPort in _viewModel.RstpSettings.RstpPorts)
                {
                    rstpPort.UpdateName();
                }
            }

            if (_viewModel.Devices != null)
            {
                foreach (var device in _viewModel.Devices.ListDevices)
                {
                    device.UpdatePort();
                }

                foreach (var device in _viewModel.Devices.ListReserveDevices)
                {
                    device.UpdatePort();
                }
            }

            // The null-conditional covers both a missing IEC 61850 model and a model without GOOSE
            // publishers.
            if (_viewModel.Iec61850Model?.GoosePublishers != null)
            {
                foreach (var goosePublisher in _viewModel.Iec61850Model.GoosePublishers.ListGoosePublishers)
                {
                    goosePublisher.UpdateEthernetPorts();
                }
            }
        }

        #endregion

        #region MainLans

        public string MainLanDescription => Localization.MainNetwork;
        public string MainLanToolTip => MainLanDescription;
        public Visibility MainLanVisibility => Encs3mEXFeatures.NetWork_MainLanVisibility(_viewModel);
        /// <summary>
        /// A new list is built from the features on each read; UpdateLanMode raises a change for it
        /// when the mode changes.
        /// </summary>
        public List<string> ListMainLans => Encs3mEXFeatures.NetWork_Lan_MainLans(_viewModel);

        private int _mainLan;

        /// <summary>
        /// Negative values are stored as 0 (for example -1 becomes 0) before the LAN refresh runs.
        /// </summary>
        public int MainLan
        {
            get { return _mainLan; }
            set
            {
                _mainLan = value < 0 ? 0 : value;
                OnPropertyChanged("MainLan");
                UpdateLanInterfaces();
            }
        }

        #endregion

        #region ListEthernetPort

        /// <summary>
        /// Default captions LAN-1 to LAN-3; the Update...PortNames methods overwrite them with
        /// feature names.
        /// </summary>
        public List<EnumDescriptor> ListEthernetPort = new List<EnumDescriptor>()
        {
            new EnumDescriptor(0, 0, 0, "LAN-1", "LAN-1"),
            new EnumDescriptor(0, 1, 0, "LAN-2", "LAN-2"),
            new EnumDescriptor(0, 2, 0, "LAN-3", "LAN-3"),
        };

        #endregion

        public int LanCount => Encs3mEXFeatures.NetWork_Lan_Count(_viewModel);
        public bool IsRstpAvailable => Encs3mEXFeatures.NetWork_IsRstpAvailable(_viewModel);

        /// <summary>
        /// Lets other view models ask the bindings to read IsRstpAvailable again after a change
        /// that affects it.
        /// </summary>
        public void UpdateIsRstpAvailable()
        {
            OnPropertyChanged("IsRstpAvailable");
        }

        /// <summary>
        /// Created empty by the constructor; the refresh methods walk it, so it must not be
        /// reassigned to null.
        /// </summary>
        public ObservableCollection<NetWorkLan> ListNetWorkLans { get; set; }

        /// <summary>
        /// GOOSE options, renamed by UpdateListGoosePortNames.
        /// </summary>
        public List<EnumDescriptor> ListGoosePort = new List<EnumDescriptor>()
        {
            new EnumDescriptor(0, 11, 0, "LAN-1", "LAN-1"),
            new EnumDescriptor(0, 12, 0, "LAN-2", "LAN-2"),
            new EnumDescriptor(0, 13, 0, "LAN-3", "LAN-3"),
        };

        /// <summary>
        /// TCP options; UpdateListTcpPortNames keeps the " (TCP)" suffix when renaming.
        /// </summary>
        public List<EnumDescriptor> ListTcpPort = new List<EnumDescriptor>()
        {
            new EnumDescriptor(0, 13, 0, "LAN-1 (TCP)", "LAN-1 (TCP)"),
            new EnumDescriptor(0, 14, 0, "LAN-2 (TCP)", "LAN-2 (TCP)"),
            new EnumDescriptor(0, 16, 0, "LAN-3 (TCP)", "LAN-3 (TCP)"),
        };

        /// <summary>
        /// UDP options; UpdateListUdpPortNames keeps the " (UDP)" suffix when renaming.
        /// </summary>
        public List<EnumDescriptor> ListUdpPort = new List<EnumDescriptor>()
        {
            new EnumDescriptor(1, 11, 0, "LAN-1 (UDP)", "LAN-1 (UDP)"),
            new EnumDescriptor(1, 12, 0, "LAN-2 (UDP)", "LAN-2 (UDP)"),
            new EnumDescriptor(1, 13, 0, "LAN-3 (UDP)", "LAN-3 (UDP)"),
        };

        /// <summary>
        /// The view model must be usable here, because the feature query for the maximum LAN count
        /// runs at once. With a maximum of 3, the modes are "1 LAN", "2 LAN" and "3 LAN".
        /// </summary>
        public NetWorkLans(Encs3mEXViewModel viewModel)
        {
            _viewModel = viewModel;
            ListNetWorkLans = new ObservableCollection<NetWorkLan>();
            ListLanModes = new List<string>();
            for (int i = 0; i < Encs3mEXFeatures.NetWork_Lan_MaxCount(_viewModel); i++)
            {
                ListLanModes.Add($"{i + 1} LAN");
            }
        }

        /// <summary>
        /// Passes the version update on to each LAN.
        /// </summary>
        public void UpdateVersion()
        {
            foreach (var netWorkLan in ListNetWorkLans)
            {
                netWorkLan.UpdateVersion();
            }
        }
    }
}
