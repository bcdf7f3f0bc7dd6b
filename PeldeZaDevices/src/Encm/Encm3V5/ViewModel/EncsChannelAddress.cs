/*
 * Represents one parameter's address on one channel. The shown address comes from the parameter's
 * table value plus the channel's start address for that kind, with Ti under one channel setting
 * using a doubled, offset form. Editing a channel start address through here writes to the shared
 * channel and asks the parent row to recheck collisions. Tu and Sp take Enable from the channel,
 * other kinds keep it locally, and a local change makes the parent recompute its address and
 * enable state.
 */
#region using
using System.Collections.ObjectModel;
using System.Windows.Media;
using PeldeZa.Extensions;
using PeldeZa.Properties;
#endregion

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class EncsChannelAddress : NotifyPropertyChanged
    {
        private EncsParameterAddress _parentEncsParameterAddress;
        private Encm3V5Channel _channel;

        private bool _select;
        private bool _enable;
        private bool _uncorrectingAddress;

        public EncsParameterAddress ParentParameter
        {
            get { return _parentEncsParameterAddress; }
            set
            {
                _parentEncsParameterAddress = value; 
                OnPropertyChanged("ParentParameter");
            }
        }

        public Encm3V5Channel ParentChannel
        {
            get { return _channel; }
            set
            {
                _channel = value; 
                OnPropertyChanged("ParentChannel");
            }
        }

        public Brush Color => Brushes.Green;

        /// <summary>
        /// Set from the constructor argument, not read from the parent parameter.
        /// </summary>
        public EncsParameterType ParameterType { get; set; }

        public bool IedEven => _parentEncsParameterAddress.IedEven;

        #region Канал
        public string ChannelName => _channel.Name;

        public string ChannelInterfaceName => _channel.InterfaceName;

        /// <summary>
        /// Each start-address setter writes to the channel, which every row's entry for that
        /// channel shares, then asks the parent to recheck all collisions.
        /// </summary>
        public string ChannelStartAddressTsString
        {
            get { return _channel.StartAdressTsString; }
            set
            {
                _channel.StartAdressTsString = value;
                _parentEncsParameterAddress.CheckAllAddressing();
            }
        }

        public string ChannelStartAddressTiString
        {
            get { return _channel.StartAdressTiString; }
            set
            {
                _channel.StartAdressTiString = value;
                _parentEncsParameterAddress.CheckAllAddressing();
            }
        }
        
        public string ChannelStartAddressTsOprosaString
        {
            get { return _channel.StartAdressTsOprosaString; }
            set
            {
                _channel.StartAdressTsOprosaString = value;
                _parentEncsParameterAddress.CheckAllAddressing();
            }
        }

        public string ChannelStartAddressTuString
        {
            get { return _channel.StartAdressTuString; }
            set
            {
                _channel.StartAdressTuString = value;
                _parentEncsParameterAddress.CheckAllAddressing();
            }
        }

        public string ChannelStartAddressSpString
        {
            get { return _channel.StartAdressSpString; }
            set
            {
                _channel.StartAdressSpString = value;
                _parentEncsParameterAddress.CheckAllAddressing();
            }
        }
        public ObservableCollection<ContextMenuItem> ChannelContextMenuItems => _channel.ChannelContextMenuItems;
        #endregion

        #region Адрес

        /// <summary>
        /// Modbus form applies only to Ti when the channel uses output table 0 and address type 1.
        /// </summary>
        private bool IsModbusAddressType => ParameterType == EncsParameterType.Ti
                                            && _channel.SelectAdrOutTable == 0
                                            && _channel.SelectAdrType == 1;

        /// <summary>
        /// Picks the parent's address for the channel's output table, so SelectAdrOutTable must
        /// index into Addresses.
        /// </summary>
        public uint CurrentAddress => _parentEncsParameterAddress.Addresses[_channel.SelectAdrOutTable];

        /// <summary>
        /// Example: a table value of 10 gives 10 * 2 + 0x2000 = 0x2014 (8212), which is kept within
        /// 24 bits.
        /// </summary>
        public uint CurrentModbusAddress => ((_parentEncsParameterAddress.Addresses[_channel.SelectAdrOutTable] * 2) 
                                             + 0x2000) 
                                             & 0xFFFFFF;

        /// <summary>
        /// Checks only the first table entry, whichever table the channel selects, and a disabled
        /// address shows as "-".
        /// </summary>
        public bool IsAddressDisable => _parentEncsParameterAddress.Addresses[0] == 65535;

        /// <summary>
        /// Adds the kind's start address to the table value and keeps the low 24 bits, so a start
        /// of 0xFFFFFF plus 2 wraps to 1. An unlisted kind yields 0.
        /// </summary>
        public uint BaseAddress
        {
            get
            {
                if (ParameterType == EncsParameterType.Ts)
                    return (_channel.StartAdressTs + CurrentAddress) & 0xFFFFFF;
                if (ParameterType == EncsParameterType.TsOprosa)
                    return (_channel.StartAdressTsOprosa + CurrentAddress) & 0xFFFFFF;
                if (ParameterType == EncsParameterType.Ti)
                    return (_channel.StartAdressTi + CurrentAddress) & 0xFFFFFF;
                if (ParameterType == EncsParameterType.Tu)
                    return (_channel.StartAdressTu + CurrentAddress) & 0xFFFFFF;
                if (ParameterType == EncsParameterType.Sp)
                    return (_channel.StartAdressSp + CurrentAddress) & 0xFFFFFF;
                return 0;
            }
        }

        /// <summary>
        /// This is the value collision checks group by. Example for Ti in Modbus form: start 100
        /// with table value 10 gives 100 + 8212 = 8312, kept within 16 bits.
        /// </summary>
        public uint Address
        {
            get
            {
                if (ParameterType == EncsParameterType.Ti && IsModbusAddressType)
                    return (_channel.StartAdressTi + CurrentModbusAddress) & 0xFFFF;
                return BaseAddress;
            }
        }

        public string AddressToolTip => Localization.IedParameterAddressPropertyFullDescription;

        public string AddressString
        {
            get
            {
                if (!IsAddressDisable)
                    return Address.ToString();
                return "-";
            }
        }
        /// <summary>
        /// Re-announces the address text for this entry and its sibling entries, then has the
        /// parent refresh its monitoring text.
        /// </summary>
        public void UpdateAddressString()
        {
            OnPropertyChanged("AddressString");
            _parentEncsParameterAddress.EncsChannelAddresses.ForEach(c => c.OnPropertyChanged("AddressString"));
            _parentEncsParameterAddress.UpdateMonitoringAddresString();
        }

        #endregion
        public bool Select
        {
            get { return _select; }
            set
            {
                _select = value; 
                OnPropertyChanged("Select");
                _parentEncsParameterAddress.UpdateSelect();
            }
        }
        /// <summary>
        /// For Tu and Sp the getter follows the channel's EnableTU and ignores the stored flag.
        /// When the parent device is reserving, the setter accepts only TsOprosa. Otherwise it
        /// stores the value and makes the parent recompute its address and enable state.
        /// </summary>
        public bool Enable
        {
            get
            {
                if (ParameterType == EncsParameterType.Tu
                    || ParameterType == EncsParameterType.Sp)
                {
                    return _channel.EnableTU;
                }
                return _enable;
            }
            set
            {
                if (_parentEncsParameterAddress.ParentDevice.IsReserving && ParameterType != EncsParameterType.TsOprosa)
                    return;
                _enable = value; 
                OnPropertyChanged("Enable");
                _parentEncsParameterAddress.UpdateAddress();
                _parentEncsParameterAddress.UpdateEnable();
            }
        }

        /// <summary>
        /// Written by CheckAllAddressing, and each write also lets the parent row update its own
        /// collision state.
        /// </summary>
        public bool UncorrectingAddress
        {
            get { return _uncorrectingAddress; }
            set 
            { 
                _uncorrectingAddress = value; 
                OnPropertyChanged("UncorrectingAddress");
                _parentEncsParameterAddress.UpdateUncorrectingAddress();
            }
        }
        /// <summary>
        /// Raises no notifications, and the enable flag starts as given.
        /// </summary>
        public EncsChannelAddress(EncsParameterAddress parentEncsParameterAddress, 
            Encm3V5Channel channel, EncsParameterType parameterType, bool enable)
        {
            _parentEncsParameterAddress = parentEncsParameterAddress;
            _channel = channel;
            ParameterType = parameterType;
            _enable = enable;
        }

        public void UpdateIedEven()
        {
            OnPropertyChanged("IedEven");
        }

        /// <summary>
        /// Asks bindings to re-read the values computed from the current channel and table
        /// settings.
        /// </summary>
        public void UpdateAddressing()
        {
            OnPropertyChanged("Address");
            OnPropertyChanged("AddressString");
            OnPropertyChanged("Enable");
        }

        public void UpdateEnabling()
        {
            OnPropertyChanged("Enable");
        }
    }
}
