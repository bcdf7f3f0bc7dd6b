/*
 * Presents a Modbus polled device to the configuration UI and keeps most of its settings packed
 * into the shared Password byte array. Byte 1 holds the TS count, byte 0 the TI count, and byte 4
 * is a bit field: bit 0 is the TI read command, bit 3 the TI register width, and Encs3mV2Features
 * places the TS command and register order. TU, SP and protocol settings live in private fields
 * instead. Setters clamp or pack values, rebuild the dynamic rows through UpdateDynamicParameters,
 * raise PropertyChanged for dependent bindings and refresh parameter names when addresses shift.
 * Many options depend on the firmware, so UpdateVersion and UpdatePort re-raise them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using PeldeZa.Extensions;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    /// <summary>
    /// Modbus устройство
    /// </summary>
    public class ModbusDevice : Device
    {
        /// <summary>
        /// Тип управляющего воздействия: сосредоточенное на одном адресе, сосредоточенное на двух адресах, распределенное
        /// </summary>
        private Byte _tuType;

        /// <summary>
        /// Режим ТУ
        /// </summary>
        private bool _tuMode;

        /// <summary>
        /// Инверсия нумерации ТУ
        /// </summary>
        private Byte _tuInverse;

        /// <summary>
        /// Тип протокола
        /// </summary>
        private Byte _protocolType;

        /// <summary>
        /// This device class always reports itself as a Modbus IED polled over the MODBUS protocol.
        /// </summary>
        public override TypePollingDeviceEnum Type
        {
            get { return TypePollingDeviceEnum.ModbusIed; }
        }

        public override TypePollingProtocolEnum Protocol
        {
            get { return TypePollingProtocolEnum.MODBUS; }
        }

        #region TCP

        /// <summary>
        /// TCP connection settings are always offered for this device type.
        /// </summary>
        public override Boolean IsTcpAvailable { get { return true; } }

        #endregion TCP

        #region Адреса параметров

        /// <summary>
        /// TU and SP start addresses can always be edited. Only the visibility of the TU start
        /// address field is left to the firmware through StartAdrTuVisibility.
        /// </summary>
        public override Boolean CanSetTuAddress
        {
            get
            {
                return true;
            }
        }

        public override bool CanSetSpAddress
        {
            get { return true; }
        }

        public override Boolean TuAddressCommentAvailable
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

        public override Visibility StartAdrTuVisibility
        {
            // The result depends on the firmware selected in the view model, so UpdateVersion
            // re-raises it.
            get { return Encs3mV2Features.ModbusDeviceStartAdrTuVisibility(_viewModel); }
        }

        #endregion Адреса параметров

        #region Устройства Modbus

        #region Отключение опроса TC

        public override Visibility DisableTsOprosaCommentVisibility
        {
            get
            {
                // The firmware check comes first and hides the comment whatever the counts are.
                // When the feature is present, the counts NumTs 0 and NumTi 0 with DisableTsOprosa
                // false give Visible. Any TS or TI row, or the flag being set, collapses it.
                if (!Encs3mV2Features.DeviceDisableTsOprosaAvailability(_viewModel)) { return Visibility.Collapsed; }

                // Коммент если на устройстве нет параметров TC, TИ и параметра DisableTsOprosa
                return NumTs == 0 && NumTi == 0 && !DisableTsOprosa ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Коммент для отключения ТС
        /// </summary>
        public string DisableTsOprosaComment
        {
            get { return Localization.DisableTsStatusPropertyComment; }
        }

        public string DisableTsOprosaCommentToolTip
        {
            get { return Localization.DisableTsStatusPropertyFullComment; }
        }

        /// <summary>
        /// The base updates the flag first, and then the comment is re-evaluated, because its
        /// visibility reads DisableTsOprosa.
        /// </summary>
        public override void UpdateDisableTsOprosa()
        {
            base.UpdateDisableTsOprosa();
            OnPropertyChanged("DisableTsOprosaCommentVisibility");
        }

        #endregion Отключение опроса TC

        #region Число выставляемых значений в СП

        public override Visibility NumTsVisibility
        {
            get
            {
                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Число значений в регистрах TC
        /// </summary>
        public override ushort NumTs
        {
            // The TS count is persisted in Password byte 1, so the getter returns the stored
            // value, which is already capped.
            get { return Password[1]; }
            set
            {
                // The base helper runs first, and the cap is applied afterwards to whatever _numTC
                // then holds. If _numTC ends up as 100, the stored byte is 64 and the getter
                // reports 64, not 100.
                SetNumTsWithoutUpdate(value);
                Password[1] = (byte)(_numTC <= 64 ? _numTC : 64);
                // The rows are rebuilt from the capped byte rather than from the requested value.
                UpdateDynamicParameters(Password[1], ParameterTypeEnum.Ts);

                OnPropertyChanged("NumTs");
                OnPropertyChanged("NumTsString");
                // A change in the count can turn the comment about having no TS or TI on or off.
                OnPropertyChanged("DisableTsOprosaCommentVisibility");
            }
        }

        public override Visibility NumTiVisibility
        {
            get
            {
                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Число значений в регистрах TИ
        /// </summary>
        public override ushort NumTi
        {
            // This uses the same scheme as NumTs, but the count is stored in Password byte 0 with
            // the same ceiling of 64.
            get { return Password[0]; }
            set
            {
                SetNumTiWithoutUpdate(value);
                Password[0] = (byte)(_numTI <= 64 ? _numTI : 64);
                UpdateDynamicParameters(Password[0], ParameterTypeEnum.Ti);

                OnPropertyChanged("NumTi");
                OnPropertyChanged("NumTiString");
                OnPropertyChanged("TiVisibility");
                OnPropertyChanged("DisableTsOprosaCommentVisibility");
            }
        }

        #endregion Число выставляемых значений в СП

        #region Число ТУ

        public override Visibility NumTuVisibility
        {
            get { return Encs3mV2Features.ModbusDeviceNumTuVisibility(_viewModel); }
        }

        /// <summary>
        /// Число ТУ
        /// </summary>
        public override ushort NumTu
        {
            // Unlike TS and TI, the TU count lives in the _numTU field rather than in Password.
            get { return _numTU; }
            set
            {
                // The value is clamped before SetNumTuWithoutUpdate and the row rebuild see it, so
                // a request of 3000 is passed on as 2048.
                if (value > 2048) { value = 2048; }

                SetNumTuWithoutUpdate(value);
                UpdateDynamicParameters(_numTU, ParameterTypeEnum.Tu);
                OnPropertyChanged("NumTu");
                OnPropertyChanged("NumTuString");
            }
        }

        #endregion Число ТУ

        #region Параметры СП

        public override string SpDescription
        {
            get { return Localization.WriteToRegister; }
        }

        public override Visibility NumSpVisibility
        {
            // The SP count controls are shown or hidden per firmware by Encs3mV2Features.
            get { return Encs3mV2Features.ModbusDeviceSpSettingsVisibility(_viewModel); }
        }

        /// <summary>
        /// Число СП
        /// </summary>
        public override ushort NumSp
        {
            get { return _numSp; }
            set
            {
                // This follows the same pattern as NumTu with a ceiling of 256, so a request of
                // 300 is passed on as 256.
                if (value > 256) { value = 256; }

                SetNumSpWithoutUpdate(value);
                UpdateDynamicParameters(_numSp, ParameterTypeEnum.Sp);
                OnPropertyChanged("NumSp");
                OnPropertyChanged("NumSpString");
            }
        }

        #endregion Параметры СП

        #region Параметры опроса

        public override Visibility ModbusVisibility
        {
            get { return Visibility.Visible; }
        }

        /// <summary>
        /// Список команд Ti
        /// </summary>
        public ObservableCollection<string> SendCommandTiList { get; set; }

        /// <summary>
        /// Команда Modbus для ТИ: 3 - Holding Registers, 4 - Input registers
        /// </summary>
        public Byte SendCommandTi
        {
            // Only bit 0 of Password byte 4 holds the TI command. A value of 0 selects the first
            // entry of SendCommandTiList (function 03, holding registers), and 1 selects the
            // second (04, input registers).
            get { return (byte)((Password[4] & 1)); }
            set
            {
                // The setter clears bit 0 and adds the low bit of value, which leaves the other
                // bits of byte 4 intact, including the register width in bit 3. For example, byte
                // 0x09 with value 0 becomes 0x08.
                Password[4] = (byte)((Password[4] & 0xFE) + ((value & 1)));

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
            get { return SendCommandTi == 0 ? Localization.ModbusCommandReadHoldingRegisters : Localization.ModbusCommandReadInputRegisters; }
        }

        /// <summary>
        /// Список команд Ts
        /// </summary>
        public List<string> SendCommandTsList { get; set; }

        public override Visibility ModbusSendCommandTsVisibility
        {
            get { return Encs3mV2Features.ModbusSendCommandTsVisibility(_viewModel); }
        }

        /// <summary>
        /// Команда Modbus для ТС: 1 - Coil Status, 2 - Discrete Inputs
        /// </summary>
        public Byte SendCommandTs
        {
            // Where the TS command sits inside byte 4 is decided by Encs3mV2Features for the
            // current firmware, so this class only passes the byte through.
            get { return Encs3mV2Features.GetModbusDeviceSendCommandTs(_viewModel, Password[4]); }
            set
            {
                // The feature helper edits a local copy of byte 4 by reference, and the result is
                // then written back to Password.
                Byte temp = Password[4];
                Encs3mV2Features.SetModbusDeviceSendCommandTs(_viewModel, ref temp, value);
                Password[4] = temp;

                OnPropertyChanged("SendCommandTs");
                OnPropertyChanged("SendCommandTsToolTip");

                // Обновление адресов
                foreach (var p in Parameters)
                {
                    // This runs after the byte is written back, so each parameter's UpdateName
                    // sees the new TS command.
                    p.UpdateName();
                }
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
                // The command index is mapped to a tooltip text. Values 2 and 3 use the holding
                // and input register texts, and any other value yields an empty string.
                switch (SendCommandTs)
                {
                    case 0:
                        {
                            return Localization.ModbusCommandReadCoilStatus;
                        }
                    case 1:
                        {
                            return Localization.ModbusCommandReadDiscreteInputs;
                        }
                    case 2:
                        {
                            return Localization.ModbusCommandReadHoldingRegisters;
                        }
                    case 3:
                        {
                            return Localization.ModbusCommandReadInputRegisters;
                        }
                }
                return "";
            }
        }

        #endregion Параметры опроса

        #region Тип регистра ТИ

        public override Visibility ModbusDoubleRegisterTiVisibility
        {
            get { return Encs3mV2Features.ModbusDoubleRegisterTiVisibility(_viewModel); }
        }

        /// <summary>
        /// Список типов регистра ТИ
        /// </summary>
        public ObservableCollection<string> DoubleRegisterTiList { get; set; }

        /// <summary>
        /// Тип регистра ТИ: однорегистровый (0), двухрегистровый (1)
        /// </summary>
        public Byte DoubleRegisterTi
        {
            // This reads bit 3 of Password byte 4. For example, byte 0x09 gives (0x09 >> 3) & 1 =
            // 1, which means double register.
            get { return (byte)((Password[4] >> 3) & 1); }
            set
            {
                // The mask 0xF7 clears bit 3, and the low bit of value is shifted into its place.
                // For example, byte 0x01 with value 1 becomes 0x09, and the other bits are
                // untouched.
                Password[4] = (byte)((Password[4] & 0xF7) + ((value & 1) << 3));

                OnPropertyChanged("DoubleRegisterTi");
                OnPropertyChanged("DoubleRegisterTiToolTip");

                // The register order's visibility, list and current value all switch between
                // single-register and double-register variants on this bit, so all three are
                // re-raised.
                OnPropertyChanged("ModbusRegisterOrderTiVisibility");
                OnPropertyChanged("RegisterOrderTi");
                OnPropertyChanged("RegisterOrderTiList");

                // Names are refreshed after the bit is written, so they reflect the new register
                // width.
                foreach (var p in Parameters)
                {
                    p.UpdateName();
                }
            }
        }

        public string DoubleRegisterTiDescription
        {
            get { return Localization.RegisterType; }
        }

        public string DoubleRegisterTiToolTip
        {
            get { return DoubleRegisterTi == 0 ? Localization.ModbusRegisterSingleType : Localization.ModbusRegisterDoubleType; }
        }

        #endregion Тип регистра ТИ

        #region Порядок регистров TИ

        public override Visibility ModbusRegisterOrderTiVisibility
        {
            get
            {
                // The single-register or double-register availability check is chosen according to
                // DoubleRegisterTi.
                bool isAvailable = DoubleRegisterTi == 0
                                   ? Encs3mV2Features.ModbusDeviceRegisterOrderTiAvailabilityForDevice(_viewModel)
                                   : Encs3mV2Features.ModbusDoubleRegisterOrderTiAvailabilityForDevice(_viewModel);
                return isAvailable ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Список типов регистра ТИ
        /// </summary>
        public List<EnumDescriptor> RegisterOrderTiList
        {
            get
            {
                return DoubleRegisterTi == 0
                    ? Encs3mV2Features.ModbusDeviceRegisterOrderTi_GetList(_viewModel)
                    : Encs3mV2Features.ModbusDeviceDoubleRegisterOrderTi_GetList(_viewModel);
            }
        }

        /// <summary>
        /// Порядок следования регистров ТИ
        /// </summary>
        public EnumDescriptor RegisterOrderTi
        {
            get
            {
                // Both the getter and the setter branch on DoubleRegisterTi at the moment of the
                // call, so set the width before the order when changing both. The helpers decode
                // and encode the order from the whole of byte 4.
                return DoubleRegisterTi == 0
                    ? Encs3mV2Features.ModbusDeviceRegisterOrderTi_GetValue(_viewModel, Password[4])
                    : Encs3mV2Features.ModbusDeviceDoubleRegisterOrderTi_GetValue(_viewModel, Password[4]);
            }
            set
            {
                // The helper returns a new byte 4 with the order bits replaced, and the whole byte
                // is stored back.
                Password[4] = (DoubleRegisterTi == 0)
                    ? Encs3mV2Features.ModbusDeviceRegisterOrderTi_SetValue(_viewModel, Password[4], value)
                    : Encs3mV2Features.ModbusDeviceDoubleRegisterOrderTi_SetValue(_viewModel, Password[4], value);
                OnPropertyChanged("RegisterOrderTi");
                OnPropertyChanged("RegisterOrderTiToolTip");
            }
        }

        public string RegisterOrderTiDescription
        {
            get { return Localization.ModbusDoubleRegisterOrderDescription; }
        }

        public string RegisterOrderTiToolTip
        {
            // The fixed description is joined with the short text of the current order choice.
            get { return Localization.ModbusDoubleRegisterOrderDescription + " - " + RegisterOrderTi.ShortDescription; }
        }

        #endregion Порядок регистров TИ

        #region Команда передачи ТУ

        public Visibility ModbusTuSettingsVisibility
        {
            get { return Encs3mV2Features.ModbusDeviceTuSettingsVisibility(_viewModel); }
        }

        /// <summary>
        /// Тип управляющего воздействия:  сосредоточенное на одном адресе, 
        /// сосредоточенное на двух адресах, распределенное
        /// </summary>
        public ObservableCollection<string> TuTypeList { get; set; }

        public Byte TuType
        {
            // TU type is held in a field, not in Password. Index 0 is the one-address entry of
            // TuTypeList and index 1 the two-address entry.
            get { return _tuType;  }
            set
            {
                _tuType = value;
                UpdateTuType();
            }
        }

        public string TuTypeDescription
        {
            get { return Localization.ModbusTuTypePropertyDescription; }
        }

        public string TuTypeToolTip
        {
            get { return TuTypeDescription; }
        }

        /// <summary>
        /// The visibility of both TU mode and TU inverse depends on TuType, and the TU address
        /// names change with it, so each TU parameter rebuilds its address name.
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
                // This is visible only for type 1 (two addresses), and type 0 hides the option.
                return TuType == 1 ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Режим ТУ
        /// </summary>
        public bool TuMode
        {
            // TuMode is a plain flag backed by a field. Unlike the other TU settings, it triggers
            // no refresh of address names.
            get { return _tuMode; }
            set
            {
                _tuMode = value;
                OnPropertyChanged("TuMode");
            }
        }

        public string TuModeDescription
        {
            get { return Localization.WithReturnState; }
        }

        public string TuModeToolTip
        {
            get { return TuModeDescription; }
        }

        public Visibility ModbusTuInverseVisibility
        {
            get
            {
                // This is shown under the same condition as TuMode, only when TuType is 1.
                return TuType == 1 ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Инверсия нумерации ТУ
        /// </summary>
        public ObservableCollection<string> TuInverseList { get; set; }

        public Byte TuInverse
        {
            // This is an index into TuInverseList, where 0 is OFF/ON and 1 is ON/OFF.
            get { return _tuInverse; }
            set
            {
                _tuInverse = value;
                UpdateTuInverse();
            }
        }

        public string TuInverseDescription
        {
            get { return Localization.AddressingOrder;}
        }

        public string TuInverseToolTip
        {
            get { return TuInverseDescription; }
        }

        /// <summary>
        /// Numbering order affects the TU addresses, so only the TU parameters rebuild their
        /// address names.
        /// </summary>
        private void UpdateTuInverse()
        {
            OnPropertyChanged("TuInverse");
            Parameters.Where(p => p.IsTu).ForEach(p => p.UpdateAddressName());
        }

        #endregion Команда передачи ТУ

        #region Тип протокола

        public override Boolean ModbusProtocolTypeAvailable
        {
            // The support check takes both the view model and this device, which is why UpdatePort
            // re-raises it.
            get { return Encs3mV2Features.Device_Modbus_ProtocolTypeIsSupport(_viewModel, this); }
        }
    
        /// <summary>
        /// Тип протокола
        /// </summary>
        public List<string> ProtocolTypeList { get; set; }

        public Byte ProtocolType
        {
            // This is an index into ProtocolTypeList, where 0 is Modbus RTU and 1 is Modbus TCP.
            // It is stored in a field only and is not packed into Password.
            get { return _protocolType; }
            set
            {
                _protocolType = value;
                UpdateProtocolType();
            }
        }

        public string ProtocolTypeDescription
        {
            get { return Localization.Protocol; }
        }

        public string ProtocolTypeToolTip
        {
            get { return ProtocolTypeDescription; }
        }

        private void UpdateProtocolType()
        {
            OnPropertyChanged("ProtocolType");
        }

        #endregion

        #endregion Устройства Modbus

        /// <summary>
        /// При смене COM-порта надо обновлять параметры
        /// </summary>
        public override void UpdatePort()
        {
            // After the base has updated the port, ModbusProtocolTypeAvailable is re-raised so the
            // protocol selector follows the new port.
            base.UpdatePort();
            OnPropertyChanged("ModbusProtocolTypeAvailable");
        }

        #region Конструктор

        public ModbusDevice(Encs3mV2ViewModel viewModel)
            : base(viewModel)
        {
            #region Список доступных команд Modbus

            // This fixed two-entry list has indexes that match bit 0 of byte 4 as read by
            // SendCommandTi.
            SendCommandTiList = new ObservableCollection<string>();
            SendCommandTiList.Add("03 " + Localization.ModbusHoldingRegisters);
            SendCommandTiList.Add("04 " + Localization.InputRegisters);

            // The TS command list varies with the firmware, so it comes from Encs3mV2Features
            // instead of being fixed here.
            SendCommandTsList = Encs3mV2Features.GetModbusDeviceSendCommandTsList(_viewModel);
            #endregion

            #region Список типов регистра ТИ

            // Index 0 is single and index 1 is double, matching bit 3 of byte 4.
            DoubleRegisterTiList = new ObservableCollection<string>();
            DoubleRegisterTiList.Add(Localization.ModbusRegisterSingleType);
            DoubleRegisterTiList.Add(Localization.ModbusRegisterDoubleType);

            #endregion

            #region Доступные типы управляющих воздействий и параметров для них

            // 0.2.0.4: Тип управляющего воздействия: сосредоточенное на одном адресе
            // 1 - сосредоточенное на двух адресах, 2 - распределенное

            TuTypeList = new ObservableCollection<string>();
            // Only two TU types are listed, so TuType receives 0 or 1 from the UI.
            TuTypeList.Add(Localization.AtOneAddress);
            TuTypeList.Add(Localization.AtTwoAddress);

            TuInverseList = new ObservableCollection<string>();
            TuInverseList.Add("OFF/ON");
            TuInverseList.Add("ON/OFF");
            #endregion

            #region Список типов протоколов

            ProtocolTypeList = new List<string>();
            ProtocolTypeList.Add("Modbus RTU");
            ProtocolTypeList.Add("Modbus TCP");

            #endregion

            // The only fixed row is the TS status entry. All other rows depend on the counts and
            // go through UpdateDynamicParameters.
            Parameters = new ObservableCollection<ParameterAddress>
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel)
            };

            // Init is called only after Parameters has been assigned.
            Init();

            // New devices default to index 1, which is Modbus TCP, and the setter also raises
            // PropertyChanged.
            ProtocolType = 1;
        }

        #endregion Конструктор

        #region Обновление после смены прошивки

        public override void UpdateVersion()
        {
            // The listed firmware-dependent visibilities are re-raised so that bindings query
            // Encs3mV2Features again after the firmware changes.
            OnPropertyChanged("StartAdrTuVisibility");
            OnPropertyChanged("DisableTsOprosaCommentVisibility");
            OnPropertyChanged("NumTuVisibility");
            OnPropertyChanged("ModbusSendCommandTsVisibility");
            OnPropertyChanged("ModbusTuSettingsVisibility");
        }

        #endregion Обновление после смены прошивки

        #region Копирование устройства

        public override void CopyNumParameters(Device device)
        {
            // The four counts are copied through the helpers that skip updates. This method
            // rebuilds no rows, raises no notifications and does not write Password bytes 0 and 1.
            SetNumTsWithoutUpdate(device.NumTs);
            SetNumTiWithoutUpdate(device.NumTi);
            SetNumTuWithoutUpdate(device.NumTu);
            SetNumSpWithoutUpdate(device.NumSp);
        }

        public override void CopySpecific(Device device)
        {
            // This is a direct cast, so passing a device that is not a ModbusDevice throws
            // InvalidCastException.
            ModbusDevice modbus = (ModbusDevice)device;

            // The values go through the setters, so bit packing, notifications and name refreshes
            // all happen. Only the two commands and the three TU settings are copied.
            SendCommandTs = modbus.SendCommandTs;
            SendCommandTi = modbus.SendCommandTi;

            TuType = modbus.TuType;
            TuMode = modbus.TuMode;
            TuInverse = modbus.TuInverse;
        }

        #endregion Копирование устройства

        #region Вспомогательные функции

        public override void UpdateParameters()
        {
            // TS and TI rows are rebuilt from the counts stored in Password bytes 1 and 0. Then
            // Init runs and the comment that depends on those counts is re-evaluated.
            UpdateDynamicParameters(Password[1], ParameterTypeEnum.Ts);
            UpdateDynamicParameters(Password[0], ParameterTypeEnum.Ti);
            Init();
            OnPropertyChanged("DisableTsOprosaCommentVisibility");
        }

        #endregion Вспомогательные функции
    }
}
