/*
 * Defines a Modbus device whose TS, TI, TU and SP counts are editable, so its parameter list
 * starts with only the TS-status entry and grows through UpdateDynamicParameters. The TI count
 * lives in Password[0] and the TS count in Password[1], both capped at 64. The TU count is capped
 * at 2048 and the SP count at 256; both are kept in base-class fields. Password[4] is a packed
 * option byte: bit 0 selects the TI read command, bit 3 selects single or double TI registers, and
 * the TS command and register order are read and written inside it by EnmuFeatures. TU type, mode
 * and inversion are plain fields, and changing the type or inversion re-labels every TU entry.
 */
namespace PeldeZa.Devices.Enmu.ViewModel
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using PeldeZa.Extensions;
    using PeldeZa.Properties;
    using Localization = PeldeZa.Properties.Localization;

    public class ModbusDevice : Device
    {
        public override TypePollingDeviceEnum Type { get { return TypePollingDeviceEnum.ModbusIed; } }

        public override TypePollingProtocolEnum Protocol { get { return TypePollingProtocolEnum.MODBUS; } }

        public override bool CanSetTuAddress { get { return true; } }

        public override bool CanSetSpAddress { get { return true; } }

        public override bool TuAddressCommentAvailable { get { return true; } }

        public override Visibility StartAdrTsVisibility
        {
            get
            {
                return Visibility.Visible;
            }
        }

        public override Visibility StartAdrTiVisibility
        {
            get
            {
                return Visibility.Visible;
            }
        }

        #region DisableTsOprosa
        /// <summary>
        /// The hint is shown only when both TS and TI counts are 0 and TS-status polling is still
        /// enabled. Every setter that changes one of these inputs must raise this property again.
        /// </summary>
        public override Visibility DisableTsOprosaCommentVisibility
        {
            get
            {
                if (NumTs != 0 || NumTi != 0 || DisableTsOprosa)
                    return Visibility.Collapsed;

                return Visibility.Visible;
            }
        }

        public string DisableTsOprosaComment { get { return Localization.DisableTsStatusPropertyComment; } }

        public string DisableTsOprosaCommentToolTip { get { return Localization.DisableTsStatusPropertyFullComment; } }

        /// <summary>
        /// Extends the base refresh, because this hint's visibility depends on DisableTsOprosa.
        /// </summary>
        public override void UpdateDisableTsOprosa()
        {
            base.UpdateDisableTsOprosa();
            OnPropertyChanged("DisableTsOprosaCommentVisibility");
        }
        #endregion DisableTsOprosa

        #region NumTs
        public override Visibility NumTsVisibility
        {
            get
            {
                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Reads back from Password[1], so the value seen here never exceeds 64.
        /// </summary>
        public override ushort NumTs
        {
            get
            {
                return Password[1];
            }
            set
            {
                // The base helper stores the requested value first. The stored byte is then
                // clamped, for example 100 becomes 64, and only the clamped count is passed on to
                // build TS entries.
                SetNumTsWithoutUpdate(value);
                Password[1] = (_numTC <= 64) ? (byte)_numTC : (byte)64;
                UpdateDynamicParameters(Password[1], ParameterTypeEnum.Ts);
                OnPropertyChanged("NumTs");
                OnPropertyChanged("NumTsString");
                OnPropertyChanged("DisableTsOprosaCommentVisibility");
            }
        }
        #endregion NumTs

        #region NumTi
        public override Visibility NumTiVisibility
        {
            get
            {
                return Visibility.Visible;
            }
        }
        
        /// <summary>
        /// Reads back from Password[0], capped at 64 the same way as NumTs.
        /// </summary>
        public override ushort NumTi
        {
            get
            {
                return Password[0];
            }
            set
            {
                SetNumTiWithoutUpdate(value);
                // Clamped like NumTs, for example 70 becomes 64, and the TI entries are rebuilt
                // from the clamped byte.
                Password[0] = (_numTI <= 64) ? (byte)_numTI : (byte)64;

                UpdateDynamicParameters(Password[0], ParameterTypeEnum.Ti);
                OnPropertyChanged("NumTi");
                OnPropertyChanged("NumTiString");
                OnPropertyChanged("TiVisibility");
                OnPropertyChanged("DisableTsOprosaCommentVisibility");
            }
        }
        #endregion NumTi

        #region NumTu

        public override Visibility NumTuVisibility
        {
            get
            {
                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Unlike the TS and TI counts, the TU count is not written to Password; it lives only in
        /// the base-class field.
        /// </summary>
        public override ushort NumTu
        {
            get
            {
                return _numTU;
            }
            set
            {
                // Clamp before storing, for example 3000 becomes 2048.
                if (value > 2048)
                    value = 2048;

                SetNumTuWithoutUpdate(value);
                UpdateDynamicParameters(_numTU, ParameterTypeEnum.Tu);
                OnPropertyChanged("NumTu");
                OnPropertyChanged("NumTuString");
            }
        }
        #endregion NumTu

        #region NumSp

        public override string SpDescription { get { return Localization.WriteToRegister; } }

        public override Visibility NumSpVisibility
        {
            get
            {
                return Visibility.Visible;
            }
        }

        public override ushort NumSp
        {
            get
            {
                return _numSp;
            }
            set
            {
                // Clamp before storing, for example 300 becomes 256; the SP entries are then
                // rebuilt from the stored field.
                if (value > 256)
                    value = 256;

                SetNumSpWithoutUpdate(value);
                UpdateDynamicParameters(_numSp, ParameterTypeEnum.Sp);
                OnPropertyChanged("NumSp");
                OnPropertyChanged("NumSpString");
            }
        }
        #endregion NumSp

        #region ModbusVisibility
        public override Visibility ModbusVisibility
        {
            get
            {
                return Visibility.Visible;
            }
        }
        #endregion ModbusVisibility

        #region SendCommandTi

        /// <summary>
        /// Index 0 is Modbus function 03 and index 1 is function 04, matching the bit values of
        /// SendCommandTi.
        /// </summary>
        public ObservableCollection<string> SendCommandTiList { get; set; }

        /// <summary>
        /// Bit 0 of Password[4]: 0 means read holding registers and 1 means read input registers.
        /// </summary>
        public byte SendCommandTi
        {
            get
            {
                return (byte)((Password[4] >> 0) & 0x01);
            }
            set
            {
                // Clears bit 0 with mask 0xFE and adds the new bit, leaving the other bits alone.
                // For example, 0x09 with value 0 becomes 0x08; adding works like OR here because
                // the bit was cleared first.
                Password[4] = (byte)((Password[4] & 0xFE)
                                     + ((value & 0x01) << 0));
                OnPropertyChanged("SendCommandTi");
                OnPropertyChanged("SendCommandTiToolTip");
            }
        }

        public string SendCommandTiDescription { get { return Localization.Source; } }

        public string SendCommandTiToolTip
        {
            get
            {
                return SendCommandTi == 0 ? Localization.ModbusCommandReadHoldingRegisters : Localization.ModbusCommandReadInputRegisters;
            }
        }

        #endregion SendCommandTi

        #region SendCommandTs

        public List<string> SendCommandTsList { get; set; }

        public override Visibility ModbusSendCommandTsVisibility
        {
            get
            {
                return Visibility.Visible;
            }
        }

        /// <summary>
        /// How the TS command is packed into Password[4] is decided by EnmuFeatures using the view
        /// model, so this class does not fix which bits it occupies.
        /// </summary>
        public byte SendCommandTs
        {
            get
            {
                return EnmuFeatures.GetModbusDeviceSendCommandTs(_viewModel, Password[4]);
            }
            set
            {
                // EnmuFeatures updates a local copy of the packed byte, which is then written back
                // as a whole.
                byte value0 = Password[4];
                EnmuFeatures.SetModbusDeviceSendCommandTs(_viewModel, ref value0, value);
                Password[4] = value0;
                OnPropertyChanged("SendCommandTs");
                OnPropertyChanged("SendCommandTsToolTip");

                // Parameter names depend on the TS command, so every entry is renamed.
                foreach (ParameterAddress param in Parameters)
                    param.UpdateName(); 
            }
        }

        public string SendCommandTsDescription { get { return Localization.Source; } }

        public string SendCommandTsToolTip
        {
            get
            {
                // Maps command codes 0 to 3 to their Modbus function names; any other value gives
                // an empty tool tip.
                switch (SendCommandTs)
                {
                    case 0: return Localization.ModbusCommandReadCoilStatus;
                    case 1: return Localization.ModbusCommandReadDiscreteInputs;
                    case 2: return Localization.ModbusCommandReadHoldingRegisters;
                    case 3: return Localization.ModbusCommandReadInputRegisters;
                }

                return string.Empty;
            }
        }
        #endregion SendCommandTs

        #region DoubleRegisterTi
        public override Visibility ModbusDoubleRegisterTiVisibility
        {
            get
            {
                return Visibility.Visible;
            }
        }
        
        public ObservableCollection<string> DoubleRegisterTiList { get; set; }

        /// <summary>
        /// Bit 3 of Password[4]: 0 means single registers and 1 means double registers for TI
        /// values.
        /// </summary>
        public byte DoubleRegisterTi
        {
            get
            {
                return (byte)((Password[4] >> 3) & 0x01);
            }
            set
            {
                // Clears bit 3 with mask 0xF7 and adds the new bit. For example, 0x01 with value 1
                // becomes 0x09.
                Password[4] = (byte)((Password[4] & 0xF7)
                                     + ((value & 0x01) << 3));
                OnPropertyChanged("DoubleRegisterTi");
                OnPropertyChanged("DoubleRegisterTiToolTip");
                // Both the available register orders and the current order depend on this bit, so
                // they are raised here and parameter names are refreshed.
                OnPropertyChanged("ModbusRegisterOrderTiVisibility");
                OnPropertyChanged("RegisterOrderTi");
                OnPropertyChanged("RegisterOrderTiList");

                foreach (ParameterAddress param in Parameters)
                    param.UpdateName(); 
            }
        }

        public string DoubleRegisterTiDescription { get { return Localization.RegisterType; } }

        public string DoubleRegisterTiToolTip
        {
            get
            {
                return DoubleRegisterTi == 0 ? Localization.ModbusRegisterSingleType : Localization.ModbusRegisterDoubleType;
            }
        }
        #endregion DoubleRegisterTi

        #region ModbusRegisterOrderTi

        public override Visibility ModbusRegisterOrderTiVisibility
        {
            get
            {
                return Visibility.Visible;
            }
        }

        /// <summary>
        /// The single-register and double-register modes each have their own list of orders, chosen
        /// by bit 3.
        /// </summary>
        public List<EnumDescriptor> RegisterOrderTiList
        {
            get
            {
                return (DoubleRegisterTi == 0) ?
                    EnmuFeatures.ModbusDeviceRegisterOrderTi_GetList(_viewModel) :
                    EnmuFeatures.ModbusDeviceDoubleRegisterOrderTi_GetList(_viewModel);
            }
        }

        public EnumDescriptor RegisterOrderTi
        {
            get
            {
                // Decoded from Password[4] by EnmuFeatures; which decoder is used depends on
                // DoubleRegisterTi, so switching modes can give a different value from the same
                // byte.
                return (DoubleRegisterTi == 0) ?
                    EnmuFeatures.ModbusDeviceRegisterOrderTi_GetValue(_viewModel, Password[4]) :
                    EnmuFeatures.ModbusDeviceDoubleRegisterOrderTi_GetValue(_viewModel, Password[4]);
            }
            set
            {
                // Re-encodes the chosen order into Password[4] using the encoder for the current
                // register mode.
                if (DoubleRegisterTi == 0) 
                    Password[4] = EnmuFeatures.ModbusDeviceRegisterOrderTi_SetValue(_viewModel, Password[4], value);
                else 
                    Password[4] = EnmuFeatures.ModbusDeviceDoubleRegisterOrderTi_SetValue(_viewModel, Password[4], value);

                OnPropertyChanged("RegisterOrderTi");
                OnPropertyChanged("RegisterOrderTiToolTip");
            }
        }

        public string RegisterOrderTiDescription { get { return Localization.ModbusDoubleRegisterOrderDescription; } }

        public string RegisterOrderTiToolTip { get { return string.Format("{0} - {1}", Localization.ModbusDoubleRegisterOrderDescription, RegisterOrderTi.ShortDescription); } }

        #endregion ModbusRegisterOrderTi

        #region TuType
        /// <summary>
        /// Index 0 means TU at one address and index 1 means TU at two addresses, matching TuType
        /// values.
        /// </summary>
        public ObservableCollection<string> TuTypeList { get; set; }

        /// <summary>
        /// TU settings are held in fields, not in Password.
        /// </summary>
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

        /// <summary>
        /// Mode and inversion are shown only for TuType 1, so their visibility is raised here. TU
        /// entries are then asked to rebuild their address names.
        /// </summary>
        private void UpdateTuType()
        {
            OnPropertyChanged("TuType");

            OnPropertyChanged("ModbusTuModeVisibility");
            OnPropertyChanged("ModbusTuInverseVisibility");

            #region ModbusTu updates
            Parameters.Where(p => p.IsTu).ForEach(p => p.UpdateAddressName());
            #endregion ModbusTu updates
        }
        #endregion TuType

        #region TuMode
        /// <summary>
        /// Shown only for TU at two addresses (TuType 1).
        /// </summary>
        public Visibility ModbusTuModeVisibility
        {
            get
            {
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
                _tuMode = value;
                OnPropertyChanged("TuMode");
            }
        }

        public string TuModeDescription { get { return Localization.WithReturnState; } }

        public string TuModeToolTip
        {
            get
            {
                return TuModeDescription;
            }
        }
        #endregion TuMode

        #region TuInverse
        public Visibility ModbusTuInverseVisibility 
        {
            get
            {
                return (TuType == 1) ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Index 0 is "OFF/ON" and index 1 is "ON/OFF", matching TuInverse values.
        /// </summary>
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

        /// <summary>
        /// The addressing order changes TU address names, so every TU entry is refreshed. Unlike
        /// UpdateTuType, visibilities are left alone.
        /// </summary>
        private void UpdateTuInverse()
        {
            OnPropertyChanged("TuInverse");

            #region ModbusTu updates
            Parameters.Where(p => p.IsTu).ForEach(p => p.UpdateAddressName());
            #endregion ModbusTu updates
        }
        #endregion TuInverse
 
        /// <summary>
        /// Fills the option lists first, then starts Parameters with only the TS-status entry. TS,
        /// TI, TU and SP entries are added later by UpdateDynamicParameters calls from the count
        /// setters and UpdateParameters.
        /// </summary>
        public ModbusDevice(EnmuViewModel viewModel):base(viewModel)
        {
            #region SendCommandTi
            SendCommandTiList = new ObservableCollection<string>();
            SendCommandTiList.Add("03 " + Localization.ModbusHoldingRegisters);
            SendCommandTiList.Add("04 " + Localization.InputRegisters);
            #endregion SendCommandTi
            #region SendCommandTs
            SendCommandTsList = EnmuFeatures.GetModbusDeviceSendCommandTsList(_viewModel);
            #endregion SendCommandTs
            #region DoubleRegisterTi
            DoubleRegisterTiList = new ObservableCollection<string>();
            DoubleRegisterTiList.Add(Localization.ModbusRegisterSingleType);
            DoubleRegisterTiList.Add(Localization.ModbusRegisterDoubleType);
            #endregion DoubleRegisterTi
            #region TuType
            TuTypeList = new ObservableCollection<string>();
            TuTypeList.Add(Localization.AtOneAddress);
            TuTypeList.Add(Localization.AtTwoAddress);
            #endregion TuType
            #region TuInverse
            TuInverseList = new ObservableCollection<string>();
            TuInverseList.Add("OFF/ON");
            TuInverseList.Add("ON/OFF");
            #endregion TuInverse
            
            Parameters = new ObservableCollection<ParameterAddress>
            {              
              new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel)
            };

            Init();
        }

        /// <summary>
        /// The comment hint and the TU count visibility are raised again after a version change.
        /// </summary>
        public override void UpdateVersion()
        {
            OnPropertyChanged("DisableTsOprosaCommentVisibility");
            OnPropertyChanged("NumTuVisibility");
        }


        /// <summary>
        /// Uses the WithoutUpdate helpers, so this method itself neither writes Password nor
        /// rebuilds parameters nor raises notifications. A later UpdateParameters call rebuilds the
        /// TS and TI entries.
        /// </summary>
        public override void CopyNumParameters(Device device)
        {
            SetNumTsWithoutUpdate(device.NumTs);
            SetNumTiWithoutUpdate(device.NumTi);
            SetNumTuWithoutUpdate(device.NumTu);
        }

        /// <summary>
        /// The argument must be a ModbusDevice, otherwise the cast throws. Values go through the
        /// setters, so the packed byte is updated, notifications fire and names are refreshed.
        /// </summary>
        public override void CopySpecific(Device device)
        {
            ModbusDevice modbusDevice = (ModbusDevice) device;

            SendCommandTs = modbusDevice.SendCommandTs;
            SendCommandTi = modbusDevice.SendCommandTi;
            TuType = modbusDevice.TuType;
            TuMode = modbusDevice.TuMode;
            TuInverse = modbusDevice.TuInverse;
        }

        /// <summary>
        /// Rebuilds TS and TI entries from the counts already stored in Password[1] and
        /// Password[0], and then calls Init on the result.
        /// </summary>
        public override void UpdateParameters()
        {
            UpdateDynamicParameters(Password[1], ParameterTypeEnum.Ts);
            UpdateDynamicParameters(Password[0], ParameterTypeEnum.Ti);
            Init();

            OnPropertyChanged("DisableTsOprosaCommentVisibility");
        }
    }
}
