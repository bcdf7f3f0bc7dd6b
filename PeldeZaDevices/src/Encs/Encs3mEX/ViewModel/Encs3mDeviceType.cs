/*
 * Holds view models for two kinds of polled device. ModbusNewRequest describes one Modbus read
 * request, either discrete (Ts) or analog (Ti), and owns one ParameterAddress per signal it reads.
 * ModbusNewDevice keeps an observable list of such requests and offers add and remove commands for
 * them. Whenever a request's count or the request set changes, the device rebuilds its flat
 * Parameters collection from every request's list, and the request's address, command and register
 * settings rename its parameters through GetParameterName. SnmpDevice is a simpler device that
 * carries a community string and up to 64 Ti parameters.
 */
using PeldeZa.Extensions;
using PeldeZa.Encs.Common;
using EnsCommon;
using Connection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Markup;
using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    /// <summary>
    /// One Modbus read request inside a ModbusNewDevice. It owns ParametersList, and each setting
    /// change either resizes that list (count) or renames its entries (address, command, register
    /// layout).
    /// </summary>
    public class ModbusNewRequest : NotifyPropertyChanged
    {
        /// <summary>
        /// Handed to every ParameterAddress this request creates.
        /// </summary>
        private Encs3mEXViewModel _viewModel;
        /// <summary>
        /// Owning device; its Parameters and RequestList are read to enforce the per-type limit of
        /// 64 and are rebuilt after this request's list changes.
        /// </summary>
        private ModbusNewDevice _device;
        /// <summary>
        /// Zero-based position in the device's RequestList, kept current by SetIndex after requests
        /// are added or removed.
        /// </summary>
        private int _index;
        public int Index
        {
            // Shown one-based, so the first request in the list displays as 1.
            get { return _index + 1; }
        }

        /// <summary>
        /// Fixed at construction; Copy does not change it, so callers must create a request of the
        /// matching type before copying into it.
        /// </summary>
        private ModbusNewRequestTypeEnum _type;
        public ModbusNewRequestTypeEnum Type
        {
            get { return _type; }
        }

        public ParameterTypeEnum BaseType
        {
            get
            {
                // Any enum value other than Ts or Ti falls back to Ts, so BaseType is always one
                // of those two.
                switch (Type)
                {
                    case ModbusNewRequestTypeEnum.Ts:
                        return ParameterTypeEnum.Ts;
                    case ModbusNewRequestTypeEnum.Ti:
                        return ParameterTypeEnum.Ti;
                    default:
                        return ParameterTypeEnum.Ts;
                }
            }
        }

        public bool IsDI
        {
            // IsDI and IsAI derive from the same BaseType, so exactly one of them is true for any
            // request.
            get { return BaseType == ParameterTypeEnum.Ts;}
        }

        public bool IsAI
        {
            get { return BaseType == ParameterTypeEnum.Ti; }
        }

        public string Name
        {
            get
            {
                switch (Type)
                {
                    case ModbusNewRequestTypeEnum.Ts:
                        return Properties.Localization.Ts;
                    case ModbusNewRequestTypeEnum.Ti:
                        return Properties.Localization.Ti;
                    default:
                        return Properties.Localization.Ts;
                }
            }
        }

        private byte _parametersCount;
        public byte ParametersCount
        {
            get
            {
                // Never reads below 1, so a zero backing value (the state before the constructor's
                // first assignment) still reports one parameter.
                return (byte)(_parametersCount >= 1 ? _parametersCount : 1);
            }
            set
            {
                // Caps the input at 64, then caps it again so that this request plus the device's
                // other parameters of the same base type stay within 64.
                byte parametersCount = value > 64 ? (byte)64 : value;
                // Counts device parameters of this base type and subtracts this request's current
                // backing count, leaving what the other requests hold. It must run before the
                // backing field is overwritten on the next line. Example: the device holds 50 Ts,
                // of which this request has 10, so 40 belong to others; asking for 30 gives 40 +
                // 30 > 64, and the count becomes 24.
                var tsCount = (this._device.Parameters.Count(x => x.ParameterType == BaseType)) - _parametersCount;
                _parametersCount = parametersCount;
                if ((tsCount + parametersCount) > 64)
                {
                    _parametersCount = (byte)(64 - tsCount);
                }
                // Resizes ParametersList and has the device rebuild its Parameters before the menu
                // refresh, because the add commands' CanExecute counts those lists.
                UpdateParametersCount();

                _device.UpdateRequestContextMenu();
            }
        }
        public virtual string ParametersCountString
        {
            get { return ParametersCount.ToString(); }
            set
            {
                // The current count is passed in along with the text. The result then goes through
                // the clamping setter above, and the list and notifications are refreshed once
                // more.
                ParametersCount = InputValueValidator.ConvertToByteValid(value, ParametersCount);
                UpdateParametersCount();
            }
        }

        /// <summary>
        /// Brings ParametersList to the effective ParametersCount, rebuilds the device's flat
        /// Parameters, and notifies both count properties so bound fields show any clamped value.
        /// </summary>
        public void UpdateParametersCount()
        {
            byte requestCount = 0;
            foreach (var request in _device.RequestList)
            {
                requestCount += request.ParametersCount;
            }
            UpdateDynamicParametersWithoutUpdate(ParametersList, this.ParametersCount, this.Type, this.BaseType);
            _device.UpdateParameters();

            OnPropertyChanged(nameof(ParametersCount));
            OnPropertyChanged(nameof(ParametersCountString));
        }
        /// <summary>
        /// Builds a display name from the base name, the decimal register (padded to two digits)
        /// and the same register in upper-case hex. Example: StartAddress 1, index 9 gives
        /// "&lt;Name&gt; 10 (0x0A)". The two branches below override this default when the register
        /// layout differs.
        /// </summary>
        public string GetParameterName(int index)
        {
            var baseSignalName = Name;
            var registerAddress = (StartAddress + index).ToString().PadLeft(2, '0');
            var enter = $"0x{Convert.ToString((StartAddress + index), 16).PadLeft(2, '0').ToUpper()}";
            var name = $"{baseSignalName} {registerAddress} ({enter})";

            // For Ts read with SendCommandTs 2 or 3 (functions 03/04 in SendCommandTsList), 16
            // signals share one register and the bit number is appended. Example: StartAddress 1,
            // index 17 gives register 2, bit 1: "<Name> 02 (0x02) 01".
            if (BaseType == ParameterTypeEnum.Ts && (SendCommandTs == 2  || SendCommandTs == 3))
            {
                registerAddress = (StartAddress + index / 16).ToString().PadLeft(2, '0');
                enter = $"0x{Convert.ToString((StartAddress + index / 16), 16).PadLeft(2, '0').ToUpper()}";
                var bitNumber = (index % 16).ToString().PadLeft(2, '0');
                name = $"{baseSignalName} {registerAddress} ({enter}) {bitNumber}";
            }
            // A double-register Ti value spans two registers, so the address steps by 2. Example:
            // StartAddress 1, index 3 gives "<Name> 07 (0x07)".
            if (BaseType == ParameterTypeEnum.Ti && DoubleRegisterTi == 1)
            {
                registerAddress = (StartAddress + index * 2).ToString().PadLeft(2, '0');
                enter = $"0x{Convert.ToString((StartAddress + index * 2), 16).PadLeft(2, '0').ToUpper()}";
                name = $"{baseSignalName} {registerAddress} ({enter})";
            }

            return name;
        }

        /// <summary>
        /// Grows or shrinks List to num entries and leaves it to the caller to rebuild the device's
        /// Parameters. New entries are named by their final position (count + i) and passed through
        /// the device's ParameterInit before being appended.
        /// </summary>
        public void UpdateDynamicParametersWithoutUpdate(List<ParameterAddress> List, ushort num, ModbusNewRequestTypeEnum type, ParameterTypeEnum baseType)
        {
            var count = List.Count;
            if (num > count)
            {
                // Only the missing entries are created, so existing parameters and their settings
                // are kept when the count grows.
                var n = num - count;
                for (var i = 0; i < n; i++)
                {
                    var name = this.GetParameterName(i);
                    if (string.IsNullOrEmpty(name))
                    {
                        name = this.Name;
                    }
                    var p = new ParameterAddress($"{GetParameterName(count + i)}", baseType, _device, _viewModel);
                    _device.ParameterInit(p);
                    List.Add(p);
                }
                return;
            }
            if (num < count)
            {
                // Shrinking removes from the tail: count - n equals num, and each pass removes the
                // entry at that position until num remain. Example: 5 entries and num 2 remove
                // index 2 three times, leaving the first two.
                var n = count - num;
                for (int i = 0; i < n; i++)
                {
                    if (count - n < List.Count)
                    {
                        List.RemoveAt(count - n);
                    }
                    else
                    {
                        // Falls back to removing the last entry if the target position is already
                        // past the end.
                        List.RemoveAt(List.Count - 1);
                    }
                }
            }
        }

        private ushort _startAddress;
        public ushort StartAddress
        {
            get { return _startAddress; }
            set
            {
                // Every parameter name includes the register address, so a new start address
                // renames the whole list.
                _startAddress = value;
                UpdateStartAddress();
            }
        }

        public virtual string StartAddressString
        {
            get
            {
                return StartAddress.ToString();
            }
            set
            {
                // The current StartAddress is passed in along with the text, and the result is
                // assigned through the property so that renaming runs.
                StartAddress = InputValueValidator.ConvertToUint16Valid(value, StartAddress);
            }
        }

        public void UpdateStartAddress()
        {
            OnPropertyChanged(nameof(StartAddress));
            OnPropertyChanged(nameof(StartAddressString));
            UpdateParametersName();
        }

        public string SendCommandTiDescription
        {
            get { return Properties.Localization.Source; }
        }
        public string SendCommandTiToolTip
        {
            get
            {
                // SendCommandTi is an index into SendCommandTiList: 0 is function 03 (holding
                // registers), and any other value shows the input-register text.
                return (SendCommandTi == 0) ? Properties.Localization.ModbusCommandReadHoldingRegisters : Properties.Localization.ModbusCommandReadInputRegisters;
            }
        }
        public List<string> SendCommandTiList { get; set; }

        private byte _sendCommandTi;
        public byte SendCommandTi
        {
            get { return _sendCommandTi; }
            set
            {
                _sendCommandTi = value;
                UpdateSendCommandTi();
            }
        }

        public void UpdateSendCommandTi()
        {
            OnPropertyChanged(nameof(SendCommandTi));
            OnPropertyChanged(nameof(SendCommandTiToolTip));
            UpdateParametersName();
        }

        public string SendCommandTsDescription
        {
            get { return Properties.Localization.Source; }
        }
        public string SendCommandTsToolTip
        {
            get
            {
                // SendCommandTs indexes SendCommandTsList: 0 to 3 match functions 01 to 04, and
                // any other value yields an empty tooltip.
                switch (SendCommandTs)
                {
                    case 0:
                        return Properties.Localization.ModbusCommandReadCoilStatus;
                    case 1:
                        return Properties.Localization.ModbusCommandReadDiscreteInputs;
                    case 2:
                        return Properties.Localization.ModbusCommandReadHoldingRegisters;
                    case 3:
                        return Properties.Localization.ModbusCommandReadInputRegisters;
                    default:
                        return "";
                }
            }
        }
        public List<string> SendCommandTsList { get; set; }

        private byte _sendCommandTs;
        public byte SendCommandTs
        {
            get { return _sendCommandTs; }
            set
            {
                _sendCommandTs = value;
                UpdateSendCommandTs();
            }
        }

        public void UpdateSendCommandTs()
        {
            OnPropertyChanged(nameof(SendCommandTs));
            OnPropertyChanged(nameof(SendCommandTsToolTip));
            // Switching between coil/discrete reads (0, 1) and register reads (2, 3) toggles the
            // per-bit naming in GetParameterName, so all names are rebuilt.
            UpdateParametersName();
        }

        public string DoubleRegisterTiDescription
        {
            get { return Properties.Localization.RegisterType; }
        }
        public string DoubleRegisterTiToolTip
        {
            get
            {
                // 0 means single register; any other value means double, matching
                // DoubleRegisterTiList order.
                return (DoubleRegisterTi == 0) ? Properties.Localization.ModbusRegisterSingleType : Properties.Localization.ModbusRegisterDoubleType;
            }
        }
        public List<string> DoubleRegisterTiList { get; set; }

        private byte _doubleRegisterTi;
        public byte DoubleRegisterTi
        {
            get { return _doubleRegisterTi; }
            set
            {
                _doubleRegisterTi = value;
                UpdateDoubleRegisterTi();
            }
        }

        public void UpdateDoubleRegisterTi()
        {
            OnPropertyChanged(nameof(DoubleRegisterTi));
            OnPropertyChanged(nameof(DoubleRegisterTiToolTip));
            // The available byte-order list depends on DoubleRegisterTi, and RegisterOrderTi is
            // clamped to that list, so both are re-raised.
            OnPropertyChanged(nameof(RegisterOrderTiList));
            OnPropertyChanged(nameof(RegisterOrderTi));
            UpdateParametersName();
        }

        public string RegisterOrderTiDescription
        {
            get { return Properties.Localization.ModbusDoubleRegisterOrderDescription; }
        }
        public string RegisterOrderTiToolTip
        {
            get
            {
                // Uses the clamped getter, so the index stays inside whichever list is current.
                return $"{Properties.Localization.ModbusDoubleRegisterOrderDescription} - {RegisterOrderTiList[RegisterOrderTi]}";
            }
        }
        public List<string> RegisterSingleOrderTiList { get; set; }
        public List<string> RegisterDoubleOrderTiList { get; set; }

        public List<string> RegisterOrderTiList
        {
            // Single-register mode offers the two-entry byte orders; any other DoubleRegisterTi
            // value offers the four-entry double-register orders.
            get { return (DoubleRegisterTi == 0) ? RegisterSingleOrderTiList : RegisterDoubleOrderTiList; }
        }

        private byte _registerOrderTi;
        public byte RegisterOrderTi
        {
            // The stored choice is left untouched and only the returned value is clamped to the
            // last index of the current list. Example: 3 picked in double mode reads as 1 in
            // single mode and returns to 3 when double mode is restored.
            get { return (byte)((_registerOrderTi < RegisterOrderTiList.Count) ? _registerOrderTi : (RegisterOrderTiList.Count - 1)); }
            set
            {
                _registerOrderTi = value;
                UpdateRegisterOrderTi();
            }
        }

        public void UpdateRegisterOrderTi()
        {
            OnPropertyChanged(nameof(RegisterOrderTi));
            OnPropertyChanged(nameof(RegisterOrderTiToolTip));
            UpdateParametersName();
        }

        public List<ParameterAddress> ParametersList { get; set; }

        /// <summary>
        /// Creates a request for the given device without adding it to RequestList; the add path
        /// (AddRequestFunction) inserts it and triggers the rebuild.
        /// </summary>
        public ModbusNewRequest(int index, ModbusNewRequestTypeEnum type, ModbusNewDevice device, Encs3mEXViewModel viewModel)
        {
            _index = index;
            _viewModel = viewModel;
            _device = device;
            _type = type;

            // These lists' order defines the meaning of the SendCommand byte values used by the
            // tooltips and GetParameterName.
            SendCommandTiList = new List<String>()
            {
                $"03 {Properties.Localization.ModbusHoldingRegisters}",
                $"04 {Properties.Localization.InputRegisters}"
            };

            SendCommandTsList = new List<String>()
            {
                $"01 {Properties.Localization.FlagsRegisters}",
                $"02 {Properties.Localization.DiscreteInput}",
                $"03 {Properties.Localization.ModbusHoldingRegisters}",
                $"04 {Properties.Localization.InputRegisters}"
            };

            DoubleRegisterTiList = new List<string>()
            {
                Properties.Localization.ModbusRegisterSingleType,
                Properties.Localization.ModbusRegisterDoubleType
            };

            RegisterDoubleOrderTiList = new List<string>()
            {
                "4-3-2-1",
                "3-4-1-2",
                "2-1-4-3",
                "1-2-3-4"
            };

            RegisterSingleOrderTiList = new List<string>()
            {
                "2-1",
                "1-2"
            };

            // Must exist before the StartAddress and ParametersCount assignments below, because
            // both walk or resize this list.
            ParametersList = new List<ParameterAddress>();

            // StartAddress is set before ParametersCount so that the first parameter created is
            // named from address 1.
            StartAddress = 1;
            // Creates the first parameter and calls the device's UpdateParameters. The request is
            // not yet in RequestList at this point, so its parameter reaches Parameters only when
            // the request is added.
            ParametersCount = 1;
        }
        public void UpdateParametersName()
        {
            // A name depends only on list position and the request's settings, so every entry is
            // recomputed and pushed to its parameter.
            for (int i = 0; i < ParametersList.Count; i++)
            {
                ParametersList[i].SetAddressName(GetParameterName(i));
                ParametersList[i].UpdateAddressName();
            }
        }

        public void SetIndex(int index)
        {
            _index = index;
            OnPropertyChanged(nameof(Index));
        }

        /// <summary>
        /// Count is copied first so the parameters exist. Each later setter renames them, so the
        /// final names reflect all copied settings. The count still passes through this device's 64
        /// limit.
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
    /// Modbus device whose Ts and Ti signals come from a user-edited list of read requests rather
    /// than plain counts. Tu and Sp counts are clamped and resized through the base class.
    /// </summary>
    public class ModbusNewDevice : Device
    {
        /// <summary>
        /// Holds the requests removed by the last remove command, in list order.
        /// </summary>
        private List<ModbusNewRequest> _removeRequestList;
        public override TypePollingDeviceEnum Type
        {
            get { return TypePollingDeviceEnum.ModbusNew; }
        }
        public override TypePollingProtocolEnum Protocol
        {
            get { return TypePollingProtocolEnum.MODBUS; }
        }
        public override bool ModbusNewSettingsAvailable
        {
            get { return true; }
        }
        public override bool IsHasGroups
        {
            get { return false; }
        }
        public override bool IsTcpAvailable
        {
            get { return true; }
        }
        public override bool CanSetTuAddress
        {
            get { return true; }
        }
        public override bool CanSetSpAddress
        {
            get { return true; }
        }
        public override bool TuAddressCommentAvailable
        {
            get { return true; }
        }
        /// <summary>
        /// Order here determines each request's Index and the order of Ts/Ti entries in Parameters.
        /// </summary>
        public ObservableCollection<ModbusNewRequest> RequestList { get; set; }
        public ObservableCollection<ContextMenuItem> RequestContextMenuItems { get; set; }
        public override Visibility NumTuVisibility
        {
            get { return Visibility.Visible; }
        }
        public override ushort NumTu
        {
            get
            {
                return _numTU;
            }
            set
            {
                // Tu count is capped at 2048 before being stored; UpdateDynamicParameters then
                // receives the stored count.
                if (value > 2048)
                {
                    value = 2048;
                }

                SetNumTuWithoutUpdate(value);
                UpdateDynamicParameters(_numTU, ParameterTypeEnum.Tu);

                OnPropertyChanged(nameof(NumTu));
                OnPropertyChanged(nameof(NumTuString));
            }
        }
        public override string SpDescription
        {
            get { return Properties.Localization.WriteToRegister; }
        }
        public override Visibility NumSpVisibility
        {
            get { return Visibility.Visible; }
        }
        public override ushort NumSp
        {
            get
            {
                return _numSp;
            }
            set
            {
                // Sp count is capped at 256 in the same way as Tu.
                if (value > 256)
                {
                    value = 256;
                }

                SetNumSpWithoutUpdate(value);
                UpdateDynamicParameters(_numSp, ParameterTypeEnum.Sp);

                OnPropertyChanged(nameof(NumSp));
                OnPropertyChanged(nameof(NumSpString));
            }
        }
        public Visibility ModbusTuSettingsVisibility
        {
            get { return Encs3mEXFeatures.ModbusDeviceTuSettingsVisibility(_viewModel); }
        }
        public ObservableCollection<string> TuTypeList { get; set; }

        private byte _tuType;
        public byte TuType
        {
            get { return _tuType; }
            set
            {
                _tuType = value;
                UpdateTuType();
            }
        }
        public string TuTypeDescription
        {
            get { return Properties.Localization.ModbusTuTypePropertyDescription; }
        }
        public string TuTypeToolTip
        {
            get { return TuTypeDescription; }
        }
        /// <summary>
        /// Mode and inverse options are shown only when TuType is 1 (the second TuTypeList entry,
        /// two addresses), and Tu parameter names are refreshed for the new type.
        /// </summary>
        private void UpdateTuType()
        {
            OnPropertyChanged(nameof(TuType));
            OnPropertyChanged(nameof(ModbusTuModeVisibility));
            OnPropertyChanged(nameof(ModbusTuInverseVisibility));
            Parameters.Where(p => p.IsTu).ForEach(p => { p.UpdateAddressName(); });
        }

        public Visibility ModbusTuModeVisibility
        {
            get { return ((TuType == 1) ? Visibility.Visible : Visibility.Collapsed); }
        }
        private bool _tuMode;
        public bool TuMode
        {
            get { return _tuMode; }
            set
            {
                _tuMode = value;
                OnPropertyChanged(nameof(TuMode));
            }
        }
        public string TuModeDescription
        {
            get { return Properties.Localization.WithReturnState; }
        }
        public string TuModeToolTip
        {
            get { return TuModeDescription; }
        }

        public Visibility ModbusTuInverseVisibility
        {
            get { return ((TuType == 1) ? Visibility.Visible : Visibility.Collapsed); }
        }
        public ObservableCollection<string> TuInverseList { get; set; }

        private byte _tuInverse;
        public byte TuInverse
        {
            get { return _tuInverse; }
            set
            {
                _tuInverse = value;
                UpdateTuInverse();
            }
        }
        public string TuInverseDescription
        {
            get { return Properties.Localization.AddressingOrder; }
        }
        public string TuInverseToolTip
        {
            get { return TuInverseDescription; }
        }
        /// <summary>
        /// Inversion affects how Tu addresses are shown, so every Tu parameter's name is refreshed.
        /// </summary>
        private void UpdateTuInverse()
        {
            OnPropertyChanged(nameof(TuInverse));
            Parameters.Where(p => p.IsTu).ForEach(p => { p.UpdateAddressName(); });
        }
        public override bool ModbusProtocolTypeAvailable
        {
            get { return Encs3mEXFeatures.Device_ModbusNew_ProtocolTypeIsSupport(_viewModel, this); }
        }
        public List<string> ProtocolTypeList { get; set; }

        private byte _protocolType;
        /// <summary>
        /// Index into ProtocolTypeList: 0 is "Modbus RTU", 1 is "Modbus TCP".
        /// </summary>
        public byte ProtocolType
        {
            get { return _protocolType; }
            set
            {
                _protocolType = value;
                UpdateTuInverse();
            }
        }
        public string ProtocolTypeDescription
        {
            get { return Properties.Localization.Protocol; }
        }
        public string ProtocolTypeToolTip
        {
            get { return ProtocolTypeDescription; }
        }
        private void UpdateProtocolType()
        {
            OnPropertyChanged(nameof(ProtocolType));
        }

        public override void UpdatePort()
        {
            base.UpdatePort();
            // Whether a protocol type can be chosen is decided by Encs3mEXFeatures for this
            // device, so it is re-raised after the port changes.
            OnPropertyChanged(nameof(ModbusProtocolTypeAvailable));
        }


        public ModbusNewDevice(Encs3mEXViewModel viewModel) : base(viewModel)
        {
            // Created before the commands, since their CanExecute delegates read it.
            RequestList = new ObservableCollection<ModbusNewRequest>();
            AddRequestTsCommand = new DelegateCommand(
                (a) => { AddRequestFunction(new ModbusNewRequest(RequestList.Count, ModbusNewRequestTypeEnum.Ts, this, viewModel)); },
                (p) => { return CanAddRequestTs(); }
            );
            AddRequestTiCommand = new DelegateCommand(
                (a) => { AddRequestFunction(new ModbusNewRequest(RequestList.Count, ModbusNewRequestTypeEnum.Ti, this, viewModel)); },
                (p) => { return CanAddRequestTi(); }
            );

            RemoveRequestCommand = new DelegateCommand(
                (a) => { RemoveRequestFunction(); },
                (p) => { return CanRemoveRequestDevices(); }
            );
            // Context menu: an Add submenu with Ts and Ti entries, plus Remove, bound to the three
            // commands above.
            RequestContextMenuItems = new ObservableCollection<ContextMenuItem>();
            var Add = new ContextMenuItem(Properties.Localization.Add);
            Add.Items.Add(new ContextMenuItem(Properties.Localization.Ts, AddRequestTsCommand));
            Add.Items.Add(new ContextMenuItem(Properties.Localization.Ti, AddRequestTiCommand));
            RequestContextMenuItems.Add(Add);
            RequestContextMenuItems.Add(new ContextMenuItem(Properties.Localization.Remove, RemoveRequestCommand));

            TuTypeList = new ObservableCollection<string>();
            TuTypeList.Add(Properties.Localization.AtOneAddress);
            TuTypeList.Add(Properties.Localization.AtTwoAddress);
            TuInverseList = new ObservableCollection<string>();
            TuInverseList.Add("OFF/ON");
            TuInverseList.Add("ON/OFF");

            ProtocolTypeList = new List<String>();
            ProtocolTypeList.Add("Modbus RTU");
            ProtocolTypeList.Add("Modbus TCP");

            // The device starts with a single TsOprosa parameter. It is not Ts or Ti, so
            // UpdateParameters keeps it after every rebuild.
            Parameters = new ObservableCollection<ParameterAddress>
            {
                new ParameterAddress(Properties.Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
            };
            Init();
            // Defaults to "Modbus TCP", index 1 in ProtocolTypeList.
            ProtocolType = 1;
        }

        /// <summary>
        /// The add and remove limits depend on parameter and request counts, so command
        /// availability is re-evaluated after any change to either.
        /// </summary>
        public void UpdateRequestContextMenu()
        {
            AddRequestTsCommand.RaiseCanExecuteChanged();
            AddRequestTiCommand.RaiseCanExecuteChanged();
            RemoveRequestCommand.RaiseCanExecuteChanged();
        }
        public DelegateCommand AddRequestTsCommand { get; set; }
        public DelegateCommand AddRequestTiCommand { get; set; }

        public bool CanAddRequestTs()
        {
            // Counts parameters across all Ts requests, not requests. Once they reach 64 no new Ts
            // request can be added, because each new request brings at least one parameter.
            return this.RequestList.Where(x => x.Type == ModbusNewRequestTypeEnum.Ts).SelectMany(x => x.ParametersList).ToList().Count < 64;
        }
        public bool CanAddRequestTi()
        {
            return this.RequestList.Where(x => x.Type == ModbusNewRequestTypeEnum.Ti).SelectMany(x => x.ParametersList).ToList().Count < 64;
        }

        /// <summary>
        /// Appends the request, renumbers every request from its list position, and rebuilds
        /// Parameters so the new request's parameters appear.
        /// </summary>
        private void AddRequestFunction(ModbusNewRequest request)
        {
            RequestList.Add(request);

            foreach (var r in RequestList)
            {
                r.SetIndex(RequestList.IndexOf(r));
            }

            UpdateParameters();
            UpdateRequestContextMenu();
        }

        public DelegateCommand RemoveRequestCommand { get; set; }

        private bool CanRemoveRequestDevices()
        {
            // Enabled whenever any request exists, regardless of what is selected.
            return RequestList.Count >= 1;
        }
        private List<ModbusNewRequest> SortSelectRequestList(List<ModbusNewRequest> requestTsList)
        {
            // Keeps only selected items that are in RequestList and returns them in list order
            // rather than selection order.
            return RequestList.Where(d => requestTsList.Contains(d)).ToList();
        }
        private void RemoveRequestFunction()
        {
            // The command's sender must be an IList of the selected requests; anything else makes
            // the command do nothing.
            if (!(RemoveRequestCommand.sender is System.Collections.IList selectedItems))
            {
                return;
            }

            _removeRequestList = SortSelectRequestList(selectedItems.Cast<ModbusNewRequest>().ToList());


            foreach (var tu in _removeRequestList)
            {
                RequestList.Remove(tu);
            }

            // Removal leaves gaps in the numbering, so each remaining request's index is reset to
            // its new position.
            foreach (var r in RequestList)
            {
                r.SetIndex(RequestList.IndexOf(r));
            }

            UpdateParameters();
            UpdateRequestContextMenu();
        }

        public override void UpdateVersion()
        {
            OnPropertyChanged(nameof(DisableTsOprosaCommentVisibility));
            OnPropertyChanged(nameof(NumTuVisibility));
            OnPropertyChanged(nameof(ModbusSendCommandTsVisibility));
            OnPropertyChanged(nameof(ModbusTuSettingsVisibility));
        }

        public override void CopyNumParameters(Device device)
        {
            // Copies the Tu and Sp counts without resizing their parameters.
            SetNumTuWithoutUpdate(device.NumTu);
            SetNumSpWithoutUpdate(device.NumSp);
        }
        public override void CopySpecific(Device device)
        {
            // Assumes the source is also a ModbusNewDevice; the cast throws otherwise.
            var deviceM = (ModbusNewDevice)device;

            // Each source request is recreated with its own type and appended through
            // AddRequestFunction, so indices, Parameters and command state are updated after every
            // copy.
            foreach (var request in deviceM.RequestList)
            {
                if (request.IsDI)
                {
                    var r = new ModbusNewRequest(RequestList.Count, ModbusNewRequestTypeEnum.Ts, this, _viewModel);
                    r.Copy(request);
                    AddRequestFunction(r);
                }
                if (request.IsAI)
                {
                    var r = new ModbusNewRequest(RequestList.Count, ModbusNewRequestTypeEnum.Ti, this, _viewModel);
                    r.Copy(request);
                    AddRequestFunction(r);
                }
            }

            TuType = deviceM.TuType;
            TuMode = deviceM.TuMode;
            TuInverse = deviceM.TuInverse;
        }
        public override void UpdateParameters()
        {
            // Keeps every entry that is neither Ts nor Ti (TsOprosa, Tu, Sp and so on); the Ts and
            // Ti entries are then rebuilt from the requests.
            var list = Parameters.Where(x => (x.ParameterType != ParameterTypeEnum.Ts && x.ParameterType != ParameterTypeEnum.Ti)).ToList();
            Parameters.Clear();

            // The rebuilt order is all Ts parameters in request order, then all Ti, then the kept
            // entries. The initial TsOprosa entry therefore ends up after the request signals.
            var Ts = this.RequestList.Where(x => x.Type == ModbusNewRequestTypeEnum.Ts).SelectMany(x => x.ParametersList).ToList();
            var Ti = this.RequestList.Where(x => x.Type == ModbusNewRequestTypeEnum.Ti).SelectMany(x => x.ParametersList).ToList();

            foreach (var item in Ts)
            {
                Parameters.Add(item);
            }

            foreach (var item in Ti)
            {
                Parameters.Add(item);
            }

            foreach (var item in list)
            {
                Parameters.Add(item);
            }
            Init();
            OnPropertyChanged(nameof(TsVisibility));
            OnPropertyChanged(nameof(TiVisibility));
            OnPropertyChanged(nameof(DisableTsOprosaCommentVisibility));
            NotifyUpdateParameters();
        }
    }
    /// <summary>
    /// SNMP-polled device without an address or reservation. It sets only a Ti count, a community
    /// and a version flag, and copies OIDs by position.
    /// </summary>
    public class SnmpDevice : Device
    {
        public override TypePollingDeviceEnum Type
        {
            get { return TypePollingDeviceEnum.Snmp; }
        }
        public override TypePollingProtocolEnum Protocol
        {
            get { return TypePollingProtocolEnum.SNMP; }
        }
        public override bool ReservingIsAvailable
        {
            get { return false; }
        }
        public override bool IsHasAddress
        {
            get { return false; }
        }
        public override bool IsTcpAvailable
        {
            get { return true; }
        }
        public override Visibility IpVisibility
        {
            get { return Encs3mEXFeatures.DeviceIpVisibility(_viewModel, this); }
        }
        public override Visibility NumTiVisibility
        {
            get { return Visibility.Visible; }
        }

        public override Visibility SnmpSettingVisibility
        {
            get { return Visibility.Visible; }
        }
        public bool SnmpVersion
        {
            get;
            set;
        }

        public override bool IsNumericDevice
        {
            get { return true; }
        }

        public override ushort NumTi
        {
            get
            {
                return _numTI;
            }
            set
            {
                // Ti count is capped at 64 before being stored and passed to
                // UpdateDynamicParameters.
                if (value > 64)
                {
                    value = 64;
                }
                SetNumTiWithoutUpdate(value);
                UpdateDynamicParameters(_numTI, ParameterTypeEnum.Ti);

                OnPropertyChanged(nameof(NumTi));
                OnPropertyChanged(nameof(NumTiString));
                OnPropertyChanged(nameof(TiVisibility));
            }
        }

        private string _community;
        public string Community
        {
            get { return _community; }
            set
            {
                // Stores at most the first 8 characters. Example: "publicXYZ" becomes "publicXY".
                _community = value.Length > 8 ? value.Substring(0, 8) : value;
                OnPropertyChanged(nameof(Community));
            }
        }

        public SnmpDevice(Encs3mEXViewModel viewModel) : base(viewModel)
        {
            // Starts with a single TsOprosa parameter before the base Init runs.
            Parameters = new ObservableCollection<ParameterAddress>
            {
                new ParameterAddress(Properties.Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
            };
            Init();
            // "public" is the conventional default SNMP community.
            Community = "public";
        }

        public override void UpdateVersion()
        {
            OnPropertyChanged(nameof(EnableSynchVisibility));
            OnPropertyChanged(nameof(AsduVisibility));

            // Port handling also depends on the version, so the port state is refreshed after the
            // visibility notifications.
            UpdatePort();
        }
        public override void Copy(Device device)
        {
            base.Copy(device);
            this.SnmpVersion = ((SnmpDevice)device).SnmpVersion;
            this.Community = ((SnmpDevice)device).Community;

            // OIDs are copied by position: wherever this device has an SnmpParameterAddress, the
            // source must have one at the same index, or the cast throws.
            for (int i = 0; i < Parameters.Count; i++)
            {
                if (Parameters[i] is SnmpParameterAddress)
                {
                    ((SnmpParameterAddress)Parameters[i]).Oid = ((SnmpParameterAddress)device.Parameters[i]).Oid;
                }
            }
        }
        public override void CopyNumParameters(Device device)
        {
            // Only the Ti count applies to this device, and it is copied without resizing
            // parameters.
            SetNumTiWithoutUpdate(device.NumTi);
        }
        /// <summary>
        /// The SNMP-specific fields are already handled in Copy, so nothing else is copied here.
        /// </summary>
        public override void CopySpecific(Device device)
        {
        }
    }
}
