/*
 * Builds the editing view-model for a Modbus polled device whose Ts and Ti signals are grouped
 * into requests. Each ModbusNewRequest owns a list of ParameterAddress entries sized by
 * ParametersCount; the Ts or Ti total across all requests of one base type is kept at 64 or less.
 * Whenever a request is added, removed or resized, ModbusNewDevice rebuilds its flat Parameters
 * collection from the requests and re-queries its commands. Request settings such as start
 * address, Modbus command and register width feed the generated parameter names, so each of their
 * setters raises change notifications and renames the parameters. A request reaches its device's
 * Parameters only after AddRequestFunction puts it into RequestList.
 */
using PeldeZa.Extensions;
using PeldeZa.Properties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    /// <summary>
    /// One Modbus poll request of a single type, holding its own parameters and the settings that
    /// decide how their addresses are named.
    /// </summary>
    public class ModbusNewRequest : NotifyPropertyChanged
    {
        /// <summary>
        /// Passed into every ParameterAddress this request creates.
        /// </summary>
        Encs3mV2ViewModel _viewModel;
        /// <summary>
        /// Owning device; the ParametersCount setter and UpdateParametersCount call into it, so it
        /// must be set before either runs.
        /// </summary>
        ModbusNewDevice _device;
        /// <summary>
        /// Zero-based position in the device's RequestList, kept in step by SetIndex.
        /// </summary>
        int _index;
        ModbusNewRequestTypeEnum _type;
        /// <summary>
        /// Raw stored count; it can be 0 before the first assignment, which the ParametersCount
        /// getter hides by reporting 1.
        /// </summary>
        byte _parametersCount;
        ushort _startAddress;
        byte _sendCommandTi;
        byte _sendCommandTs;
        byte _doubleRegisterTi;
        /// <summary>
        /// Stored order index, which may exceed the current order list; the RegisterOrderTi getter
        /// clamps it.
        /// </summary>
        byte _registerOrderTi;

        // Заметка: Нумерация запросов начинается с 1.
        public int Index { get { return _index + 1; } }
        /// <summary>
        /// Fixed at construction; nothing here changes it later.
        /// </summary>
        public ModbusNewRequestTypeEnum Type { get { return _type; } }
        //возвращает тип параметра ТС или ТИ для доступа к массиву
        //(для ТС и ТулТс одинаковый тип параметра Ts)
        public ParameterTypeEnum BaseType
        {
            // Ts maps to Ts and Ti maps to Ti; any other request type also falls back to Ts, so
            // IsDI is true for it.
            get
            {
                switch (Type)
                {
                    case ModbusNewRequestTypeEnum.Ts:
                        return ParameterTypeEnum.Ts;
                    case ModbusNewRequestTypeEnum.Ti:
                        return ParameterTypeEnum.Ti;
                }

                return ParameterTypeEnum.Ts;
            }
        }
        /// <summary>
        /// CopySpecific tests these two flags to decide which type of request to recreate.
        /// </summary>
        public bool IsDI { get { return BaseType == ParameterTypeEnum.Ts; } }
        public bool IsAI { get { return BaseType == ParameterTypeEnum.Ti; } }

        /// <summary>
        /// Label prefix for every generated parameter name, for example "Ti 15 (0x0F)"; unknown
        /// types get the Ts label.
        /// </summary>
        public string Name
        {
            get
            {
                switch (Type)
                {
                    case ModbusNewRequestTypeEnum.Ts:
                        return Localization.Ts;
                    case ModbusNewRequestTypeEnum.Ti:
                        return Localization.Ti;
                    default:
                        return Localization.Ts;
                }
            }
        }

        /// <summary>
        /// Getter never reports less than 1. Setter first caps the value at 64, then caps it again
        /// so this request plus all other parameters of the same base type stay at or below 64.
        /// </summary>
        public byte ParametersCount
        {
            get { return (byte)(_parametersCount >= 1 ? _parametersCount : 1); }
            set
            {
                // Per-request cap: a value of 100 becomes 64.
                byte _num = value > 64 ? (byte)64 : value;

                //Кол-во параметров, кроме этого запроса
                int IONum = _device.Parameters.Count(x => x.ParameterType == BaseType) - _parametersCount;

                _parametersCount = _num;
                //Корректировка числа параметров (Общее кол-во не более 64 )
                if (IONum + _num > 64)
                {
                    _parametersCount = (byte)(64 - IONum);
                }

                // Resizes the parameter list and rebuilds the device, then refreshes add/remove
                // command availability, because the 64 limits depend on these counts.
                UpdateParametersCount();
                _device.UpdateRequestContextMenu();
            }
        }
        public virtual string ParametersCountString
        {
            get { return ParametersCount.ToString(); }
            set
            {
                // Text input goes through the validator with the current count as the second
                // argument, then through the ParametersCount setter so the same caps apply.
                ParametersCount = PeldeZa.Encs.Common.InputValueValidator.ConvertToByteValid(value, ParametersCount);
                UpdateParametersCount();
            }
        }
        /// <summary>
        /// Grows or shrinks ParametersList to ParametersCount, makes the device rebuild its
        /// Parameters, then notifies both count properties.
        /// </summary>
        public void UpdateParametersCount()
        {
            UpdateDynamicParametersWithoutUpdate(ParametersList, ParametersCount, Type, BaseType);
            _device.UpdateParameters();

            OnPropertyChanged("ParametersCount");
            OnPropertyChanged("ParametersCountString");
        }
        /// <summary>
        /// Builds the display name for the parameter at a zero-based position in this request.
        /// Normally the address is StartAddress + index, in decimal and hex, each padded to at
        /// least two digits. Example: start 10, index 5 gives "Ts 15 (0x0F)".
        /// </summary>
        public string GetParameterName(int index)
        {
            string address = (StartAddress + index).ToString().PadLeft(2, '0');
            string addressHex = string.Format("0x{0}", Convert.ToString(StartAddress + index, 16).PadLeft(2, '0').ToUpper());
            string name = Name + " " + address + " (" + addressHex + ")";

            if (BaseType == ParameterTypeEnum.Ts)
            {
                // Commands 2 and 3 in SendCommandTsList are the register reads (03 and 04), so Ts
                // bits are packed 16 per register. Index 20 with start 10 reads register 11 bit 4:
                // "Ts 11 (0x0B) 04".
                if (SendCommandTs == 2 || SendCommandTs == 3)
                {
                    address = (StartAddress + index / 16).ToString().PadLeft(2, '0');
                    addressHex = "0x" + Convert.ToString(StartAddress + index / 16, 16).PadLeft(2, '0').ToUpper();
                    string bit = (index % 16).ToString().PadLeft(2, '0');
                    name = Name + " " + address + " (" + addressHex + ") " + bit;
                }
            }

            if (BaseType == ParameterTypeEnum.Ti)
            {
                // Double registers take two addresses per value, so index 3 with start 10 gives
                // address 16, named "Ti 16 (0x10)".
                if (DoubleRegisterTi == 1) // Double register
                {
                    address = (StartAddress + index * 2).ToString().PadLeft(2, '0');
                    addressHex = "0x" + Convert.ToString(StartAddress + index * 2, 16).PadLeft(2, '0').ToUpper();
                    name = Name + " " + address + " (" + addressHex + ")";
                }
            }

            return name;
        }
        /// <summary>
        /// Appends or removes entries at the tail until the list holds num items. New entries are
        /// named for their position and passed through the device's ParameterInit before being
        /// added. Nothing is raised here; callers notify and rebuild afterwards.
        /// </summary>
        public void UpdateDynamicParametersWithoutUpdate(List<ParameterAddress> List, ushort num, ModbusNewRequestTypeEnum type, ParameterTypeEnum baseType)
        {
            //Текущее кол-во параметров
            int currentParametersCount = List.Count;

            //Добавление
            if (num > currentParametersCount)
            {
                //Кол-во добавляемых параметров
                int newParametersCount = num - currentParametersCount;
                //Добавление параметров
                for (int i = 0; i < newParametersCount; i++)
                {
                    // currentParametersCount + i is the zero-based position the new entry will
                    // take, so its name matches where it lands.
                    ParameterAddress info = new ParameterAddress(GetParameterName(currentParametersCount + i), baseType, _device, _viewModel);
                    _device.ParameterInit(info);
                    List.Add(info);
                }
            }

            //Удаление
            if (num < currentParametersCount)
            {
                //Кол-во удаляемых 
                int removeParametersCount = currentParametersCount - num;
                //Удаление параметров
                for (int i = 0; i < removeParametersCount; i++)
                {
                    // currentParametersCount - removeParametersCount equals num, so the entry at
                    // index num is removed again and again, dropping the tail. Example: shrinking
                    // 5 to 2 removes index 2 three times. The else branch removes the last entry
                    // if index num is already past the end.
                    if (currentParametersCount - removeParametersCount < List.Count)
                        List.RemoveAt(currentParametersCount - removeParametersCount);
                    else
                        List.RemoveAt(List.Count - 1);
                }
            }
        }

        /// <summary>
        /// Every parameter name depends on the start address, so the setter renames them all.
        /// </summary>
        public ushort StartAddress
        {
            get => _startAddress;
            set
            {
                _startAddress = value;
                UpdateStartAddress();
            }
        }
        public virtual string StartAddressString
        {
            get => StartAddress.ToString();
            // The validator receives the current address as its second argument; the result goes
            // through the StartAddress setter so names refresh.
            set => StartAddress = PeldeZa.Encs.Common.InputValueValidator.ConvertToUint16Valid(value, StartAddress);
        }
        public void UpdateStartAddress()
        {
            OnPropertyChanged("StartAddress");
            OnPropertyChanged("StartAddressString");
            UpdateParametersName();
        }

        public string SendCommandTiDescription => Localization.Source;
        public string SendCommandTiToolTip
        {
            get
            {
                // Index 0 of SendCommandTiList is function 03; any other value is treated as 04.
                if (SendCommandTi == 0) // 0x03 - Чтение регистров хранения
                    return Localization.ModbusCommandReadHoldingRegisters;
                else // 0x04 - Чтение регистров ввода
                    return Localization.ModbusCommandReadInputRegisters;
            }
        }
        public List<string> SendCommandTiList { get; set; }
        /// <summary>
        /// Stores an index into SendCommandTiList, not the Modbus function code itself.
        /// </summary>
        public byte SendCommandTi
        {
            get => _sendCommandTi;
            set
            {
                _sendCommandTi = value;
                UpdateSendCommandTi();
            }
        }
        public void UpdateSendCommandTi()
        {
            OnPropertyChanged("SendCommandTi");
            OnPropertyChanged("SendCommandTiToolTip");
            UpdateParametersName();
        }

        public string SendCommandTsDescription => Localization.Source;
        public string SendCommandTsToolTip
        {
            get
            {
                // Values 0-3 match the entries of SendCommandTsList, which are function codes
                // 01-04; any other value gives an empty tooltip.
                switch (SendCommandTs)
                {
                    case 0: return Localization.ModbusCommandReadCoilStatus;
                    case 1: return Localization.ModbusCommandReadDiscreteInputs;
                    case 2: return Localization.ModbusCommandReadHoldingRegisters;
                    case 3: return Localization.ModbusCommandReadInputRegisters;
                    default: return "";
                }
            }
        }
        public List<string> SendCommandTsList { get; set; }
        /// <summary>
        /// Index into SendCommandTsList; values 2 and 3 switch GetParameterName to bit-in-register
        /// naming, so the setter renames the parameters.
        /// </summary>
        public byte SendCommandTs
        {
            get => _sendCommandTs;
            set
            {
                _sendCommandTs = value;
                UpdateSendCommandTs();
            }
        }
        public void UpdateSendCommandTs()
        {
            OnPropertyChanged("SendCommandTs");
            OnPropertyChanged("SendCommandTsToolTip");
            UpdateParametersName();
        }

        public string DoubleRegisterTiDescription => Localization.RegisterType;
        public string DoubleRegisterTiToolTip
        {
            get => DoubleRegisterTi != 0 ? Localization.ModbusRegisterDoubleType : Localization.ModbusRegisterSingleType;
        }
        public List<string> DoubleRegisterTiList { get; set; }
        /// <summary>
        /// Index into DoubleRegisterTiList; only the value 1 changes the address step in names,
        /// while the tooltip treats any nonzero value as double.
        /// </summary>
        public byte DoubleRegisterTi
        {
            get => _doubleRegisterTi;
            set
            {                
                _doubleRegisterTi = value;
                UpdateDoubleRegisterTi();
            }
        }
        /// <summary>
        /// Switching width swaps the order list and may change the clamped RegisterOrderTi, so both
        /// are re-raised along with the names.
        /// </summary>
        public void UpdateDoubleRegisterTi()
        {
            OnPropertyChanged("DoubleRegisterTi");
            OnPropertyChanged("DoubleRegisterTiToolTip");
            OnPropertyChanged("RegisterOrderTiList");
            OnPropertyChanged("RegisterOrderTi");
            UpdateParametersName();
        }

        public string RegisterOrderTiDescription => Localization.ModbusDoubleRegisterOrderDescription;
        /// <summary>
        /// Indexes the current order list with the clamped RegisterOrderTi, so it stays in range
        /// after a width switch.
        /// </summary>
        public string RegisterOrderTiToolTip => string.Format("{0} - {1}", Localization.ModbusDoubleRegisterOrderDescription, RegisterOrderTiList[RegisterOrderTi]);
        public List<string> RegisterSingleOrderTiList { get; set; }
        public List<string> RegisterDoubleOrderTiList { get; set; }
        /// <summary>
        /// Four byte orders for double registers, two for single ones.
        /// </summary>
        public List<string> RegisterOrderTiList
        {
            get => DoubleRegisterTi != 0 ? RegisterDoubleOrderTiList : RegisterSingleOrderTiList;            
        }

        public byte RegisterOrderTi
        {
            // Clamps to the last valid index of the current list. Example: 3 stored from the
            // double list reads as 1 once the single list (2 entries) is active; the stored value
            // itself is kept.
            get => _registerOrderTi >= RegisterOrderTiList.Count ? (byte)(RegisterOrderTiList.Count - 1) : _registerOrderTi;
            set
            {
                _registerOrderTi = value;
                UpdateRegisterOrderTi();
            }
        }
        public void UpdateRegisterOrderTi()
        {
            OnPropertyChanged("RegisterOrderTi");
            OnPropertyChanged("RegisterOrderTiToolTip");
            UpdateParametersName();
        }


        /// <summary>
        /// Parameters owned by this request in address order; the device adds them in this order to
        /// its own Parameters.
        /// </summary>
        public List<ParameterAddress> ParametersList { get; set; }

        /// <summary>
        /// The fields must be set first, because the StartAddress and ParametersCount setters at
        /// the end use _device, and ParametersList must exist before them. The ParametersCount
        /// setter creates the first parameter and asks the device to rebuild, but the request is
        /// not yet in RequestList at that point.
        /// </summary>
        public ModbusNewRequest(int index, ModbusNewRequestTypeEnum type, ModbusNewDevice device, Encs3mV2ViewModel viewModel)
        {
            _index = index;
            _viewModel = viewModel;
            _device = device;
            _type = type;

            SendCommandTiList = new List<string>
            {
                "03 " + Localization.ModbusHoldingRegisters,
                "04 " + Localization.InputRegisters
            };

            SendCommandTsList = new List<string>
            {
                "01 " + Localization.FlagsRegisters,
                "02 " + Localization.DiscreteInput,
                "03 " + Localization.ModbusHoldingRegisters,
                "04 " + Localization.InputRegisters
            };

            DoubleRegisterTiList = new List<string>
            {
                Localization.ModbusRegisterSingleType,
                Localization.ModbusRegisterDoubleType
            };

            RegisterDoubleOrderTiList = new List<string>
            {
                "4-3-2-1", "3-4-1-2", "2-1-4-3", "1-2-3-4"
            };

            RegisterSingleOrderTiList = new List<string>
            {
                "2-1", "1-2"
            };

            ParametersList = new List<ParameterAddress>();
            
            // With an empty list this only raises notifications; ParametersCount then creates one
            // parameter named from address 1.
            StartAddress = 1;
            ParametersCount = 1;
        }

        /// <summary>
        /// Renames every parameter in place with its current position, keeping the same
        /// ParameterAddress objects.
        /// </summary>
        public void UpdateParametersName()
        {
            for (int i = 0; i < ParametersList.Count; i++)
            {
                ParametersList[i].SetAddressName(GetParameterName(i));
                ParametersList[i].UpdateAddressName();
            }
        }

        /// <summary>
        /// Called after any insert or removal so the one-based Index shown matches the position in
        /// RequestList.
        /// </summary>
        public void SetIndex(int index)
        {
            _index = index;
            OnPropertyChanged("Index");
        }

        /// <summary>
        /// ParametersCount is copied first so the entries exist; each later setter renames them.
        /// The count is capped again against this request's own device totals, so it can come out
        /// smaller than the source's.
        /// </summary>
        public void Copy(ModbusNewRequest request)
        {
            ParametersCount = request.ParametersCount;
            StartAddress = request.StartAddress;
            SendCommandTi = request.SendCommandTi;
            SendCommandTs = request.SendCommandTs;
            DoubleRegisterTi = request.DoubleRegisterTi;
            RegisterOrderTi = request.RegisterOrderTi;
        }
    }
    /// <summary>
    /// Modbus device whose Ts and Ti parameters come from a user-edited list of requests, while Tu,
    /// Sp and the poll-state parameter are kept directly in Parameters.
    /// </summary>
    public class ModbusNewDevice : Device
    {
        /// <summary>
        /// Holds the selection removed by the last RemoveRequestFunction call.
        /// </summary>
        List<ModbusNewRequest> _removeRequestList;
        /// <summary>
        /// Index into TuTypeList; value 1 (two addresses) enables the Tu mode and inverse options.
        /// </summary>
        byte _tuType;
        bool _tuMode;
        byte _tuInverse;
        /// <summary>
        /// Index into ProtocolTypeList: 0 is RTU, 1 is TCP.
        /// </summary>
        byte _protocolType;

        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.ModbusNew;
        public override TypePollingProtocolEnum Protocol => TypePollingProtocolEnum.MODBUS;
        public override bool ModbusNewSettingsAvailable => true;
        public override bool IsHasGroups => false;
        public override bool IsTcpAvailable => true;
        public override bool CanSetTuAddress => true;
        public override bool CanSetSpAddress => true;
        public override bool TuAddressCommentAvailable => true;

        /// <summary>
        /// Visible only when the feature is available for the view-model, no requests exist yet,
        /// and DisableTsOprosa is off.
        /// </summary>
        public override Visibility DisableTsOprosaCommentVisibility
        {
            get
            {
                if (!Encs3mV2Features.DeviceDisableTsOprosaAvailability(_viewModel))
                    return Visibility.Collapsed;

                if (RequestList.Count != 0)
                    return Visibility.Collapsed;

                if (DisableTsOprosa)
                    return Visibility.Collapsed;

                return Visibility.Visible;
            }
        }
        public string DisableTsOprosaComment => Localization.DisableTsStatusPropertyComment;
        public string DisableTsOprosaCommentToolTip => Localization.DisableTsStatusPropertyFullComment;
       /// <summary>
       /// DisableTsOprosaCommentVisibility depends on DisableTsOprosa, so it is re-raised here.
       /// </summary>
       public override void UpdateDisableTsOprosa()
        {
            base.UpdateDisableTsOprosa();
            OnPropertyChanged("DisableTsOprosaCommentVisibility");
        }

        //Запросы
        public ObservableCollection<ModbusNewRequest> RequestList { get; set; }
        public ObservableCollection<ContextMenuItem> RequestContextMenuItems { get; set; }

        //При запуске программы _numTU и _numSp устанавливаются в 0 (мин.значение), что в этих переменных содержатся 0 при создании устройства
        //Кол-во ТУ устанавливается видимым только в версии поддерживающей параметр (устанавливается значением из устройства)
        public override Visibility NumTuVisibility => Encs3mV2Features.ModbusDeviceNumTuVisibility(_viewModel);
        /// <summary>
        /// Values above 2048 are clamped. The count is stored first, then Tu parameters are added
        /// or removed to match, then both count properties are notified.
        /// </summary>
        public override ushort NumTu
        {
            get => _numTU;
            set
            {
                if (value > 2048)
                    value = 2048;

                SetNumTuWithoutUpdate(value);
                UpdateDynamicParameters(_numTU, ParameterTypeEnum.Tu);
                OnPropertyChanged(nameof(NumTu));
                OnPropertyChanged(nameof(NumTuString));
            }
        }
        //Описание для Sp
        public override string SpDescription { get => Localization.WriteToRegister; }

        //Кол-во Sp устанавливается видимым только в версии поддерживающей параметр (устанавливается значением из устройства)
        public override Visibility NumSpVisibility => Encs3mV2Features.ModbusDeviceSpSettingsVisibility(_viewModel);
        /// <summary>
        /// Same pattern as NumTu, clamped to 256 and resizing the Sp parameters.
        /// </summary>
        public override ushort NumSp
        {
            get => _numSp;
            set
            {
                if (value > 256)
                    value = 256;

                SetNumSpWithoutUpdate(value);
                UpdateDynamicParameters(_numSp, ParameterTypeEnum.Sp);
                OnPropertyChanged(nameof(NumSp));
                OnPropertyChanged(nameof(NumSpString));
            }
        }

        public Visibility ModbusTuSettingsVisibility => Encs3mV2Features.ModbusDeviceTuSettingsVisibility(_viewModel);
        public ObservableCollection<String> TuTypeList { get; set; }
        public byte TuType
        {
            get { return _tuType; }
            set { _tuType = value; UpdateTuType(); }
        }
        public string TuTypeDescription => Localization.ModbusTuTypePropertyDescription;
        public string TuTypeToolTip => TuTypeDescription;
        /// <summary>
        /// The Tu mode and inverse controls show only for TuType 1, so their visibility is
        /// re-raised; Tu address names are refreshed as well.
        /// </summary>
        private void UpdateTuType()
        {
            OnPropertyChanged("TuType");
            OnPropertyChanged("ModbusTuModeVisibility");
            OnPropertyChanged("ModbusTuInverseVisibility");
            Parameters.Where(p => p.IsTu).ForEach(p => p.UpdateAddressName());
        }

        public Visibility ModbusTuModeVisibility
        {
            get
            {
                // TuType 1 is the second entry of TuTypeList, the two-address option.
                if (TuType != 1) // 1 - Два регистра. Нет сигнала подтверждения
                    return Visibility.Collapsed;
                else
                    return Visibility.Visible;
            }
        }

        public bool TuMode
        {
            get { return _tuMode; }
            set { _tuMode = value; OnPropertyChanged("TuMode"); }
        }
        public string TuModeDescription => Localization.WithReturnState;
        public string TuModeToolTip => TuModeDescription;



        public Visibility ModbusTuInverseVisibility
        {
            get
            {
                if (TuType != 1) // 1 - Два регистра. Нет сигнала подтверждения
                    return Visibility.Collapsed;
                else
                    return Visibility.Visible;
            }
        }
        public ObservableCollection<string> TuInverseList { get; set; }
        public byte TuInverse
        {
            get { return _tuInverse; }
            set { _tuInverse = value; UpdateTuInverse(); }
        }
        public string TuInverseDescription => Localization.AddressingOrder;
        public string TuInverseToolTip => TuInverseDescription;
        /// <summary>
        /// Changing the addressing order also changes how Tu addresses are named, so every Tu
        /// parameter is renamed.
        /// </summary>
        private void UpdateTuInverse()
        {
            OnPropertyChanged("TuInverse");
            Parameters.Where(p => p.IsTu).ForEach(p => p.UpdateAddressName());
        }

        public override bool ModbusProtocolTypeAvailable => Encs3mV2Features.Device_ModbusNew_ProtocolTypeIsSupport(_viewModel, this);
        public List<String> ProtocolTypeList { get; set; }
        public byte ProtocolType
        {
            get { return _protocolType; }
            set { _protocolType = value; UpdateProtocolType(); }
        }
        public string ProtocolTypeDescription => Localization.Protocol;
        public string ProtocolTypeToolTip => ProtocolTypeDescription;
        private void UpdateProtocolType()
        {
            OnPropertyChanged("ProtocolType");
        }
        /// <summary>
        /// ModbusProtocolTypeAvailable is checked with this device as an argument, so a port change
        /// re-raises it.
        /// </summary>
        public override void UpdatePort()
        {
            base.UpdatePort();
            OnPropertyChanged("ModbusProtocolTypeAvailable");           
        }
        /// <summary>
        /// Commands are created before the context menu items that hold them. The Parameters
        /// collection starts with only the poll-state entry, which UpdateParameters keeps after the
        /// Ts and Ti entries.
        /// </summary>
        public ModbusNewDevice(Encs3mV2ViewModel viewModel) : base(viewModel)
        {
            RequestList = new ObservableCollection<ModbusNewRequest>();

            // RequestList.Count at click time becomes the new request's zero-based index, placing
            // it at the end.
            AddRequestTsCommand = new EnsCommon.DelegateCommand(a => AddRequestFunction(new ModbusNewRequest(RequestList.Count, ModbusNewRequestTypeEnum.Ts, this, viewModel)), p => CanAddRequestTs());
            AddRequestTiCommand = new EnsCommon.DelegateCommand(a => AddRequestFunction(new ModbusNewRequest(RequestList.Count, ModbusNewRequestTypeEnum.Ti, this, viewModel)), p => CanAddRequestTi());
            RemoveRequestCommand = new EnsCommon.DelegateCommand(a => RemoveRequestFunction(), p => CanRemoveRequestDevices());

            RequestContextMenuItems = new ObservableCollection<ContextMenuItem>();
            ContextMenuItem addContextItem = new ContextMenuItem(Localization.Add);
            addContextItem.Items.Add(new ContextMenuItem(Localization.Ts, AddRequestTsCommand));
            addContextItem.Items.Add(new ContextMenuItem(Localization.Ti, AddRequestTiCommand));
            RequestContextMenuItems.Add(addContextItem);
            RequestContextMenuItems.Add(new ContextMenuItem(Localization.Remove, RemoveRequestCommand));


            TuTypeList = new ObservableCollection<string>();
            TuTypeList.Add(Localization.AtOneAddress);
            TuTypeList.Add(Localization.AtTwoAddress);
            TuInverseList = new ObservableCollection<string>();
            TuInverseList.Add("OFF/ON");
            TuInverseList.Add("ON/OFF");

            ProtocolTypeList = new List<string>();
            ProtocolTypeList.Add("Modbus RTU");
            ProtocolTypeList.Add("Modbus TCP");

            //Параметры устройства
            Parameters = new ObservableCollection<ParameterAddress>()
            {
                //Состояние опроса - унифицировано EN-539;
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel)
            };

            Init();

            // Index 1 of ProtocolTypeList is "Modbus TCP".
            ProtocolType = 1; //По умолчанию TCP
        }

        /// <summary>
        /// Makes the UI re-query CanExecute; needed whenever requests or their counts change, since
        /// the add limits depend on parameter totals.
        /// </summary>
        public void UpdateRequestContextMenu()
        {
            AddRequestTsCommand.RaiseCanExecuteChanged();
            AddRequestTiCommand.RaiseCanExecuteChanged();
            RemoveRequestCommand.RaiseCanExecuteChanged();
        }

        //Add request command
        public EnsCommon.DelegateCommand AddRequestTsCommand { get; set; }
        public EnsCommon.DelegateCommand AddRequestTiCommand { get; set; }        
        /// <summary>
        /// Counts the parameters of every Ts request. Each new request brings at least one
        /// parameter, so adding is allowed only while the total is below 64.
        /// </summary>
        public bool CanAddRequestTs()
        {
            List<ParameterAddress> ts = RequestList.Where(x => x.Type == ModbusNewRequestTypeEnum.Ts).SelectMany(x => x.ParametersList).ToList();
            return ts.Count < 64;
        }
        /// <summary>
        /// Same rule for Ti requests.
        /// </summary>
        public bool CanAddRequestTi()
        {
            List<ParameterAddress> ts = RequestList.Where(x => x.Type == ModbusNewRequestTypeEnum.Ti).SelectMany(x => x.ParametersList).ToList();
            return ts.Count < 64;
        }

        /// <summary>
        /// After appending, every request is renumbered from its position, then Parameters is
        /// rebuilt so the new request's parameters appear.
        /// </summary>
        private void AddRequestFunction(ModbusNewRequest request)
        {
            RequestList.Add(request);
            foreach (ModbusNewRequest deviceRequest in RequestList)
            {
                deviceRequest.SetIndex(RequestList.IndexOf(deviceRequest));
            }            
            UpdateParameters();
            UpdateRequestContextMenu();
        }

        //Remove request command
        public EnsCommon.DelegateCommand RemoveRequestCommand { get; set; }
        /// <summary>
        /// Enabled whenever at least one request exists.
        /// </summary>
        private bool CanRemoveRequestDevices() // Проверка доступности команды
        {
            return RequestList.Count >= 1;
        }

        /// <summary>
        /// Keeps only the selected requests that are in RequestList, in RequestList order rather
        /// than selection order.
        /// </summary>
        private List<ModbusNewRequest> SortSelectRequestList(List<ModbusNewRequest> requestTsList)
        {
            return RequestList.Where(d => requestTsList.Contains(d)).ToList();
        }

        /// <summary>
        /// The command's sender is read as a list of selected requests; a null sender does nothing.
        /// Survivors are renumbered and the parameters rebuilt.
        /// </summary>
        private void RemoveRequestFunction()
        {
            System.Collections.IList list = (System.Collections.IList)RemoveRequestCommand.sender;
            if (list == null)
                return;

            _removeRequestList = (SortSelectRequestList(list.Cast<ModbusNewRequest>().ToList()));

            foreach (ModbusNewRequest request in _removeRequestList)
            {
                RequestList.Remove(request);
            }

            foreach (ModbusNewRequest deviceRequest in RequestList)
            {
                deviceRequest.SetIndex(RequestList.IndexOf(deviceRequest));
            }

            UpdateParameters();
            UpdateRequestContextMenu();
        }

        /// <summary>
        /// Raises the version-dependent visibility properties so bound controls re-evaluate them.
        /// </summary>
        public override void UpdateVersion()
        {
            OnPropertyChanged("StartAdrTuVisibility");
            OnPropertyChanged("DisableTsOprosaCommentVisibility");
            OnPropertyChanged("NumTuVisibility");
            OnPropertyChanged("ModbusSendCommandTsVisibility");
            OnPropertyChanged("ModbusTuSettingsVisibility");
        }

        /// <summary>
        /// Copies the Tu and Sp counts through the non-updating setters, so no parameters are
        /// resized here.
        /// </summary>
        public override void CopyNumParameters(Device device)
        {
            SetNumTuWithoutUpdate(device.NumTu);
            SetNumSpWithoutUpdate(device.NumSp);            
        }

        /// <summary>
        /// The source must be a ModbusNewDevice, or the cast throws InvalidCastException. Each
        /// source request is recreated as Ts or Ti by its base type, copied, then appended after
        /// existing requests; the Tu and protocol settings are copied last.
        /// </summary>
        public override void CopySpecific(Device device)
        {
            ModbusNewDevice modbusDevice = (ModbusNewDevice)device;            
            foreach (ModbusNewRequest request in modbusDevice.RequestList)
            {                
                if (request.IsDI)
                {
                    ModbusNewRequest newRequest = new ModbusNewRequest(RequestList.Count, ModbusNewRequestTypeEnum.Ts, this, _viewModel);
                    newRequest.Copy(request);
                    AddRequestFunction(newRequest);
                }
                if (request.IsAI)
                {
                    ModbusNewRequest newRequest = new ModbusNewRequest(RequestList.Count, ModbusNewRequestTypeEnum.Ti, this, _viewModel);
                    newRequest.Copy(request);
                    AddRequestFunction(newRequest);
                }
            }

            TuType = modbusDevice.TuType;
            TuMode = modbusDevice.TuMode;
            TuInverse = modbusDevice.TuInverse;
            ProtocolType = modbusDevice.ProtocolType;
        }

        /// <summary>
        /// Rebuilds Parameters in a fixed order: all Ts from Ts requests in request order, then all
        /// Ti, then every other entry kept from before (poll state, Tu, Sp). The existing
        /// ParameterAddress objects are reused. Init is called again on the result, and dependent
        /// visibilities are re-raised.
        /// </summary>
        public override void UpdateParameters()
        {
            //Формирование параметров для устройства            
            List<ParameterAddress> otherParameters = Parameters.Where(x => x.ParameterType != ParameterTypeEnum.Ts && x.ParameterType != ParameterTypeEnum.Ti).ToList(); ;
            // The non-Ts/Ti entries were saved just before, so clearing loses none of them.
            Parameters.Clear();
            List<ParameterAddress> TSList = RequestList.Where(x => x.Type == ModbusNewRequestTypeEnum.Ts).SelectMany(x => x.ParametersList).ToList();
            List<ParameterAddress> TIList = RequestList.Where(x => x.Type == ModbusNewRequestTypeEnum.Ti).SelectMany(x => x.ParametersList).ToList();
            foreach (ParameterAddress parameterAddress in TSList)
            {
                Parameters.Add(parameterAddress);
            }
            foreach (ParameterAddress parameterAddress in TIList)
            {
                Parameters.Add(parameterAddress);
            }
            foreach (ParameterAddress parameterAddress in otherParameters)
            {
                Parameters.Add(parameterAddress);
            }
            Init();

            OnPropertyChanged("TsVisibility");
            OnPropertyChanged("TiVisibility");
            OnPropertyChanged("DisableTsOprosaCommentVisibility");

            // Ends the rebuild by telling listeners the parameter set changed.
            NotifyUpdateParameters();
        }
    }
}
