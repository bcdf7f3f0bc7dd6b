/*
 * Holds the editable settings of one virtual port bound to a UI. These are name, enable flag,
 * Ethernet interface, socket role, remote IP and port, keep-alive, fast-IP flag and inter-frame
 * time, and each setter raises change notifications. Numeric settings have string twins that parse
 * user text through Com.InputValueValidator, and the clamps on keep-alive interval and frame time
 * are applied in the numeric setters. The port's position in the owning view model's list serves
 * as its index. The interface choices are rebuilt from that view model on request.
 */
using System;
using System.Linq;
using Com=PeldeZa.Encs.Common;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    public class VirtualPort:NotifyPropertyChanged
    {
        private string _name;
        private bool _enable;
        private EnumDescriptor _ethPort;
        private SocketStateEnum _socketState;
        private IpAddress2 _ip;
        private UInt16 _port;
        private bool _keepAlive;
        private byte _keepAliveInterval;
        private bool _disableFastIP;
        private UInt16 _timeBetweenFrame;
        private Encs3mEXViewModel _viewModel { get; set; }
        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                OnPropertyChanged(nameof(Name));
            }
        }
        /// <summary>
        /// Position in the view model's port list, cast to byte; a port not in the list yields -1,
        /// which the unchecked cast turns into 255.
        /// </summary>
        public byte Index
        {
            get => (byte)_viewModel.VirtualPorts.ListVirtualPorts.ToList().IndexOf(this);
        }
        public AsyncPort asyncPort { get; set; }

        public bool Enable
        {
            get =>_enable;
            set
            {
                _enable=value;
                OnPropertyChanged(nameof(Enable));
            }
        }
        public string EthPortDescription => PeldeZa.Properties.Localization.Interface;
        public string EthPortToolTip => EthPortDescription;
        public System.Collections.ObjectModel.ObservableCollection<EnumDescriptor> EthPortList { get; set; }
        public EnumDescriptor EthPort
        {
            get => _ethPort;
            set
            {
                _ethPort = value;
                OnPropertyChanged(nameof(EthPort));
            }
        }
        /// <summary>
        /// Reloads the interface choices from the view model and keeps the previous selection if an
        /// entry with the same Index still exists. Otherwise it falls back to the first entry, or
        /// to null when the list is empty.
        /// </summary>
        public void UpdateEthPortList()
        {
            var enumList = Encs3mEXFeatures.GetListTcpEthernetPort(_viewModel);
            EthPortList.Clear();
            foreach (var item in enumList)
            {
                EthPortList.Add(item);
            }
            EthPort = EthPortList.Where(x => x.Index == EthPort?.Index).FirstOrDefault();
            if(EthPort == null)
            {
                EthPort = EthPortList.FirstOrDefault();
            }
        }
        public string SocketStateDescription => PeldeZa.Properties.Localization.Role;
        public string SocketStateToolTip => PeldeZa.Properties.Localization.RoleSocket;

        public SocketStateEnum SocketState
        {
            get => _socketState;
            set
            {
                _socketState = value;
                OnPropertyChanged(nameof(SocketState));
            }
        }
        public string IpDescription => PeldeZa.Properties.Localization.IpAddress;
        public string IpToolTip => PeldeZa.Properties.Localization.RemoteIpAddress;

        public IpAddress2 IP
        {
            get => _ip;
            set
            {
                _ip = value;
                OnPropertyChanged(nameof(IP));
            }
        }
        public string PortDescription => PeldeZa.Properties.Localization.Port;
        public string PortToolTip=> PeldeZa.Properties.Localization.TcpIpPort;
        /// <summary>
        /// Raises PortString too, so a text box bound to the string form stays in step with the
        /// number.
        /// </summary>
        public UInt16 Port
        {
            get => _port;
            set
            {
                _port = value;
                OnPropertyChanged(nameof(Port));
                OnPropertyChanged(nameof(PortString));
            }
        }
        public string PortString
        {
            get => Port.ToString();
            // The text is parsed through the validator together with the current Port. PortString
            // is raised again even if Port did not change, so a binding re-reads the formatted
            // number.
            set
            {
                Port = Com.InputValueValidator.ConvertToUint16Valid(value, Port);
                OnPropertyChanged(nameof(PortString));
            }
        }
        public string KeepAliveDescription => PeldeZa.Properties.Localization.KeepAlive;
        public string KeepAliveToolTip => PeldeZa.Properties.Localization.KeepAliveToolTip;
        public bool KeepAlive
        {
            get => _keepAlive;
            set
            {
                _keepAlive = value;
                OnPropertyChanged(nameof(KeepAlive));
            }
        }
        public string KeepAliveIntervalDescription => PeldeZa.Properties.Localization.KeepAliveInterval + ", " + PeldeZa.Properties.Localization.UnitSec;
        public string KeepAliveIntervalToolTip => PeldeZa.Properties.Localization.KeepAliveIntervalToolTip;
        public byte KeepAliveInterval
        {
            get => _keepAliveInterval;
            set
            {
                // Values above 63 are clamped to 63; for example, 200 is stored as 63.
                _keepAliveInterval = value > 63 ? (byte)63 : value;
                OnPropertyChanged(nameof(KeepAliveInterval));
                OnPropertyChanged(nameof(KeepAliveIntervalString));
            }
        }
        public string KeepAliveIntervalString
        {
            get => KeepAliveInterval.ToString();
            set
            {
                KeepAliveInterval = Com.InputValueValidator.ConvertToByteValid(value, KeepAliveInterval);
                OnPropertyChanged(nameof(KeepAliveIntervalString));
            }
        }
        public string DisableFastIPDescription => PeldeZa.Properties.Localization.DisableFastIpPropertyDescription;
        public string DisableFastIPToolTip => PeldeZa.Properties.Localization.DisableFastIpPropertyFullDescription;
        public bool DisableFastIP
        {
            get => _disableFastIP;
            set
            {
                _disableFastIP = value;
                OnPropertyChanged(nameof(DisableFastIP));
            }
        }
        public string TimeBetweenFrameDescription => "Время между TCP-пакетами, мс";
        public string TimeBetweenFrameToolTip => "Минимальное время ожидания входящего TCP-пакета после получения предыдущего";
        /// <summary>
        /// Stored in 50 ms units and clamped to 15, so the largest delay the string form shows is
        /// 750 ms.
        /// </summary>
        public UInt16 TimeBetweenFrame
        {
            get => _timeBetweenFrame;
            set
            {
                _timeBetweenFrame = value > 15 ? (UInt16)15 : value;
                OnPropertyChanged(nameof(TimeBetweenFrame));
            }
        }
        public string TimeBetweenFrameString
        {
            // Converts units to milliseconds; a stored 3 is shown as "150".
            get => (TimeBetweenFrame * 50).ToString();
            set
            {
                // The input is in milliseconds and is integer-divided by 50, so "120" becomes 2
                // and then displays as "100". "1000" becomes 20, which the setter clamps to 15,
                // shown as "750".
                TimeBetweenFrame = (UInt16)(Com.InputValueValidator.ConvertToUint16Valid(value, (UInt16)(TimeBetweenFrame * 50))/50);
                OnPropertyChanged(nameof(TimeBetweenFrameString));
            }
        }
        /// <summary>
        /// The view model must be assigned and EthPortList created before UpdateEthPortList, which
        /// reads the former and clears the latter.
        /// </summary>
        public VirtualPort(Encs3mEXViewModel viewModel,AsyncPort port)
        {
            this._viewModel = viewModel;
            asyncPort = port;
            EthPortList=new System.Collections.ObjectModel.ObservableCollection<EnumDescriptor>();
            UpdateEthPortList();
        }
        /// <summary>
        /// Re-raises notifications for the connection settings only; Name, Enable and EthPort are
        /// not refreshed here.
        /// </summary>
        public void UpdateVersion()
        {
            OnPropertyChanged(nameof(SocketState));
            OnPropertyChanged(nameof(IP));
            OnPropertyChanged(nameof(Port));
            OnPropertyChanged(nameof(PortString));
            OnPropertyChanged(nameof(KeepAlive));
            OnPropertyChanged(nameof(KeepAliveInterval));
            OnPropertyChanged(nameof(KeepAliveIntervalString));
            OnPropertyChanged(nameof(DisableFastIP));
            OnPropertyChanged(nameof(TimeBetweenFrame));
            OnPropertyChanged(nameof(TimeBetweenFrameString));
        }
    }
}
