using PeldeZa.Extensions;
using PeldeZa.Properties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    /// <summary>
    /// Описывает ПУ Modbus
    /// </summary>
    public class ModbusDevice : Device
    {
        /// <summary>
        /// Тип опрашиваемого устройства
        /// </summary>
        public override TypePollingDeviceEnum Type { get { return TypePollingDeviceEnum.ModbusIed; } }

        /// <summary>
        /// Протокол опрашиваемого устройства
        /// </summary>
        public override TypePollingProtocolEnum Protocol { get { return TypePollingProtocolEnum.MODBUS; } }

        /// <summary>
        /// Возможность задать адрес ТУ
        /// </summary>
        public override bool CanSetTuAddress
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Возможность задать адрес аналоговых выходов
        /// </summary>
        public override bool CanSetSpAddress
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Комментарий первого стартового регистра ТU отображается
        /// </summary>
        public override bool TuAddressCommentAvailable
        {
            get
            {
                return true;
            }
        }

        # region Стартовый адрес ТС

        public override Visibility StartAdrTsVisibility { get { return Visibility.Visible; } }

        # endregion

        # region Стартовый адрес ТИ

        public override Visibility StartAdrTiVisibility { get { return Visibility.Visible; } }

        # endregion

        # region Отключить опрос ТS статуса устройства

        /// <summary>
        /// Видимость комментария "Отключить опрос ТS статуса устройства"
        /// </summary>
        public override Visibility DisableTsOprosaCommentVisibility
        {
            get
            {
                // The comment is shown only when the device has no TS and no TI signals and the
                // status TS poll is still enabled.
                if ((NumTs != 0) || (NumTi != 0) || DisableTsOprosa == true)
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Комментарий "Отключить опрос ТS статуса устройства"
        /// </summary>
        public string DisableTsOprosaComment
        {
            get
            {
                return Localization.DisableTsStatusPropertyComment;
            }
        }

        /// <summary>
        /// Полный комментарий "Отключить опрос ТS статуса устройства"
        /// </summary>
        public string DisableTsOprosaCommentToolTip
        {
            get
            {
                return Localization.DisableTsStatusPropertyFullComment;
            }
        }

        /// <summary>
        /// Обновить состояние свойства "Отключить опрос ТS статуса устройства"
        /// </summary>
        public override void UpdateDisableTsOprosa()
        {
            base.UpdateDisableTsOprosa();
            OnPropertyChanged("DisableTsOprosaCommentVisibility");
        }

        # endregion

        # region Количество сигналов ТС

        /// <summary>
        /// Видимость выбора количества сигналов телесигнализации
        /// </summary>
        public override Visibility NumTsVisibility { get { return Visibility.Visible; } }

        /// <summary>
        /// Количество сигналов телесигнализации
        /// </summary>
        public override ushort NumTs
        {
            // The TS count is stored in Password byte 1 rather than in a separate field.
            get { return Password[1]; }
            set
            {
                // This saves the unclamped value into _numTC. Only the stored byte is clamped to
                // 64, so 100 is kept as 100 in _numTC and written as 64 to Password[1].
                SetNumTsWithoutUpdate(value);
                // Количество считанных ТС не должно превышать 64
                Password[1] = (byte)(_numTC > 64 ? 64 : _numTC);

                // The dynamic parameter list is sized from the clamped byte, not from _numTC.
                UpdateDynamicParameters(Password[1], ParameterTypeEnum.Ts);

                OnPropertyChanged("NumTs");
                OnPropertyChanged("NumTsString");
                OnPropertyChanged("DisableTsOprosaCommentVisibility");
            }
        }

        # endregion

        # region Количество сигналов ТИ

        /// <summary>
        /// Видимость выбора количества измеренных величин
        /// </summary>
        public override Visibility NumTiVisibility { get { return Visibility.Visible; } }

        /// <summary>
        /// Количество измеренных величин
        /// </summary>
        public override ushort NumTi
        {
            // The TI count is stored in Password byte 0. It is clamped to 64 in the same way as
            // the TS count.
            get { return Password[0]; }
            set
            {
                SetNumTiWithoutUpdate(value);
                // Количество вычисленных ТИ не должно превышать 64
                Password[0] = (byte)(_numTI > 64 ? 64 : _numTI);

                UpdateDynamicParameters(Password[0], ParameterTypeEnum.Ti);

                OnPropertyChanged("NumTi");
                OnPropertyChanged("NumTiString");
                OnPropertyChanged("TiVisibility");
                OnPropertyChanged("DisableTsOprosaCommentVisibility");
            }
        }

        #endregion

        # region Количество сигналов ТУ

        /// <summary>
        /// Видимость выбора количества сигналов телеуправления
        /// </summary>
        public override Visibility NumTuVisibility { get { return Visibility.Visible; } }

        /// <summary>
        /// Количество сигналов телеуправления
        /// </summary>
        public override ushort NumTu
        {
            get { return _numTU; }
            set
            {
                // The TU count is capped at 2048 before it is stored, so larger inputs silently
                // become 2048.
                if (value > 2048)
                {
                    value = 2048;
                }
                SetNumTuWithoutUpdate(value);

                UpdateDynamicParameters(_numTU, ParameterTypeEnum.Tu);
                
                OnPropertyChanged("NumTu");
                OnPropertyChanged("NumTuString");
            }
        }

        # endregion

        # region Количество аналоговых выходов

        /// <summary>
        /// Описание "Записать в регистр"
        /// </summary>
        public override string SpDescription
        {
          get
            {
                return Localization.WriteToRegister;
            }
        }

        /// <summary>
        /// Видимость выбора количества аналоговых выходов
        /// </summary>
        public override Visibility NumSpVisibility { get { return Visibility.Visible; } }

        /// <summary>
        /// Количество аналоговых выходов
        /// </summary>
        public override ushort NumSp
        {
            get { return _numSp; }
            set
            {
                // The analog output count is capped at 256.
                if (value > 256)
                {
                    value = 256;
                }
                SetNumSpWithoutUpdate(value);

                UpdateDynamicParameters(_numSp, ParameterTypeEnum.Sp);

                OnPropertyChanged("NumSp");
                OnPropertyChanged("NumSpString");
            }
        }

        #endregion

        # region Настройки протокола Modbus

        /// <summary>
        /// Видимость настроек протокола Modbus
        /// </summary>
        public override Visibility ModbusVisibility { get { return Visibility.Visible; } }

        /// <summary>
        /// Список типа регистра для телеизмерений
        /// </summary>
        public ObservableCollection<string> SendCommandTiList { get; set; }

        /// <summary>
        /// Тип регистра для телеизмерений
        /// </summary>
        public byte SendCommandTi
        {
            // Bit 0 of Password[4] selects the TI register type: 0 means holding registers and 1
            // means input registers. This matches the order of SendCommandTiList.
            get { return (byte)(Password[4] & 0x01); }
            set
            {
                // Only bit 0 is replaced and the other bits of Password[4] are kept. For example,
                // 0x0A with value 1 gives 0x0B.
                Password[4] = (byte)((Password[4] & 0xfe) + (value & 0x01));

                OnPropertyChanged("SendCommandTi");
                OnPropertyChanged("SendCommandTiToolTip");
            }
        }

        /// <summary>
        /// Описание "Тип регистра для телеизмерений"
        /// </summary>
        public string SendCommandTiDescription
        {
          get
          {
            return Localization.Source;
          }
        }

        /// <summary>
        /// Тип регистра для телеизмерений (полный комментарий)
        /// </summary>
        public string SendCommandTiToolTip
        {
            get
            {
                if (SendCommandTi == 0)
                {
                    return Localization.ModbusCommandReadHoldingRegisters;
                }
                if (SendCommandTi == 1)
                {
                    return Localization.ModbusCommandReadInputRegisters;
                }
                // Unreachable, because the getter masks the value to a single bit.
                return "";
            }
        }

        /// <summary>
        /// Список источника данных для сигналов телесигнализации
        /// </summary>
        public List<string> SendCommandTsList { get; set; }

        /// <summary>
        /// Видимость выбора источника данных для сигналов телесигнализации
        /// </summary>
        public override Visibility ModbusSendCommandTsVisibility { get { return Visibility.Visible; } }

        /// <summary>
        /// Источник данных для сигналов телесигнализации
        /// </summary>
        public byte SendCommandTs
        {
            get
            {
                // How the TS source is packed into Password[4] depends on the controller features,
                // so decoding is delegated.
                return Encs3mEXFeatures.GetModbusDeviceSendCommandTs(_viewModel, Password[4]);
            }
            set
            {
                // Copied into a local variable because an indexer element cannot be passed by ref.
                byte password4 = Password[4];
                Encs3mEXFeatures.SetModbusDeviceSendCommandTs(_viewModel, ref password4, value);
                Password[4] = password4;

                OnPropertyChanged("SendCommandTs");
                OnPropertyChanged("SendCommandTsToolTip");

                // Parameter names depend on the TS source, so every name is refreshed.
                foreach (ParameterAddress param in Parameters)
                {
                    param.UpdateName();
                }
            }
        }

        /// <summary>
        /// Описание "Источник данных для сигналов телесигнализации"
        /// </summary>
        public string SendCommandTsDescription
        {
            get
            {
                return Localization.Source;
            }
        }

        /// <summary>
        /// Источник данных для сигналов телесигнализации (полный комментарий)
        /// </summary>
        public string SendCommandTsToolTip
        {
            get
            {
                // The case values 0 to 3 must stay in the same order as the list returned by
                // GetModbusDeviceSendCommandTsList.
                switch (SendCommandTs)
                {
                    case 0:
                        return Localization.ModbusCommandReadCoilStatus;
                    case 1:
                        return Localization.ModbusCommandReadDiscreteInputs;
                    case 2:
                        return Localization.ModbusCommandReadHoldingRegisters;
                    case 3:
                        return Localization.ModbusCommandReadInputRegisters;
                    default:
                        return "";
                }
            }
        }

        /// <summary>
        /// Видимость по выбору размера тегов 
        /// </summary>
        public override Visibility ModbusDoubleRegisterTiVisibility
        {
            get
            {
                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Список выбора размера тегов 
        /// </summary>
        public ObservableCollection<string> DoubleRegisterTiList { get; set; }

        /// <summary>
        /// Выбор размера тегов 
        /// </summary>
        public byte DoubleRegisterTi
        {
            get
            {
                // Bit 3 of Password[4] selects single (0) or double (1) registers for TI.
                return (byte)((Password[4] >> 3) & 0x01);
            }
            set
            {
                // Clears bit 3 and sets it from the low bit of the value. For example, 0x01 with
                // value 1 gives 0x09.
                Password[4] = (byte)((Password[4] & 0xf7) + ((value & 0x01) << 3));

                OnPropertyChanged("DoubleRegisterTi");
                OnPropertyChanged("DoubleRegisterTiToolTip");
                // The order list and the current order both depend on the register size, so they
                // are re-raised here.
                OnPropertyChanged("ModbusRegisterOrderTiVisibility");
                OnPropertyChanged("RegisterOrderTi");
                OnPropertyChanged("RegisterOrderTiList");

                foreach (ParameterAddress param in Parameters)
                {
                    param.UpdateName();
                }
            }
        }

        /// <summary>
        /// Описание по выбору размера тегов 
        /// </summary>
        public string DoubleRegisterTiDescription
        {
            get
            {
                return Localization.RegisterType;
            }
        }

        /// <summary>
        /// Полный комментарий по по выбору размера тегов 
        /// </summary>
        public string DoubleRegisterTiToolTip
        {
            get
            {
                if (DoubleRegisterTi != 0)
                {
                    return Localization.ModbusRegisterDoubleType;
                }
                return Localization.ModbusRegisterSingleType;
            }
        }

        /// <summary>
        /// Видимость порядок регистров
        /// </summary>
        public override Visibility ModbusRegisterOrderTiVisibility
        {
            get
            {
                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Список порядка регистров
        /// </summary>
        public List<EnumDescriptor> RegisterOrderTiList
        {
            get
            {
                // Single and double registers have separate order lists, and the register size bit
                // selects which list is used.
                if (DoubleRegisterTi != 0)
                {
                    return Encs3mEXFeatures.ModbusDeviceDoubleRegisterOrderTi_GetList(_viewModel);
                }
                else
                {
                    return Encs3mEXFeatures.ModbusDeviceRegisterOrderTi_GetList(_viewModel);
                }
            }
        }

        /// <summary>
        /// Порядок регистров
        /// </summary>
        public EnumDescriptor RegisterOrderTi
        {
            get
            {
                if (DoubleRegisterTi != 0)
                {
                    // Decoding the order from Password[4] also depends on the register size, so a
                    // value must be read with the same list that was used to write it.
                    return Encs3mEXFeatures.ModbusDeviceDoubleRegisterOrderTi_GetValue(_viewModel, Password[4]);
                }
                else
                {
                    return Encs3mEXFeatures.ModbusDeviceRegisterOrderTi_GetValue(_viewModel, Password[4]);
                }
            }
            set
            {
                // The encoder is chosen by the current register size. Set DoubleRegisterTi first,
                // because the order is encoded against whichever size is active.
                if (DoubleRegisterTi == 0)
                {
                    Password[4] = Encs3mEXFeatures.ModbusDeviceRegisterOrderTi_SetValue(_viewModel, Password[4], value);
                }
                else
                {
                    Password[4] = Encs3mEXFeatures.ModbusDeviceDoubleRegisterOrderTi_SetValue(_viewModel, Password[4], value);
                }

                OnPropertyChanged("RegisterOrderTi");
                OnPropertyChanged("RegisterOrderTiToolTip");
            }
        }

        /// <summary>
        /// Описание по выбору порядка регистров
        /// </summary>
        public string RegisterOrderTiDescription
        {
            get
            {
                return Localization.ModbusDoubleRegisterOrderDescription;
            }
        }

        /// <summary>
        /// Полный комментарий по по выбору размера тегов 
        /// </summary>
        public string RegisterOrderTiToolTip
        {
            get
            {
                // Assumes the getter returns a non-null descriptor.
                return String.Format("{0} - {1}", Localization.ModbusDoubleRegisterOrderDescription, RegisterOrderTi.ShortDescription);
            }
        }

        /// <summary>
        /// Видимость видимость настройки адреса через 1 регистр
        /// </summary>
        public Visibility ModbusTuSettingsVisibility
        {
            get
            {
                return Encs3mEXFeatures.ModbusDeviceTuSettingsVisibility(_viewModel);
            }
        }

        /// <summary>
        /// Список протокола настройки адреса через 1 регистр
        /// </summary>
        public ObservableCollection<string> TuTypeList { get; set; }

        /// <summary>
        /// Протокол настройки адреса через 1 регистр 
        /// </summary>
        public byte TuType
        {
            get
            {
                return _tuType;
            }
            set
            {
                _tuType = value;
                UpdateTuType();
            }
        }
        /// <summary>
        /// Unlike the Modbus settings above, TuType, TuMode and TuInverse are kept in fields and
        /// not in Password.
        /// </summary>
        private byte _tuType;

        /// <summary>
        /// Обновить свойства при изменении  настройки адреса через 1 регистр
        /// </summary>
        private void UpdateTuType()
        {
            OnPropertyChanged("TuType");
            OnPropertyChanged("ModbusTuModeVisibility");
            OnPropertyChanged("ModbusTuInverseVisibility");
            // TU address names depend on the addressing mode, so they are refreshed for each TU
            // parameter.
            Parameters.Where(p => p.IsTu == true).ForEach(p => p.UpdateAddressName());
        }

        /// <summary>
        /// Описание настройки адреса через 1 регистр
        /// </summary>
        public string TuTypeDescription
        {
            get
            {
                return Localization.ModbusTuTypePropertyDescription;
            }
        }

        /// <summary>
        /// Полный комментарий настройки адреса через 1 регистр
        /// </summary>
        public string TuTypeToolTip
        {
            get
            {
                return TuTypeDescription;
            }
        }

        /// <summary>
        /// Видимость Режим ТУ
        /// </summary>
        public Visibility ModbusTuModeVisibility
        {
            get
            {
                // Mode and inverse settings apply only when TuType is 1, the second entry in
                // TuTypeList.
                if (TuType != 1)
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    return Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Сбрасывать состояние в исходное положение
        /// </summary>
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
        private bool _tuMode;

        public string TuModeDescription
        {
            get
            {
                return Localization.WithReturnState;
            }
        }

        /// <summary>
        /// Полный комментарий сбрасывать состояние в исходное положение
        /// </summary>
        public string TuModeToolTip
        {
            get
            {
                return TuModeDescription;
            }
        }

        /// <summary>
        /// Видимость настройки режима ТУ
        /// </summary>
        public Visibility ModbusTuInverseVisibility
        {
            get
            {
                if (TuType != 1)
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    return Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Список порядка адресации
        /// </summary>
        public ObservableCollection<string> TuInverseList { get; set; }

        /// <summary>
        /// Порядок адресации 
        /// </summary>
        public byte TuInverse
        {
            get
            {
                return _tuInverse;
            }
            set
            {
                _tuInverse = value;
                UpdateTuInverse();
            }
        }
        private byte _tuInverse;

        /// <summary>
        /// Обновить свойства при изменении порядка адресации
        /// </summary>
        private void UpdateTuInverse()
        {
            OnPropertyChanged("TuInverse");
            Parameters.Where(p => p.IsTu == true).ForEach(p => p.UpdateAddressName());
        }

        /// <summary>
        /// Описание порядка адресации
        /// </summary>
        public string TuInverseDescription
        {
            get
            {
                return Localization.AddressingOrder;
            }
        }

        /// <summary>
        /// Полный комментарий порядка адресации
        /// </summary>
        public string TuInverseToolTip
        {
            get
            {
                return TuInverseDescription;
            }
        }

        # region Настройки протокола Modbus TCP

        /// <summary>
        /// Видимость выбора типа протокола Modbus TCP или Modbus RTU
        /// Протокол опроса устройства по умолчанию Modbus RTU
        /// </summary>
        public override bool ModbusProtocolTypeAvailable
        {
            get
            {
                return Encs3mEXFeatures.Device_Modbus_ProtocolTypeIsSupport(_viewModel, this);
            }
        }

        /// <summary>
        /// Список выбора типа протокола Modbus TCP или Modbus RTU
        /// </summary>
        public List<string> ProtocolTypeList { get; set; }

        /// <summary>
        /// Выбор типа протокола Modbus TCP или Modbus RTU 
        /// </summary>
        public byte ProtocolType
        {
            get
            {
                return _protocolType;
            }
            set
            {
                _protocolType = value;
                // This calls UpdateTuInverse, so it raises TuInverse and refreshes TU names.
                // ProtocolType itself gets no change notification, and UpdateProtocolType is not
                // called anywhere.
                UpdateTuInverse();
            }
        }
        private byte _protocolType;

        /// <summary>
        /// Обновить свойства при изменении типа протокола
        /// </summary>
        private void UpdateProtocolType()
        {
            OnPropertyChanged("ProtocolType");
        }

        /// <summary>
        /// Описание выбора типа протокола Modbus TCP или Modbus RTU
        /// </summary>
        public string ProtocolTypeDescription
        {
            get
            {
                return Localization.Protocol;
            }
        }

        /// <summary>
        /// Полный комментарий выбора типа протокола
        /// </summary>
        public string ProtocolTypeToolTip
        {
            get
            {
                return ProtocolTypeDescription;
            }
        }

        /// <summary>
        /// Обновить порт
        /// </summary>
        public override void UpdatePort()
        {
            base.UpdatePort();
            // Support for choosing the protocol type depends on the port, so availability is
            // re-evaluated when the port changes.
            OnPropertyChanged("ModbusProtocolTypeAvailable");
        }

        #endregion

        #endregion

        public ModbusDevice(Encs3mEXViewModel viewModel) : base(viewModel)
        {
            SendCommandTiList = new ObservableCollection<string>();
            SendCommandTiList.Add("03 " + Localization.ModbusHoldingRegisters);
            SendCommandTiList.Add("04 " + Localization.InputRegisters);

            // Uses _viewModel, which the base constructor sets before this line runs.
            SendCommandTsList = Encs3mEXFeatures.GetModbusDeviceSendCommandTsList(_viewModel);

            DoubleRegisterTiList = new ObservableCollection<string>();
            DoubleRegisterTiList.Add(Localization.ModbusRegisterSingleType);
            DoubleRegisterTiList.Add(Localization.ModbusRegisterDoubleType);

            TuTypeList = new ObservableCollection<string>();
            TuTypeList.Add(Localization.AtOneAddress);
            TuTypeList.Add(Localization.AtTwoAddress);

            TuInverseList = new ObservableCollection<string>();
            TuInverseList.Add("OFF/ON");
            TuInverseList.Add("ON/OFF");

            ProtocolTypeList = new List<string>();
            ProtocolTypeList.Add("Modbus RTU");
            ProtocolTypeList.Add("Modbus TCP");

            // Only the status TS entry is fixed here. TS, TI, TU and SP entries are added by
            // UpdateDynamicParameters when the counts are set.
            Parameters = new ObservableCollection<ParameterAddress>()
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel)
            };
            Init();

            // Defaults to the second entry of ProtocolTypeList.
            ProtocolType = 1;
        }

        /// <summary>
        /// Обновление свойств при изменении версии устройства
        /// </summary>
        public override void UpdateVersion()
        {
            OnPropertyChanged("DisableTsOprosaCommentVisibility");
            OnPropertyChanged("NumTuVisibility");
            OnPropertyChanged("ModbusSendCommandTsVisibility");
            OnPropertyChanged("ModbusTuSettingsVisibility");
        }

        /// <summary>
        /// Скопировать количество параметров
        /// </summary>
        /// <param name="device">Устройство с которого копируется информация</param>
        public override void CopyNumParameters(Device device)
        {
            // Only the stored counts are copied, without rebuilding parameters or clamping to 64.
            // UpdateParameters is expected to rebuild them afterwards.
            SetNumTsWithoutUpdate(device.NumTs);
            SetNumTiWithoutUpdate(device.NumTi);
            SetNumTuWithoutUpdate(device.NumTu);
        }

        /// <summary>
        /// Скопировать специфичные параметры
        /// </summary>
        /// <param name="device">Устройство с которого копируется информация</param>
        public override void CopySpecific(Device device)
        {
            // Throws InvalidCastException if the source is not a ModbusDevice.
            ModbusDevice mPTKMK = (ModbusDevice)device;
            // DoubleRegisterTi and RegisterOrderTi are not copied, so those bits of Password[4]
            // keep their current values.
            SendCommandTs = mPTKMK.SendCommandTs;
            SendCommandTi = mPTKMK.SendCommandTi;
            TuType = mPTKMK.TuType;
            TuMode = mPTKMK.TuMode;
            TuInverse = mPTKMK.TuInverse;
        }

        /// <summary>
        /// Обновить список элементов
        /// </summary>
        public override void UpdateParameters()
        {
            // Rebuilds TS and TI from the clamped counts in Password bytes 1 and 0. TU and SP are
            // not rebuilt here.
            UpdateDynamicParameters(Password[1], ParameterTypeEnum.Ts);
            UpdateDynamicParameters(Password[0], ParameterTypeEnum.Ti);
            Init();
            OnPropertyChanged("DisableTsOprosaCommentVisibility");
        }
     }
}
