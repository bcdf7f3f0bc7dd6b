/*
 * Presents one parameter's address as seen through one channel, for display and editing. The shown
 * address is the channel's start address for the parameter type plus the parent's address from the
 * table the channel selects, or a Modbus-mapped form for TI parameters. Start-address setters
 * write through to the channel and then ask the parent to re-check all addressing. Select, Enable
 * and UncorrectingAddress raise their own change first and then notify the parent. The parent
 * calls UpdateAddressing, UpdateEnabling and UpdateIedEven to refresh the bound values.
 */
using System.Collections.ObjectModel;
using System.Windows.Media;
using PeldeZa.Extensions;
using PeldeZa.Properties;
using Application = System.Windows.Application;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    /// <summary>
    /// Holds no copy of the address data. Every address getter reads the parent's Addresses array
    /// and the channel's start addresses at call time, so a change shows only after a
    /// property-changed event is raised.
    /// </summary>
    public class EncsChannelAddress : NotifyPropertyChanged
    {
        #region Properties

        /// <summary>
        /// Dereferenced by most getters and setters, so it must be non-null before any binding
        /// reads this object.
        /// </summary>
        private EncsParameterAddress _parentEncsParameterAddress;
        /// <summary>
        /// Родительский класс
        /// </summary>
        public EncsParameterAddress ParentParameter
        {
            get { return _parentEncsParameterAddress; }
            set
            {
                _parentEncsParameterAddress = value;
                OnPropertyChanged("ParentParameter");
            }
        }

        private EncsChannel _channel;
        /// <summary>
        /// Ссылка на канал коннекшена
        /// </summary>
        public EncsChannel ParentChannel
        {
            get { return _channel; }
            set
            {
                _channel = value;
                OnPropertyChanged("ParentChannel");
            }
        }

        /// <summary>
        /// Цвет канала
        /// </summary>
        public Brush Color
        {
            // Fixed value: every channel entry is shown green.
            get { return Brushes.Green; }
        }

        /// <summary>
        /// Тип параметра 
        /// </summary>
        public EncsParameterType ParameterType { get; set; }

        /// <summary>
        /// Четность МЭК-104 
        /// </summary>
        public bool IedEven
        {
            get { return _parentEncsParameterAddress.IedEven; }
        }

        /// <summary>
        /// Название канала
        /// </summary>
        public string ChannelName
        {
            get { return _channel.Name; }
        }


        /// <summary>
        /// Название интерфейса
        /// </summary>
        public string ChannelInterfaceName
        {
            get { return _channel.InterfaceName; }
        }


        /// <summary>
        /// Начальный адрес ТС в канале
        /// </summary>
        public string ChannelStartAddressTsString
        {
            // Each start-address setter stores the text on the shared channel and then runs the
            // parent's CheckAllAddressing. It raises no change event of its own, so refreshing the
            // display is left to that check.
            get { return _channel.StartAdressTsString; }
            set
            {
                _channel.StartAdressTsString = value;
                _parentEncsParameterAddress.CheckAllAddressing();
            }
        }


        /// <summary>
        /// Начальный адрес ТИ в канале
        /// </summary>
        public string ChannelStartAddressTiString
        {
            get { return _channel.StartAdressTiString; }
            set
            {
                _channel.StartAdressTiString = value;
                _parentEncsParameterAddress.CheckAllAddressing();
            }
        }


        /// <summary>
        /// Начальный адрес ТС опроса в канале
        /// </summary>
        public string ChannelStartAddressTsOprosaString
        {
            get { return _channel.StartAdressTsOprosaString; }
            set
            {
                _channel.StartAdressTsOprosaString = value;
                _parentEncsParameterAddress.CheckAllAddressing();
            }
        }


        /// <summary>
        /// Начальный адрес ТУ в канале
        /// </summary>
        public string ChannelStartAddressTuString
        {
            get { return _channel.StartAdressTuString; }
            set
            {
                _channel.StartAdressTuString = value;
                _parentEncsParameterAddress.CheckAllAddressing();
            }
        }



        /// <summary>
        /// Начальный адрес СП в канале
        /// </summary>
        public string ChannelStartAddressSpString
        {
            get { return _channel.StartAdressSpString; }
            set
            {
                _channel.StartAdressSpString = value;
                _parentEncsParameterAddress.CheckAllAddressing();
            }
        }


        /// <summary>
        /// Контекстное меню 
        /// </summary>
        public ObservableCollection<ContextMenuItem> ChannelContextMenuItems
        {
            get
            {
                return _channel.ChannelContextMenuItems;    
            }
        }


        /// <summary>
        /// задан ли адрес ModBus
        /// </summary>
        private bool IsModbusAddressType
        {
            get
            {
                // Modbus addressing applies only to TI parameters when the channel uses output
                // table 0 and address type 1. In every other case Address falls back to
                // BaseAddress.
                return (ParameterType == EncsParameterType.Ti)
                       && (_channel.SelectAdrOutTable == (0))
                       && (_channel.SelectAdrType == (1));
            }
        }


        /// <summary>
        /// Текущий адрес параметра 
        /// </summary>
        public uint CurrentAddress
        {
            // SelectAdrOutTable is used directly as an index into the parent's Addresses, so it
            // must lie within that array's bounds.
            get { return _parentEncsParameterAddress.Addresses[_channel.SelectAdrOutTable]; }
        }

        /// <summary>
        /// Текущий адрес параметра для параметров ТИ, запрашиваемых по протоколу MODBUS
        /// </summary>
        public uint CurrentModbusAddress
        {
            get
            {
                // The table address is doubled, offset by 0x2000 and kept to 24 bits. For example,
                // an entry of 5 gives 5*2+0x2000 = 0x200A (8202).
                return ((_parentEncsParameterAddress.Addresses[_channel.SelectAdrOutTable] * 2 + 0x2000) & 0xFFFFFF);
            }
        }



        /// <summary>
        /// отключение адресации параметра  
        /// </summary>
        public bool IsAddressDisable
        {
            // Checks only table 0, whatever table the channel selects. An entry of 65535 there
            // turns addressing off for every channel of this parameter.
            get { return (_parentEncsParameterAddress.Addresses[0] == 65535); }
        }

        /// <summary>
        /// Адрес параметра
        /// </summary>
        public uint BaseAddress
        {
            get
            {
                // The start address is chosen by parameter type and added to the table address as
                // a uint, so it wraps on overflow. The sum is then cut to its low 24 bits, and any
                // unlisted type gives 0.
                switch (ParameterType)
                {
                    case (EncsParameterType.Ts): return (_channel.StartAdressTs + this.CurrentAddress) & 0xFFFFFF;
                    case (EncsParameterType.TsOprosa): return (_channel.StartAdressTsOprosa + this.CurrentAddress) & 0xFFFFFF;
                    case (EncsParameterType.Ti): return (_channel.StartAdressTi + this.CurrentAddress) & 0xFFFFFF;
                    case (EncsParameterType.Tu): return (_channel.StartAdressTu + this.CurrentAddress) & 0xFFFFFF;
                    case (EncsParameterType.Sp): return (_channel.StartAdressSp + this.CurrentAddress) & 0xFFFFFF;
                    default: return 0;
                }
            }
        }

        public uint Address
        {
            get
            {
                // The Modbus branch adds the TI start address to CurrentModbusAddress and keeps 16
                // bits. With a start of 100 and a table entry of 5, that is 100+8202 = 8302.
                return (IsModbusAddressType)
                           ? ((_channel.StartAdressTi + this.CurrentModbusAddress) & 0xFFFF)
                           : (BaseAddress);
            }
        }

        public string AddressToolTip
        {
            get { return Localization.IedParameterAddressPropertyFullDescription; }
        }

        public string AddressString
        {
            // Shows "-" instead of a number while addressing is turned off.
            get { return (!IsAddressDisable) ? (Address.ToString()) : "-"; }
        }

        /// <summary>
        /// обновление адресов
        /// </summary>
        public void UpdateAddressString()
        {
            OnPropertyChanged("AddressString");
			// Every sibling in the parent's list is refreshed as well, because they all read the
			// same parent addresses. The parent's monitoring string is updated after them.
			_parentEncsParameterAddress.EncsChannelAddresses.ForEach(c => c.OnPropertyChanged("AddressString"));
            _parentEncsParameterAddress.UpdateMonitoringAddresString();
        }


        private bool _select;
        /// <summary>
        /// Выделен/не выделен
        /// </summary>
        public bool Select
        {
            get { return _select; }
            set
            {
                // The new state is stored and announced before the parent recomputes its selection
                // from its children.
                _select = value;
                OnPropertyChanged("Select");
                _parentEncsParameterAddress.UpdateSelect();
            }
        }

        private bool _enable;
        /// <summary>
        /// Включен или выключен параметр в канале
        /// </summary>
        public bool Enable
        {
            get
            {
                // For TU and SP parameters the state comes from the channel's EnableTU, so the
                // stored _enable has no visible effect for those types.
                return 
                    (ParameterType == EncsParameterType.Tu) || (ParameterType == EncsParameterType.Sp)
                    ? _channel.EnableTU
                    : _enable; 
            }
            set
            {
                // While the parent device is reserving, every type except TsOprosa silently
                // ignores the assignment and raises no change.
                if ((_parentEncsParameterAddress.ParentDevice.IsReserving) && (ParameterType != EncsParameterType.TsOprosa))
                    return;

                // The value is stored and announced first, so the parent's UpdateAddress and
                // UpdateEnable that follow read the new value.
                _enable = value;
                OnPropertyChanged("Enable");
                _parentEncsParameterAddress.UpdateAddress();
                _parentEncsParameterAddress.UpdateEnable();
            }
        }

        private bool  _uncorrectingAddress;
        /// <summary>
        /// Можно ли заегулировать адрес параметра
        /// </summary>
        public bool UncorrectingAddress
        {
            get { return _uncorrectingAddress; }
            set
            {
                // The parent is told only after the field is updated, so it reads the new value.
                _uncorrectingAddress = value;
                OnPropertyChanged("UncorrectingAddress");
                _parentEncsParameterAddress.UpdateUncorrectingAddress();
            }
        }
        #endregion







        public EncsChannelAddress ( EncsParameterAddress parentEncsParameterAddress, EncsChannel channel, EncsParameterType parameterType, bool enable )
        {
            // Fields are assigned directly, so construction raises no change notifications.
            _parentEncsParameterAddress = parentEncsParameterAddress;
            _channel = channel;
            this.ParameterType = parameterType;
            _enable = enable;
        }

         public void UpdateIedEven()
        {
            // IedEven reads through to the parent, so this only signals bindings to read it again.
            OnPropertyChanged("IedEven");
        }

        /// <summary>
        /// Обновление адресации
        /// </summary>
        public void UpdateAddressing()
        {
            // Raises change events only. Address, AddressString and Enable are all recomputed when
            // the bindings read them.
            OnPropertyChanged("Address");
            OnPropertyChanged("AddressString");
            OnPropertyChanged ("Enable");
        }

        /// <summary>
        /// Обновить Элементы выключения и включения адресации
        /// </summary>
        public void UpdateEnabling()
        {
            // Lets the parent refresh the Enable display, for example after the channel's EnableTU
            // changes for TU or SP parameters.
            OnPropertyChanged("Enable");
        }
    }
}
