/*
 * Holds the settings of virtual TCP ports. Each VirtualPort is tied to an AsyncPort and keeps an
 * Ethernet interface choice, socket role, remote IP and port, keep-alive, FastIP and inter-frame
 * timing, raising change notification on edits. Numeric settings have String twins that convert
 * typed text and then go through the numeric setters, so the same limits apply. VirtualPorts owns
 * the observable list of ports, and a port's Index is its position in the list held by the view
 * model. UpdateVersion on VirtualPorts re-notifies every port so that bound views read their
 * values again.
 */
using PeldeZa.Encs.Common;
using EnsCommon;
using System.Linq;
using System.Windows;
using System.Collections.ObjectModel;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class VirtualPort : NotifyPropertyChanged
    {
        private string _name;
        private bool _enable;
        private EnumDescriptor _ethPort;

        private SocketStateEnum _socketState;
        private IpAddress2 _ip;
        private ushort _port;

        private bool _keepAlive;
        /// <summary>
        /// Capped at 63 by its setter.
        /// </summary>
        private byte _keepAliveInterval;

        private bool _disableFastIP;

        /// <summary>
        /// Stored in 50 ms steps and capped at 15, so it represents at most 750 ms.
        /// </summary>
        private ushort _timeBetweenFrame;

        private Encs3mV2ViewModel _viewModel { get; set; }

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
        /// Recomputed on every read by copying the view model's list and searching it. A port
        /// missing from that list yields 255, since -1 cast to byte gives 255 in the default
        /// unchecked context.
        /// </summary>
        public byte Index => (byte)_viewModel.VirtualPorts.ListVirtualPorts.ToList().IndexOf(this);

        public AsyncPort asyncPort { get; set; }

        public bool Enable
        {
            get => _enable;
            set
            {
                _enable = value;
                OnPropertyChanged(nameof(Enable));
            }
        }

/// <summary>
/// ======================================================== Интерфейс
/// </summary>
        public string EthPortDescription => Localization.Interface;
        public string EthPortToolTip => EthPortDescription;
        public ObservableCollection<EnumDescriptor> EthPortList { get; set; }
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
        /// Refills the same collection instance, so bindings keep their reference, then reselects
        /// the interface with the previous Index. If that interface is gone, the first entry is
        /// chosen; an empty list leaves EthPort null.
        /// </summary>
        public void UpdateEthPortList()
        {
            var portList = Encs3mV2Features.GetListTcpEthernetPort(_viewModel);

            EthPortList.Clear();
            foreach (var item in portList)
            {
                EthPortList.Add(item);
            }

            // EthPort still holds the old selection here, because Clear does not touch it, so its
            // Index can be matched against the new items.
            EthPort = EthPortList.Where(x => x.Index == EthPort?.Index).FirstOrDefault();
            if (EthPort == null)
            {
                EthPort = EthPortList.FirstOrDefault();
            }
        }

/// <summary>
/// ======================================================== Роль сокета
/// </summary>
        public string SocketStateDescription => Localization.Role;
        public string SocketStateToolTip => Localization.RoleSocket;
        public SocketStateEnum SocketState
        {
            get => _socketState;
            set
            {
                _socketState = value;
                OnPropertyChanged(nameof(SocketState));
            }
        }

/// <summary>
/// ======================================================== IP адрес
/// </summary>
        public string IpDescription => Localization.IpAddress;
        public string IpToolTip => Localization.RemoteIpAddress;

        public IpAddress2 IP
        {
            get => _ip;
            set
            {
                _ip = value;
                OnPropertyChanged(nameof(IP));
            }
        }

/// <summary>
/// ======================================================== Порт
/// </summary>
        public string PortDescription => Localization.Port;
        public string PortToolTip => Localization.TcpIpPort;
        public ushort Port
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
            set
            {
                Port = InputValueValidator.ConvertToUint16Valid(value, Port);

                OnPropertyChanged(nameof(PortString));
            }
        }

/// <summary>
/// ======================================================== KeepAlive
/// </summary>
        public string KeepAliveDescription => Localization.KeepAlive;
        public string KeepAliveToolTip => Localization.KeepAliveToolTip;
        public bool KeepAlive
        {
            get => _keepAlive;
            set
            {
                _keepAlive = value;
                OnPropertyChanged(nameof(KeepAlive));
            }
        }

        public string KeepAliveIntervalDescription => Localization.KeepAliveInterval + ", " + Localization.UnitSec;
        public string KeepAliveIntervalToolTip => Localization.KeepAliveIntervalToolTip;
        /// <summary>
        /// Values above 63 are cut to 63, so typing 100 stores 63.
        /// </summary>
        public byte KeepAliveInterval
        {
            get => _keepAliveInterval;
            set
            {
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
                // The text is converted to a byte first, and the setter's 63 cap then applies.
                KeepAliveInterval = InputValueValidator.ConvertToByteValid(value, KeepAliveInterval);

                OnPropertyChanged(nameof(KeepAliveIntervalString));
            }
        }

/// <summary>
/// ======================================================== Отключить FastIP
/// </summary>
        public string DisableFastIPDescription => Localization.DisableFastIpPropertyDescription;
        public string DisableFastIPToolTip => Localization.DisableFastIpPropertyFullDescription;
        public bool DisableFastIP
        {
            get => _disableFastIP;
            set
            {
                _disableFastIP = value;
                OnPropertyChanged(nameof(DisableFastIP));
            }
        }

/// <summary>
/// ======================================================== Временной интервал между TCP-пакетами при передаче
/// </summary>
        public string TimeBetweenFrameDescription => "Время между TCP-пакетами, мс";
        public string TimeBetweenFrameToolTip => "Минимальное время ожидания входящего TCP-пакета после получения предыдущего";
        /// <summary>
        /// Raw units are 50 ms, and values above 15 become 15. This setter notifies only
        /// TimeBetweenFrame; the string setter adds the string notification.
        /// </summary>
        public ushort TimeBetweenFrame
        {
            get => _timeBetweenFrame;
            set
            {
                _timeBetweenFrame = value > 15 ? (ushort)15 : value;
                OnPropertyChanged(nameof(TimeBetweenFrame));
            }
        }

        public string TimeBetweenFrameString
        {
            // Shows milliseconds, so a stored 3 reads as 150.
            get => (TimeBetweenFrame * 50).ToString();
            set
            {
                // Typed milliseconds are divided by 50 with integer division and then capped. 120
                // becomes 2 and reads back as 100; 1000 becomes 20, is capped to 15 and reads back
                // as 750.
                TimeBetweenFrame = (ushort)(InputValueValidator.ConvertToUint16Valid(value, (ushort)(TimeBetweenFrame * 50)) / 50);

                OnPropertyChanged(nameof(TimeBetweenFrameString));
            }
        }

        /// <summary>
        /// The view model must be set before UpdateEthPortList, which reads the interface choices
        /// from it. With no earlier selection, the first interface is chosen.
        /// </summary>
        public VirtualPort(Encs3mV2ViewModel viewModel, AsyncPort port)
        {
            _viewModel = viewModel;
            asyncPort = port;

            EthPortList = new ObservableCollection<EnumDescriptor>();
            UpdateEthPortList();
        }

        /// <summary>
        /// Raises notifications again for the socket settings without changing any values, so bound
        /// controls read them again. Name, Enable and EthPort are not included.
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

    /// <summary>
    /// Owns the list of ports that VirtualPort.Index searches through the view model.
    /// </summary>
    public class VirtualPorts : NotifyPropertyChanged
    {
        private Encs3mV2ViewModel _viewModel { get; set; }

        public ObservableCollection<VirtualPort> ListVirtualPorts { get; set; }

        public VirtualPorts(Encs3mV2ViewModel viewModel)
        {
            _viewModel = viewModel;

            ListVirtualPorts = new ObservableCollection<VirtualPort>();
        }

        /// <summary>
        /// Calls each port's UpdateVersion in list order.
        /// </summary>
        public void UpdateVersion()
        {
            foreach (var item in ListVirtualPorts)
            {
                item.UpdateVersion();
            }
        }
    }
}
