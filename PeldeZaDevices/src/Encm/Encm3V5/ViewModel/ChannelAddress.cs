/*
 * View-model rows that tie one channel to one parameter and work out the output address shown for
 * telesignal, polled telesignal, telemeasurement, telecontrol and Sp parameters. The start-address
 * string setters write through to the shared Channel and then have the parent ParameterAddress
 * recheck all addressing. The Select, Enable and UncorrectingAddress setters raise their own
 * notification and then call the parent's matching update method. An address is the channel's
 * start address for the parameter type plus the parent's RTU address picked by the channel's
 * output table index, kept to 24 bits. The DO and SP subclasses fix the type to Tu or Sp and
 * replace how the address and enablement are found.
 */
using PeldeZa.Extensions;
using PeldeZa.Properties;
using EnsCommon;
using System.Collections.ObjectModel;
using System.Windows.Media;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class ChannelAddress:NotifyPropertyChanged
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
                OnPropertyChanged(nameof(ParentParameter));
            }
        }

        public Channel ParentChannel
        {
            get => _channel;
            set
            {
                _channel = value;
                OnPropertyChanged(nameof(ParentChannel));
            }
        }

        /// <summary>
        /// Цвет блока параметра
        /// </summary>
        public Brush Color => Brushes.Green;


        /// <summary>
        /// Тип параметра
        /// </summary>
        public virtual ParameterTypeEnum ParameterType { get; set; }

        /// <summary>
        /// Reads straight from the parent parameter, so it needs the parameter passed to the
        /// constructor to be non-null.
        /// </summary>
        public bool IedEven => _parentParameter.IedEven;

        /// <summary>
        /// Имя канала
        /// </summary>
        public string ChannelName => _channel.Name;


        /// <summary>
        /// Имя порта, к которому привязан канал
        /// </summary>
        public string ChannelInterfaceName => _channel.InterfaceName;


        #region Поля интеграционного адреса
        /// <summary>
        /// Интеграционный адрес телесигнала канала
        /// </summary>
        public string ChannelStartAddressTsString
        {
            get => _channel.StartAdressTsString;
            set
            {
                _channel.StartAdressTsString = value;
                // Every assignment, even of an unchanged value, triggers the parent's addressing
                // check, and no change notification is raised for this property itself.
                _parentParameter.CheckAllAddressing();
            }
        }

        /// <summary>
        /// Интеграционный адрес телеизмерения канала
        /// </summary>
        public string ChannelStartAddressTiString
        {
            get => _channel.StartAdressTiString;
            set
            {
                _channel.StartAdressTiString = value;
                _parentParameter.CheckAllAddressing();
            }
        }

        /// <summary>
        /// Интеграционный адрес ОПРОСА телесигнала канала
        /// </summary>
        public string ChannelStartAddressTsOprosaString
        {
            get => _channel.StartAdressTsOprosaString;
            set
            {
                _channel.StartAdressTsOprosaString = value;
                _parentParameter.CheckAllAddressing();
            }
        }

        /// <summary>
        /// Интеграционный адрес телеуправления канала
        /// </summary>
        public string ChannelStartAddressTuString
        {
            get => _channel.StartAdressTuString;
            set
            {
                _channel.StartAdressTuString = value;
                _parentParameter.CheckAllAddressing();
            }
        }

        /// <summary>
        /// Sp start address string; it follows the same write-then-recheck pattern as the other
        /// address strings.
        /// </summary>
        public string ChannelStartAddressSpString
        {
            get => _channel.StartAdressSpString;
            set
            {
                _channel.StartAdressSpString = value;
                _parentParameter.CheckAllAddressing();
            }
        }
        #endregion


        /// <summary>
        /// Пункты контекстного меню для выбора выходного адреса
        /// </summary>
        public ObservableCollection<ContextMenuItem> ChannelContextMenuItems => _channel.ChannelContextMenuItems;


        /// <summary>
        /// True only for a Ti parameter whose channel has output table 0 selected and SelectAdrType
        /// set.
        /// </summary>
        private bool IsModbusAddressType => (ParameterType == ParameterTypeEnum.Ti) && ((_channel.SelectAdrOutTable == 0) && _channel.SelectAdrType);

        /// <summary>
        /// Текущий адрес
        /// </summary>
        public uint CurrentAddress => _parentParameter.AddressesRtu[_channel.SelectAdrOutTable];


        /// <summary>
        /// The RTU entry is doubled and offset by 0x2000, then masked to 24 bits, for example an
        /// entry of 5 gives 5*2+0x2000 = 0x200A (8202).
        /// </summary>
        public uint CurrentModbusAddress => (uint)((_parentParameter.AddressesRtu[_channel.SelectAdrOutTable] * 2 + 0x2000)& 0xFFFFFF);

        /// <summary>
        /// Always checks table entry 0, whatever output table the channel has selected.
        /// </summary>
        public virtual bool IsAddressDisable => (_parentParameter.AddressesRtu[0] == 0xFFFF);

        /// <summary>
        /// Базовый адрес для ЕНИП v3_V5
        /// </summary>
        public virtual uint BaseAddress
        {
            get
            {
                // For example StartAdressTs 1000 with CurrentAddress 5 gives 1005, and the sum is
                // masked to its low 24 bits. The Tu and Sp types fall through to 0 here; their
                // subclasses override this property.
                if(ParameterType==ParameterTypeEnum.Ts) return (_channel.StartAdressTs + CurrentAddress) & 0xFFFFFF;
                if (ParameterType == ParameterTypeEnum.TsOprosa) return (_channel.StartAdressTsOprosa + CurrentAddress) & 0xFFFFFF;
                if (ParameterType == ParameterTypeEnum.Ti) return (_channel.StartAdressTi + CurrentAddress) & 0xFFFFFF;
                return 0;
            }
        }

        /// <summary>
        /// Выходной адрес
        /// </summary>
        public virtual uint Address
        {
            get
            {
                // The Ti check repeats the one inside IsModbusAddressType. This path masks to 16
                // bits, not 24: StartAdressTi 100 with an RTU entry of 5 gives 100+8202 = 8302.
                if (ParameterType == ParameterTypeEnum.Ti && IsModbusAddressType)
                    return (_channel.StartAdressTi + CurrentModbusAddress)&0xFFFF;
                return BaseAddress;
            }
        }




        public string AddressToolTip => string.Format(Localization.IedParameterAddressPropertyFullDescription, OEM.Encm3_v5);


        /// <summary>
        /// Shows "-" instead of a number while the address is disabled.
        /// </summary>
        public string AddressString => !IsAddressDisable ? Address.ToString() : "-";
        public void UpdateAddressString()
        {
            OnPropertyChanged(nameof(AddressString));
            // Notifies every sibling in the parent's list, and that list includes this row again,
            // before the parent refreshes its monitoring address string.
            _parentParameter.ChannelAddresses.ForEach(c => c.OnPropertyChanged(nameof(AddressString)));
            _parentParameter.UpdateMonitoringAddresString();
        }

        /// <summary>
        /// Выбор параметра для изменения адреса
        /// </summary>
        public bool Select
        {
            get => _select;
            set
            {
                _select = value;
                OnPropertyChanged(nameof(Select));
                // The parent is told only after this row's own notification, so it sees the new
                // value.
                _parentParameter.UpdateSelect();
            }
        }

        public virtual bool Enable
        {
            get => _enable;
            set
            {
                //Если идет резервирование - ничего не делаем
                if(_parentParameter.ParentDevice.IsReserving && ParameterType!= ParameterTypeEnum.TsOprosa) return;

                _enable = value;
                OnPropertyChanged(nameof(Enable));     
                // The RTU addresses are recomputed before the parent re-evaluates enablement.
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
                OnPropertyChanged(nameof(UncorrectingAddress));
                // The parent re-evaluates after the flag is stored and announced.
                _parentParameter.UpdateUncorrectingAddress();
            }
        }


        /// <summary>
        /// Fields are assigned directly rather than through the setters, so construction raises no
        /// notifications and makes no parent callbacks.
        /// </summary>
        public ChannelAddress(ParameterAddress parameter, 
            Channel channel, 
            ParameterTypeEnum parameterType,
            bool enable)
        {
            _parentParameter = parameter;
            _channel = channel;
            ParameterType = parameterType;
            _enable = enable;
        }

        public void UpdateIedEven()
        {
            OnPropertyChanged("IedEven");
        }
        /// <summary>
        /// Announces Address, AddressString and Enable; BaseAddress and CurrentAddress get no
        /// notification here.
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

    /// <summary>
    /// Telecontrol variant: the type is always Tu, the address is never disabled, and the address
    /// comes from StartAdressTu with no Modbus path.
    /// </summary>
    public class ChannelAddressDO : ChannelAddress
    {
        Encm3V5ViewModel _viewModel;
        public override ParameterTypeEnum ParameterType => ParameterTypeEnum.Tu;

        public override bool IsAddressDisable => false;

        /// <summary>
        /// Базовый адрес для ЕНИП v3_v5
        /// </summary>
        public override uint BaseAddress => (_channel.StartAdressTu + CurrentAddress) & 0xFFFFFF;

        /// <summary>
        /// Выходной адрес
        /// </summary>
        public override uint Address => BaseAddress;

        public override bool Enable
        {
            // Requires the channel's EnableTU. When the device feature
            // ChannelTuEnableAliveForDevice is on, it also requires this row's own stored flag;
            // otherwise the stored flag is ignored.
            get => _channel.EnableTU && ( !Encm3V5Features.ChannelTuEnableAliveForDevice(_viewModel) || _enable );
            // Writes go through the base setter, including its reservation guard and parent
            // updates.
            set => base.Enable = value;
        }

        /// <summary>
        /// The base constructor already stores parameter and channel with enable true; the view
        /// model is kept for the feature check in Enable.
        /// </summary>
        public ChannelAddressDO(Encm3V5ViewModel viewModel, ParameterAddress parameter, Channel channel) : base(parameter, channel, ParameterTypeEnum.Tu, true)
        {
            _viewModel = viewModel;
            _parentParameter = parameter;
            _channel = channel;
        }
    }

    /// <summary>
    /// Sp variant: the type is always Sp, the address is never disabled, and the address comes from
    /// StartAdressSp.
    /// </summary>
    public class ChannelAddressSP : ChannelAddress
    {
        public override ParameterTypeEnum ParameterType => ParameterTypeEnum.Sp;

        public override bool IsAddressDisable => false;

        /// <summary>
        /// Базовый адрес для ЕНИП v3_v5
        /// </summary>
        public override uint BaseAddress => (_channel.StartAdressSp + CurrentAddress) & 0xFFFFFF;

        /// <summary>
        /// Выходной адрес
        /// </summary>
        public override uint Address => BaseAddress;

        public override bool Enable
        {
            // The getter reflects only the channel's EnableTU, so a value stored through the
            // inherited setter does not change what it reads.
            get => _channel.EnableTU;

        }

        /// <summary>
        /// Always constructed with enable true, which the Enable getter above does not consult.
        /// </summary>
        public ChannelAddressSP(ParameterAddress parameter, Channel channel) : base(parameter, channel, ParameterTypeEnum.Sp, true)
        {
            _parentParameter = parameter;
            _channel = channel;
        }
    }
}
