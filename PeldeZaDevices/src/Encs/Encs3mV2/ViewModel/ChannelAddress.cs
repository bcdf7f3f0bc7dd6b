/*
 * Presents one parameter's address on one communication channel for binding, by combining the
 * parent ParameterAddress, which holds the RTU addresses per table, with the Channel, which holds
 * the start addresses per type. Start-address edits are written into the Channel object, which
 * every parameter on that channel shares, and then the parent is asked to recheck addressing.
 * Address is computed on each read rather than stored, so after its inputs change, callers raise
 * notifications through UpdateAddressString or UpdateAddressing. Select, Enable and
 * UncorrectingAddress store their flag and then call back into the parent parameter so it can
 * aggregate them.
 */
using EnsCommon;
using PeldeZa.Extensions;
using PeldeZa.Properties;
using System.Collections.ObjectModel;
using System.Windows.Media;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class ChannelAddress : NotifyPropertyChanged
    {
        protected ParameterAddress _parentParameter;
        protected Channel _channel;
        protected bool _select;
        protected bool _enable;
        protected bool _uncorrectingAddress;

        public ParameterAddress ParentParameter
        {
            get => _parentParameter;
            set
            {
                _parentParameter = value;
                OnPropertyChanged();
            }
        }

        public Channel ParentChannel
        {
            get => _channel;
            set
            {
                _channel = value;
                OnPropertyChanged();
            }
        }

        public Brush Color => Brushes.Green;

        public virtual ParameterTypeEnum ParameterType { get; set; }

        public bool IedEven => _parentParameter.IedEven;
        public string ChannelName => _channel.Name;
        public string ChannelInterfaceName => _channel.InterfaceName;

        /// <summary>
        /// Each start-address setter changes the shared Channel, so one edit moves the address of
        /// every parameter on that channel. The base Address computation reads only the Ts,
        /// TsOprosa and Ti start addresses.
        /// </summary>
        public string ChannelStartAddressTsString
        {
            get => _channel.StartAdressTsString;
            set
            {
                _channel.StartAdressTsString = value;
                _parentParameter.CheckAllAddressing();
            }
        }

        public string ChannelStartAddressTiString
        {
            get => _channel.StartAdressTiString;
            set
            {
                _channel.StartAdressTiString = value;
                _parentParameter.CheckAllAddressing();
            }
        }

        public string ChannelStartAddressTsOprosaString
        {
            get => _channel.StartAdressTsOprosaString;
            set
            {
                _channel.StartAdressTsOprosaString = value;
                _parentParameter.CheckAllAddressing();
            }
        }

        public string ChannelStartAddressTuString
        {
            get => _channel.StartAdressTuString;
            set
            {
                _channel.StartAdressTuString = value;
                _parentParameter.CheckAllAddressing();
            }
        }

        public string ChannelStartAddressSpString
        {
            get => _channel.StartAdressSpString;
            set
            {
                _channel.StartAdressSpString = value;
                _parentParameter.CheckAllAddressing();
            }
        }

        public ObservableCollection<ContextMenuItem> ChannelContextMenuItems => _channel.ChannelContextMenuItems;

        #region Address
        /// <summary>
        /// True only for Ti parameters whose channel selects output table 0 and has SelectAdrType
        /// set; in that case Address uses the doubled form below.
        /// </summary>
        private bool IsModbusAddressType => (ParameterType == ParameterTypeEnum.Ti && _channel.SelectAdrOutTable == 0 && _channel.SelectAdrType);

        /// <summary>
        /// The channel's selected output table is the index into the parent's AddressesRtu, so it
        /// must lie within that array.
        /// </summary>
        public uint CurrentAddress => _parentParameter.AddressesRtu[_channel.SelectAdrOutTable];
        /// <summary>
        /// Doubles the RTU address and adds 0x2000, keeping the low 24 bits because '+' binds
        /// tighter than '&amp;'; an RTU address of 5 gives 10 + 8192 = 8202.
        /// </summary>
        public uint CurrentModbusAddress => (uint)(2 * _parentParameter.AddressesRtu[_channel.SelectAdrOutTable] + 0x2000 & 0xffffff);

        /// <summary>
        /// Reads table 0 whatever table the channel selects; entries equal to 0xffff show "-" and
        /// are left out of the duplicate check.
        /// </summary>
        public virtual bool IsAddressDisable => _parentParameter.AddressesRtu[0] == 0xffff;

        public virtual uint BaseAddress
        {
            get
            {
                // Adds the channel's start address for this type to the current RTU address and
                // keeps the low 24 bits; a Ts start of 100 with RTU address 20 gives 120. Any
                // other type yields 0 here.
                if (ParameterType == ParameterTypeEnum.Ts)
                    return _channel.StartAdressTs + CurrentAddress & 0xffffff;
                else if (ParameterType == ParameterTypeEnum.TsOprosa)
                    return _channel.StartAdressTsOprosa + CurrentAddress & 0xffffff;
                else if (ParameterType == ParameterTypeEnum.Ti)
                    return _channel.StartAdressTi + CurrentAddress & 0xffffff;
                else
                    return 0;
            }
        }

        public virtual uint Address
        {
            get
            {
                // In the Modbus case the sum is masked to 16 bits instead of 24: a Ti start of 10
                // plus 8202 gives 8212.
                if (ParameterType == ParameterTypeEnum.Ti && IsModbusAddressType)
                    return _channel.StartAdressTi + CurrentModbusAddress & 0xffff;
                else
                    return BaseAddress;
            }
        }

        public string AddressToolTip
        {
            get
            {
                return string.Format(Localization.IedParameterAddressPropertyFullDescription, OEM.Encs3m);
            }
        }

        public string AddressString => (IsAddressDisable) ? "-" : Address.ToString();

        /// <summary>
        /// Also refreshes every sibling of the same parameter, since they all read the parent's RTU
        /// addresses, and then lets the parent refresh its monitoring address.
        /// </summary>
        public void UpdateAddressString()
        {
            OnPropertyChanged(nameof(AddressString));
            _parentParameter.ChannelAddresses.ForEach((c) => c.OnPropertyChanged(nameof(AddressString)));
            _parentParameter.UpdateMonitoringAddresString();
        }

        #endregion

        public bool Select
        {
            get => _select;
            set
            {
                _select = value;
                OnPropertyChanged();
                _parentParameter.UpdateSelect();
            }
        }

        public virtual bool Enable
        {
            get => _enable;
            set
            {
                // While the owning device is reserving, only TsOprosa entries accept a change; for
                // others the stored flag stays as it was and no notification is raised.
                if (_parentParameter.ParentDevice.IsReserving && ParameterType != ParameterTypeEnum.TsOprosa)
                    return;
                _enable = value;
                OnPropertyChanged();
                // The parent's RTU address is recomputed before its enable state is aggregated.
                _parentParameter.UpdateRtuAddress();
                _parentParameter.UpdateEnable();
            }
        }

        public bool UncorrectingAddress
        {
            get => _uncorrectingAddress;
            set
            {
                _uncorrectingAddress = value;
                OnPropertyChanged();
                _parentParameter.UpdateUncorrectingAddress();
            }
        }
        /// <summary>
        /// Assigns the fields directly, so no notifications or parent callbacks fire during
        /// construction.
        /// </summary>
        public ChannelAddress(ParameterAddress parameter, Channel channel, ParameterTypeEnum parameterType, bool enable)
        {
            _parentParameter = parameter;
            _channel = channel;
            ParameterType = parameterType;
            _enable = enable;
        }

        public void UpdateIedEven()
        {
            OnPropertyChanged(nameof(IedEven));
        }

        /// <summary>
        /// Called after addresses change; it also re-raises Enable so bindings read the stored flag
        /// again.
        /// </summary>
        public void UpdateAddressing()
        {
            OnPropertyChanged(nameof(Address));
            OnPropertyChanged(nameof(AddressString));
            OnPropertyChanged(nameof(Enable));
        }

        public void UpdateEnabling()
        {
            OnPropertyChanged(nameof(Enable));
        }

    }
}
