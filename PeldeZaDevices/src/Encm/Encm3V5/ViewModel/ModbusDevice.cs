/*
 * Describes a Modbus device whose settings mostly live in bytes of the inherited Password array:
 * Password[0] holds the Ti count and Password[1] the Ts count, both capped at 64, while
 * Password[4] packs the Ti read command in bit 0, the single or double register choice in bit 3,
 * and the Ts read command and register order through Encm3V5Features helpers. The Tu and Sp
 * counts, Tu type, Tu mode, Tu inversion and protocol type are kept in fields instead. Count
 * setters rebuild the matching dynamic parameters through UpdateDynamicParameters, and settings
 * that affect naming call UpdateName or UpdateAddressName on the parameters. The constructor
 * starts with a single TsOprosa parameter, calls Init and selects protocol index 1.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using PeldeZa.Extensions;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class ModbusDevice : Device
    {
        public override TypePollingDeviceEnum Type
        {
            get { return TypePollingDeviceEnum.ModbusIed; }
        }

        public override TypePollingProtocolEnum Protocol
        {
            get { return TypePollingProtocolEnum.MODBUS; }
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

        public override Visibility StartAdrTsVisibility
        {
            get { return Visibility.Visible; }
        }

        public override Visibility StartAdrTiVisibility
        {
            get { return Visibility.Visible; }
        }

        #region Параметры DisableTsOprosa
        public override Visibility DisableTsOprosaCommentVisibility
        {
            get 
            { 
                // Shown only when there are no Ts and no Ti entries and polling is not disabled;
                // for example NumTs 0, NumTi 0 and DisableTsOprosa false give Visible, and any
                // nonzero count hides it.
                return (NumTs == 0 && NumTi == 0 && !DisableTsOprosa) ? Visibility.Visible : Visibility.Collapsed; 
            }
        }
        public string DisableTsOprosaComment
        {
            get
            {
                return Localization.DisableTsStatusPropertyComment;
            }
        }
        public string DisableTsOprosaCommentToolTip
        {
            get
            {
                return Localization.DisableTsStatusPropertyFullComment;
            }
        }
        public override void UpdateDisableTsOprosa()
        {
            // The base update runs first, then the comment visibility is re-announced because it
            // depends on DisableTsOprosa.
            base.UpdateDisableTsOprosa();
            OnPropertyChanged("DisableTsOprosaCommentVisibility");
        }
        #endregion

        #region Параметры NumTs
        public override Visibility NumTsVisibility
        {
            get { return Visibility.Visible; }
        }

        public override ushort NumTs
        {
            // The count is read back from Password[1], so it reports the stored, capped value
            // rather than the backing field.
            get { return Password[1]; }
            set
            {
                // The backing field is set first; the byte written to Password[1] is that value
                // capped at 64, so a field value of 100 is stored and read back as 64.
                SetNumTsWithoutUpdate(value);
                Password[1] = (byte)(_numTC <= 64 ? _numTC : 64);
                // Rebuilds the Ts parameters to the stored count, then announces the count, its
                // string form and the comment visibility that depends on it.
                UpdateDynamicParameters(Password[1], ParameterTypeEnum.Ts);
                OnPropertyChanged("NumTs");
                OnPropertyChanged("NumTsString");
                OnPropertyChanged("DisableTsOprosaCommentVisibility");
            }
        }
        #endregion

        #region Параметры NumTi
        public override Visibility NumTiVisibility
        {
            get { return Visibility.Visible; }
        }

        public override ushort NumTi
        {
            // Ti mirrors Ts but uses Password[0]; TiVisibility is also re-announced when the count
            // changes.
            get { return Password[0]; }
            set
            {
                SetNumTiWithoutUpdate(value);
                // Capped at 64 like NumTs; for example a field value of 70 is stored as 64 and the
                // Ti parameters are rebuilt for 64.
                Password[0] = (byte)(_numTI <= 64 ? _numTI : 64);
                UpdateDynamicParameters(Password[0], ParameterTypeEnum.Ti);
                OnPropertyChanged("NumTi");
                OnPropertyChanged("NumTiString");
                OnPropertyChanged("TiVisibility");
                OnPropertyChanged("DisableTsOprosaCommentVisibility");
            }
        }
        #endregion
        
        #region Параметры NumTu
        public override Visibility NumTuVisibility
        {
            get { return Visibility.Visible; }
        }

        public override ushort NumTu
        {
            // Unlike Ts and Ti, the Tu count is kept in a field, not in Password, and has its own
            // limit of 2048.
            get { return _numTU; }
            set
            {
                // Values above 2048 are clamped before storing, so 3000 becomes 2048 and the Tu
                // parameters are rebuilt for 2048.
                if (value > 2048)
                    value = 2048;

                SetNumTuWithoutUpdate(value);
                UpdateDynamicParameters(_numTU, ParameterTypeEnum.Tu);
                OnPropertyChanged("NumTu");
                OnPropertyChanged("NumTuString");
            }
        }
        #endregion

        #region Параметры NumSp
        public override string SpDescription
        {
            get { return Localization.WriteToRegister; }
        }
        public override Visibility NumSpVisibility
        {
            // Whether the Sp settings are shown is decided by Encm3V5Features for the current view
            // model.
            get { return Encm3V5Features.ModbusDeviceSpSettingsVisibility(_viewModel); }
        }
        public override ushort NumSp
        {
            get { return _numSp; }
            set
            {
                // Clamped to 256 before storing; the Sp parameters are then rebuilt from the
                // stored field.
                if (value > 256)
                    value = 256;

                SetNumSpWithoutUpdate(value);
                UpdateDynamicParameters(_numSp, ParameterTypeEnum.Sp);
                OnPropertyChanged("NumSp");
                OnPropertyChanged("NumSpString");
            }
        }
        #endregion

        #region Параметры modbus
        public override Visibility ModbusVisibility
        {
            get { return Visibility.Visible; }
        }
        #endregion

        public ObservableCollection<string> SendCommandTiList { get; set; }
        public byte SendCommandTi
        {
            get
            {
                // Bit 0 of Password[4]; the values 0 and 1 are indexes into SendCommandTiList,
                // matching its holding-register and input-register entries.
                return (byte)(Password[4] & 0x1);
            }
            set
            {
                // Clears bit 0 and adds the low bit of value, leaving the other bits intact; for
                // example Password[4] 0x0A with value 1 becomes 0x0B, and value 2 writes 0 because
                // only its low bit is kept.
                Password[4] = (byte)((Password[4] & 0xFE) + (value & 0x1));
                OnPropertyChanged("SendCommandTi");
                OnPropertyChanged("SendCommandTiToolTip");
            }
        }
        public string SendCommandTiDescription
        {
            get { return Localization.Source; }
        }

        public string SendCommandTiToolTip
        {
            get
            {
                if (SendCommandTi == 0)
                    return Localization.ModbusCommandReadHoldingRegisters;
                else
                    return Localization.ModbusCommandReadInputRegisters;
            }
        }

        public List<string> SendCommandTsList { get; set; }
        public override Visibility ModbusSendCommandTsVisibility
        {
            get { return Visibility.Visible; }
        }
        public byte SendCommandTs
        {
            get
            {
                // The Ts read command is packed into Password[4] by Encm3V5Features; values 0 to 3
                // match the four cases of SendCommandTsToolTip.
                return Encm3V5Features.GetModbusDeviceSendCommandTs(Password[4]);
            }
            set
            {
                // The byte is copied to a local, changed by reference in the helper, then written
                // back to Password[4].
                var tempPasswordByte = Password[4];
                Encm3V5Features.SetModbusDeviceSendCommandTs(ref tempPasswordByte, value);
                Password[4] = tempPasswordByte;

                OnPropertyChanged("SendCommandTs");
                OnPropertyChanged("SendCommandTsToolTip");
                // Every parameter name is refreshed after the command changes.
                foreach (var p in Parameters)
                    p.UpdateName();
            }
        }
        
        public string SendCommandTsDescription
        {
            get { return Localization.Source; }
        }

        public string SendCommandTsToolTip
        {
            get
            {
                switch (SendCommandTs)
                {
                    case 0: return Localization.ModbusCommandReadCoilStatus;
                    case 1: return Localization.ModbusCommandReadDiscreteInputs;
                    case 2: return Localization.ModbusCommandReadHoldingRegisters;
                    case 3: return Localization.ModbusCommandReadInputRegisters;
                    // Any value outside 0 to 3 yields an empty tooltip.
                    default: return "";
                }
            }
        }

        public override Visibility ModbusDoubleRegisterTiVisibility
        {
            get { return Visibility.Visible; }
        }

        public ObservableCollection<string> DoubleRegisterTiList { get; set; }
        public byte DoubleRegisterTi
        {
            get
            {
                // Bit 3 of Password[4]: 0 means single registers and 1 double, matching the order
                // of DoubleRegisterTiList.
                return (byte)((Password[4] >> 3) & 0x1);
            }
            set
            {
                // Clears bit 3 with mask 0xF7 and sets it from the low bit of value; for example
                // 0x01 with value 1 becomes 0x09. The register-order visibility, list and value
                // are re-announced because each one switches between single and double variants on
                // this bit.
                Password[4] = (byte)((Password[4] & 0xF7) + ((value & 0x1) << 3));
                OnPropertyChanged("DoubleRegisterTi");
                OnPropertyChanged("DoubleRegisterTiToolTip");
                OnPropertyChanged("ModbusRegisterOrderTiVisibility");
                OnPropertyChanged("RegisterOrderTi");
                OnPropertyChanged("RegisterOrderTiList");
                foreach (var p in Parameters)
                    p.UpdateName();
            }
        }
        
        public string DoubleRegisterTiDescription
        {
            get
            {
                return Localization.RegisterType;
            }
        }
        
        public string DoubleRegisterTiToolTip
        {
            get
            {
                if (DoubleRegisterTi == 0)
                    return Localization.ModbusRegisterSingleType;
                else
                    return Localization.ModbusRegisterDoubleType;
            }
        }

        public override Visibility ModbusRegisterOrderTiVisibility
        {
            get 
            {
                // Shown whenever double registers are selected, and for single registers only when
                // Encm3V5Features allows it for the view model.
                var result = (DoubleRegisterTi != 0) || Encm3V5Features.ModbusDeviceRegisterOrderTiAvailabilityForDevice(_viewModel);
                return result ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public List<EnumDescriptor> RegisterOrderTiList
        {
            get
            {
                // The list offered depends on the current bit 3, so it has to be re-read after
                // DoubleRegisterTi changes.
                return DoubleRegisterTi == 0 ?
                    Encm3V5Features.ModbusDeviceRegisterOrderTi_GetList(_viewModel) :
                    Encm3V5Features.ModbusDeviceDoubleRegisterOrderTi_GetList(_viewModel);
            }
        }       

        public EnumDescriptor RegisterOrderTi
        {
            get
            {
                // Getter and setter choose the single or double helper from bit 3 at the moment of
                // the call, so the same Password[4] can decode to a different entry after
                // DoubleRegisterTi is switched.
                return DoubleRegisterTi == 0 ? 
                    Encm3V5Features.ModbusDeviceRegisterOrderTi_GetValue(_viewModel, Password[4]) : 
                    Encm3V5Features.ModbusDeviceDoubleRegisterOrderTi_GetValue(_viewModel, Password[4]);
            }
            set
            {
                // The helpers return the whole new byte, which replaces Password[4].
                if (DoubleRegisterTi == 0)
                    Password[4] = Encm3V5Features.ModbusDeviceRegisterOrderTi_SetValue(_viewModel, Password[4], value);
                else
                    Password[4] = Encm3V5Features.ModbusDeviceDoubleRegisterOrderTi_SetValue(_viewModel, Password[4], value);
                OnPropertyChanged("RegisterOrderTi");
                OnPropertyChanged("RegisterOrderTiToolTip");
            }
        }

        public string RegisterOrderTiDescription
        {
            get
            {
                return Localization.ModbusDoubleRegisterOrderDescription;
            }
        }

        public string RegisterOrderTiToolTip 
        {
            get
            {
                // Combines the order description with the selected entry's short description.
                return string.Format("{0} - {1}", Localization.ModbusDoubleRegisterOrderDescription, RegisterOrderTi.ShortDescription);
            }
        }
        public ObservableCollection<string> TuTypeList { get; set; }
        private byte _tuType;
        public byte TuType
        {
            get
            {
                return _tuType;
            }

            set
            {
                // Index into TuTypeList, 0 for one address and 1 for two addresses; it is stored
                // in a field, not in Password.
                _tuType = value;
                UpdateTuType();
            }
        }

        public string TuTypeDescription
        {
            get
            {
                return Localization.ModbusTuTypePropertyDescription;
            }
        }

        public string TuTypeToolTip
        {
            get
            {
                return TuTypeDescription;
            }
        }

        private void UpdateTuType()
        {
            OnPropertyChanged("TuType");
            OnPropertyChanged("ModbusTuModeVisibility");
            OnPropertyChanged("ModbusTuInverseVisibility");
            // Only parameters with IsTu set refresh their address names.
            Parameters.Where(p => p.IsTu).ForEach(p => p.UpdateAddressName());
        }

        public Visibility ModbusTuModeVisibility
        {
            get
            {
                // The TuMode and TuInverse options are offered only for type 1, the two-address
                // entry of TuTypeList.
                return (TuType == 1) ? Visibility.Visible : Visibility.Collapsed;
            }
        }
        
        private bool _tuMode;
        public bool TuMode
        {
            get
            {

                return _tuMode;
            }
            set
            {
                // Stored without touching the parameters; only TuMode itself is announced.
                _tuMode = value;
                OnPropertyChanged("TuMode");
            }
        }
        public string TuModeDescription
        {
            get
            {
                return Localization.WithReturnState;
            }
        }

        public string TuModeToolTip
        {
            get
            {
                return TuModeDescription;
            }
        }

        public Visibility ModbusTuInverseVisibility
        {
            get
            {
                return (TuType == 1) ? Visibility.Visible : Visibility.Collapsed;
            }
        }
        public ObservableCollection<string> TuInverseList { get; set; }
        private byte _tuInverse;
        public byte TuInverse
        {
            get
            {
                return _tuInverse;
            }

            set
            {
                // Index into TuInverseList, 0 for OFF/ON and 1 for ON/OFF; a change refreshes the
                // address names of the Tu parameters.
                _tuInverse = value;
                UpdateTuInverse();
            }
        }

        public string TuInverseDescription
        {
            get
            {
                return Localization.AddressingOrder;
            }
        }
        public string TuInverseToolTip
        {
            get
            {
                return TuInverseDescription;
            }
        }

        private void UpdateTuInverse()
        {
            OnPropertyChanged("TuInverse");
            Parameters.Where(p => p.IsTu).ForEach(p => p.UpdateAddressName());
        }
        
        public override bool ModbusProtocolTypeAvailable
        {
            get
            {
                // Whether the protocol type can be chosen is decided by Encm3V5Features from the
                // view model and this device.
                return Encm3V5Features.Device_Modbus_ProtocolTypeIsSupport(_viewModel, this);
            }
        }
        public List<string> ProtocolTypeList { get; set; }
        private byte _protocolType;
        public byte ProtocolType
        {
            get
            {
                return _protocolType;
            }

            set
            {
                // Index into ProtocolTypeList: 0 is Modbus RTU and 1 is Modbus TCP.
                _protocolType = value;
                UpdateProtocolType();
            }
        }
        public string ProtocolTypeDescription
        {
            get
            {
                return Localization.Protocol;
            }
        }
        public string ProtocolTypeToolTip
        {
            get
            {
                return ProtocolTypeDescription;
            }
        }
        private void UpdateProtocolType()
        {
            OnPropertyChanged("ProtocolType");
        }
        

        public override void UpdatePort()
        {
            // After the base port update, ModbusProtocolTypeAvailable is re-announced so bindings
            // query Encm3V5Features again.
            base.UpdatePort();
            OnPropertyChanged("ModbusProtocolTypeAvailable");
        }

        public ModbusDevice(Encm3V5ViewModel viewModel)
            : base(viewModel)
        {
            #region SendCommandTiList
            SendCommandTiList = new ObservableCollection<string>();
            // Entry order matters: index 0 must stay the 03 holding-register command and index 1
            // the 04 input-register command, because SendCommandTi stores the index as bit 0 of
            // Password[4].
            SendCommandTiList.Add("03 " + Localization.ModbusHoldingRegisters);
            SendCommandTiList.Add("04 " + Localization.InputRegisters);

            #endregion

            #region SendCommandTsList
            // The Ts command list is supplied by Encm3V5Features, the same class that packs and
            // unpacks SendCommandTs.
            SendCommandTsList = Encm3V5Features.GetModbusDeviceSendCommandTsList();
            #endregion

            #region DoubleRegisterTiList
            DoubleRegisterTiList = new ObservableCollection<string>();
            DoubleRegisterTiList.Add(Localization.ModbusRegisterSingleType);
            DoubleRegisterTiList.Add(Localization.ModbusRegisterDoubleType);
            #endregion

            #region TuTypeList
            TuTypeList = new ObservableCollection<string>();
            TuTypeList.Add(Localization.AtOneAddress);
            TuTypeList.Add(Localization.AtTwoAddress);
            #endregion

            #region TuInverseList
            TuInverseList = new ObservableCollection<string>();
            TuInverseList.Add("OFF/ON");
            TuInverseList.Add("ON/OFF");
            #endregion

            #region ProtocolTypeList
            ProtocolTypeList = new List<string>();
            ProtocolTypeList.Add("Modbus RTU");
            ProtocolTypeList.Add("Modbus TCP");
            #endregion

            // Only the TsOprosa entry is created here; Ts, Ti, Tu and Sp entries are added by
            // UpdateDynamicParameters when the counts are set.
            Parameters = new ObservableCollection<ParameterAddress> { new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel) };
            Init();
            // Set after Init, selecting the Modbus TCP entry by default and raising its change
            // notification.
            ProtocolType = 1;
        }

        public override void UpdateVersion()
        {
            // Re-announces the visibility of the Tu start address, the DisableTsOprosa comment and
            // the Tu count.
            OnPropertyChanged("StartAdrTuVisibility");
            OnPropertyChanged("DisableTsOprosaCommentVisibility");
            OnPropertyChanged("NumTuVisibility");
        }
        

        public override void CopyNumParameters(Device device)
        {
            // Writes only the backing counts through the WithoutUpdate methods; unlike the NumTs
            // and NumTi setters it does not write Password[0] or Password[1], rebuild parameters
            // or raise notifications.
            SetNumTsWithoutUpdate(device.NumTs);
            SetNumTiWithoutUpdate(device.NumTi);
            SetNumTuWithoutUpdate(device.NumTu);
        }

        public override void CopySpecific(Device device)
        {
            // The cast throws InvalidCastException if the source is not a ModbusDevice, so callers
            // must pass a device of this type.
            var modbusDevice = (ModbusDevice)device;
            // Values go through the public setters, so each one updates Password[4] or its field
            // and raises the usual notifications and name refreshes.
            SendCommandTs = modbusDevice.SendCommandTs;
            SendCommandTi = modbusDevice.SendCommandTi;
            TuType = modbusDevice.TuType;
            TuMode = modbusDevice.TuMode;
            TuInverse = modbusDevice.TuInverse;
        }

        public override void UpdateParameters()
        {
            // Rebuilds the Ts and Ti parameters from the counts stored in Password[1] and
            // Password[0], then runs Init and re-announces the comment visibility that depends on
            // those counts.
            UpdateDynamicParameters(Password[1], ParameterTypeEnum.Ts);
            UpdateDynamicParameters(Password[0], ParameterTypeEnum.Ti);
            Init();
            OnPropertyChanged("DisableTsOprosaCommentVisibility");
        }
    }
}
