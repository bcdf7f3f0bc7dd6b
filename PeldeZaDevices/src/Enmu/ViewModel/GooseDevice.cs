/*
 * Holds the settings of a device polled over GOOSE as a view model, and each setter raises
 * PropertyChanged so bound controls refresh. The settings are the subscription identifiers (IED,
 * logical device, control block, data set, GoID, ConfRev), the destination MAC, VLAN, APPID and
 * priority, the source MAC and the filtering flags. Numeric fields have string twins that parse
 * typed text through InputValueValidator and format it in decimal or hexadecimal, and several
 * setters clamp or mask input before storing it. The NumTs and NumTi counts are capped at 64 and
 * passed to UpdateDynamicParameters with the Ts or Ti type, and ParametersDI and ParametersAI
 * filter those entries back out of Parameters. The ImportScl command opens a subscriber wizard on
 * this device, and CopySpecific copies every setting and parameter from another GooseDevice.
 */
namespace PeldeZa.Devices.Enmu.ViewModel
{
    using PeldeZa.Devices.Enmu;
    using System;
    using System.Collections.ObjectModel;
    using System.Windows;
    using Properties;
    using Localization = PeldeZa.Properties.Localization;
    using Bradalia.Common;
    using PeldeZa.Encs.Common;
    using System.Linq;
    using System.Collections.Generic;

    /// <summary>
    /// Most settings are a field behind a property whose setter stores the value and then raises
    /// PropertyChanged by name. Those name strings must match the property names exactly, or bound
    /// controls will not refresh.
    /// </summary>
    public class GooseDevice : Device
    {
        private Iec61850GooseSubscriberWizard _gooseSubscriberWizard;
        /// <summary>
        /// These are public backing fields for the checkbox flags. Writing them directly skips the
        /// PropertyChanged that the matching properties raise.
        /// </summary>
        public bool _enableTestMode;
        public bool _checkTime;
        public bool _checkTest;

        private string _ied;
        private string _ld;
        private string _name;
        private string _datSet;
        private string _goID;
        /// <summary>
        /// Starts at 1, the same floor the ConfRev setter enforces, so a new device never shows 0.
        /// </summary>
        private uint _confRev = 1;

        /// <summary>
        /// The IsHex flags only choose how the matching string property formats and parses text.
        /// The stored ushort is the same in either mode.
        /// </summary>
        private bool _dstAddressVlanIdIsHex;
        private ushort _dstAddressVLAN;

        private bool _dstAddressAppidIsHex;
        private ushort _dstAddressAPPID;

        private byte _dstAddressPriority;

        public bool _ignoreVlan;
        public bool _useSrcAddr;


        #region Device property

        /// <summary>
        /// Тип для этого устройства
        /// </summary>
        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.Goose;
        /// <summary>
        /// Протокол
        /// </summary>
        public override TypePollingProtocolEnum Protocol => TypePollingProtocolEnum.GOOSE;

        /// <summary>
        /// Показывает, что таймаут отсутствует
        /// </summary>
        public override Visibility TimeoutAfterReceiveVisibility => Visibility.Collapsed;

        /// <summary>
        /// Показывает, что адреса отсутствуют
        /// </summary>
        public override bool IsHasAddress => false;

        /// <summary>
        /// Показывает, что устройство нумерованное
        /// </summary>
        public override bool IsNumericDevice => true;

        /// <summary>
        /// Видимость поля NumTs
        /// </summary>
        public override Visibility NumTsVisibility => Visibility.Visible;

        /// <summary>
        /// Выбор количества сигналов Ts
        /// </summary>
        public override ushort NumTs
        {
            get
            {
                // NumTs reads and writes the _numTC field.
                return _numTC;
            }
            set
            {
                // Counts above 64 are cut to 64 before anything else runs, so typing 100 stores
                // 64.
                if (value > 64)
                {
                    value = 64;
                }
                // The clamped value is stored first, and only then does UpdateDynamicParameters
                // receive the stored _numTC with ParameterTypeEnum.Ts. Swapping the two calls
                // would pass the old count.
                SetNumTsWithoutUpdate(value);

                UpdateDynamicParameters(_numTC, ParameterTypeEnum.Ts);

                // NumTsString is announced too, so text bound to the count refreshes together with
                // the number.
                OnPropertyChanged("NumTs");
                OnPropertyChanged("NumTsString");
            }
        }

        /// <summary>
        /// Установить значение NumTs без обновления электрических параметров
        /// без проверки значения
        /// </summary>
        /// <param name="numTs"></param>
        public override void SetNumTsWithoutUpdateAndCheck(ushort numTs)
        {
            // Applies the same 64 cap as the NumTs setter but writes straight into _numTC, with no
            // UpdateDynamicParameters call and no change notification. For example, 70 becomes 64
            // and 12 stays 12.
            _numTC = numTs > 64 ? (ushort)64 : numTs;
        }

        /// <summary>
        /// Видимость поля NumTi
        /// </summary>
        public override Visibility NumTiVisibility => Visibility.Visible;
        /// <summary>
        /// Выбор количества сигналов Ti
        /// </summary>
        public override ushort NumTi
        {
            get
            {
                return _numTI;
            }
            set
            {
                // Same 64 cap as NumTs: a request for 80 Ti signals stores 64.
                if (value > 64)
                {
                    value = 64;
                }
                SetNumTiWithoutUpdate(value);

                // Runs after the store, so UpdateDynamicParameters sees the new _numTI with
                // ParameterTypeEnum.Ti.
                UpdateDynamicParameters(_numTI, ParameterTypeEnum.Ti);

                OnPropertyChanged("NumTi");
                OnPropertyChanged("NumTiString");
                // TiVisibility is raised as well, so bindings re-read it after every count change.
                OnPropertyChanged("TiVisibility");
            }
        }

        /// <summary>
        /// Установить значение NumTi без обновления электрических параметров
        /// без проверки значения
        /// </summary>
        /// <param name="numTi"></param>
        public override void SetNumTiWithoutUpdateAndCheck(ushort numTi)
        {
            // Same cap as the NumTi setter, stored into _numTI with no parameter update and no
            // notification.
            _numTI = numTi > 64 ? (ushort)64 : numTi;
        }

        /// <summary>
        /// Видимость состава подписчиков
        /// </summary>
        public override Visibility GooseSubscriberVisibility => Visibility.Visible;
        #endregion

        #region Tabs & Controls
        /// <summary>
        /// Разрешить тестовый режим
        /// </summary>
        public bool EnableTestMode
        {
            get
            {
                return _enableTestMode;
            }
            set
            {
                _enableTestMode = value;
                OnPropertyChanged("EnableTestMode");
            }
        }

        /// <summary>
        /// Описание EnableTestMode
        /// </summary>
        public string EnableTestModeDescription
        {
            get
            {
                // The description and tooltip getters return fixed text, either localized
                // resources or literal labels, and keep no state.
                return Localization.AllowTestMode;
            }
        }

        /// <summary>
        /// Подсказка для EnableTestMode
        /// </summary>
        public string EnableTestModeToolTip
        {
            get
            {
                return Localization.EnableTestModePropertyFullDescription;
            }
        }

        /// <summary>
        /// Фильтрация по времени
        /// </summary>
        public bool CheckTime
        {
            get
            {
                return _checkTime;
            }
            set
            {
                _checkTime = value;
                OnPropertyChanged("CheckTime");
            }
        }

        /// <summary>
        /// Описание CheckTime
        /// </summary>
        public string CheckTimeDescription
        {
            get
            {
                return Localization.TimeStampFiltering;
            }
        }

        /// <summary>
        /// Подсказка для CheckTime
        /// </summary>
        public string CheckTimeToolTip
        {
            get
            {
                return Localization.GooseTimeStampFiltering;
            }
        }

        /// <summary>
        /// Фильтрация по тестовому режиму
        /// </summary>
        public bool CheckTest
        {
            get
            {
                return _checkTest;
            }
            set
            {
                _checkTest = value;
                OnPropertyChanged("CheckTest");
            }
        }

        /// <summary>
        /// Описание CheckTest
        /// </summary>
        public string CheckTestDescription
        {
            get
            {
                return Localization.TestModeFiltering;
            }
        }

        /// <summary>
        /// Подсказка для CheckTest
        /// </summary>
        public string CheckTestToolTip
        {
            get
            {
                return Localization.GooseTestModeFiltering;
            }
        }

        /// <summary>
        /// Наименование интеллектуального электрического устройства (IED name)
        /// </summary>
        public string Ied
        {
            get
            {
                return _ied;
            }
            set
            {
                _ied = value;
                OnPropertyChanged("Ied");
            }
        }

        /// <summary>
        /// Описание Ied
        /// </summary>
        public string IedDescription
        {
            get
            {
                return "IED";
            }
        }
        /// <summary>
        /// Подсказка для Ied
        /// </summary>
        public string IedToolTip
        {
            get
            {
                return Localization.IedName;
            }
        }

        /// <summary>
        /// Имя логического устройства (LD name)
        /// </summary>
        public string Ld
        {
            get
            {
                return _ld;
            }
            set
            {
                _ld = value;
                OnPropertyChanged("Ld");
            }
        }
        /// <summary>
        /// Описание LD
        /// </summary>
        public string LdDescription
        {
            get
            {
                return "Logical Device";
            }
        }
        /// <summary>
        /// Подсказка для LD
        /// </summary>
        public string LdToolTip
        {
            get
            {
                return Localization.LogicalDeviceName;
            }
        }

        /// <summary>
        /// Имя управляющего блока GOOSE (GoCBName)
        /// </summary>
        public string GoCBName
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
                OnPropertyChanged("GoCBName");
            }
        }

        /// <summary>
        /// Описание GoCBName
        /// </summary>
        public string GoCBNameDescription
        {
            get
            {
                return "GoCBName";
            }
        }

        /// <summary>
        /// Подсказка для GoCBName
        /// </summary>
        public string GoCBNameToolTip
        {
            get
            {
                return Localization.GooseControlBlockName;
            }
        }

        /// <summary>
        /// Имя датасета, который передается в GOOSE пакетах (DatSet)
        /// </summary>
        public string DataSet
        {
            get
            {
                return _datSet;
            }
            set
            {
                _datSet = value;
                OnPropertyChanged("DataSet");
            }
        }

        /// <summary>
        /// Описание DatSet
        /// </summary>
        public string DatSetDescription
        {
            get
            {
                return "DataSet";
            }
        }

        /// <summary>
        /// Подсказка для DatSet
        /// </summary>
        public string DatSetToolTip
        {
            get
            {
                return "DataSet";
            }
        }

        /// <summary>
        /// Идентификатор GOOSE (GoID)
        /// </summary>
        public string GoID
        {
            get
            {
                return _goID;
            }
            set
            {
                _goID = value;
                OnPropertyChanged("GoID");
            }
        }
        /// <summary>
        /// Описание GoID
        /// </summary>
        public string GoIDDescription
        {
            get
            {
                return "GoID (AppID)";
            }
        }
        /// <summary>
        /// Подсказка для GoID
        /// </summary>
        public string GoIDToolTip
        {
            get
            {
                return Localization.GooseIdentifier;
            }
        }
        /// <summary>
        /// Ревизия конфигурации (ConfRev), не меньше 1
        /// </summary>
        public uint ConfRev
        {
            get
            {
                return _confRev;
            }
            set
            {
                // Zero is the only uint below 1, so this turns 0 into 1 and passes every other
                // value through unchanged.
                _confRev = value < 1 ? 1 : value;
                OnPropertyChanged("ConfRev");
                OnPropertyChanged("ConfRevString");
            }
        }

        public string ConfRevString
        {
            get
            {
                return ConfRev.ToString();
            }
            set
            {
                // Typed text goes to InputValueValidator.ConvertToUint32Valid together with the
                // current ConfRev. The result is assigned through ConfRev, so the floor of 1 still
                // applies.
                ConfRev = InputValueValidator.ConvertToUint32Valid(value, ConfRev);
                OnPropertyChanged("ConfRevString");
            }
        }

        public string ConfRevDescription
        {
            get
            {
                return "ConfRev";
            }
        }

        public string ConfRevToolTip
        {
            get
            {
                return ConfRevDescription;
            }
        }

        /// <summary>
        /// Адрес GOOSE, MAC адрес
        /// </summary>
        public GooseMacAddr DstAddressAddr { get; set; }


        public string DstAddressAddrDescription
        {
            get
            {
                return Localization.MacAddress;
            }
        }

        public string DstAddressAddrToolTip
        {
            get
            {
                return Localization.GooseMacAddress;
            }
        }
        public bool DstAddressVlanIdIsHex
        {
            get
            {
                return _dstAddressVlanIdIsHex;
            }
            set
            {
                // Switching radix raises DstAddressVlanIdFormat and DstAddressVLANString, so the
                // label shows DEC or HEX and the field re-renders. For example, 255 shows as 255
                // in decimal mode and as FF in hex mode.
                _dstAddressVlanIdIsHex = value;
                OnPropertyChanged("DstAddressVlanIdIsHex");
                OnPropertyChanged("DstAddressVlanIdFormat");
                OnPropertyChanged("DstAddressVLANString");
            }
        }

        public string DstAddressVlanIdFormat
        {
            get
            {
                if (!DstAddressVlanIdIsHex)
                {
                    return "DEC";
                }
                else
                {
                    return "HEX";
                }
            }
        }

        /// <summary>
        /// Адрес назначения: ID VLAN
        /// </summary>
        public ushort DstAddressVLAN
        {
            get
            {
                return _dstAddressVLAN;
            }
            set
            {
                // Stored IDs range from 0 to 4095. For example, 5000 (0x1388) is stored as 0x388,
                // which is 904.
                _dstAddressVLAN = (ushort)(value & 0xFFF); // only 12 bit used
                OnPropertyChanged("DstAddressVLAN");
                OnPropertyChanged("DstAddressVLANString");
            }
        }

        public string DstAddressVLANString
        {
            get
            {
                // Both branches format without a prefix, and ToString("X") gives uppercase hex, so
                // 4095 shows as FFF.
                if (!DstAddressVlanIdIsHex) return DstAddressVLAN.ToString();
                else return DstAddressVLAN.ToString("X");
            }
            set
            {
                // Hex mode parses with ConvertToUint16HexValid and decimal mode with
                // ConvertToUint16Valid, each given the current VLAN. The result goes through
                // DstAddressVLAN, so typed text is masked to 12 bits as well.
                DstAddressVLAN = DstAddressVlanIdIsHex
                    ? InputValueValidator.ConvertToUint16HexValid(value, DstAddressVLAN)
                    : InputValueValidator.ConvertToUint16Valid(value, DstAddressVLAN);
                OnPropertyChanged("DstAddressVLANString");
            }
        }

        public string DstAddressVLANDescription
        {
            get
            {
                return "VLAN ID";
            }
        }

        public string DstAddressVLANToolTip
        {
            get
            {
                return DstAddressVLANDescription;
            }
        }

        /// <summary>
        /// Адрес назначения: ID приложения
        /// </summary>
        public bool DstAddressAppidIsHex
        {
            get
            {
                return _dstAddressAppidIsHex;
            }
            set
            {
                // Like the VLAN flag, this changes only the formatting and parsing of
                // DstAddressAPPIDString, never the stored APPID.
                _dstAddressAppidIsHex = value;
                OnPropertyChanged("DstAddressAppidIsHex");
                OnPropertyChanged("DstAddressAppidFormat");
                OnPropertyChanged("DstAddressAPPIDString");
            }
        }

        public string DstAddressAppidFormat
        {
            get
            {
                if (!DstAddressAppidIsHex)
                {
                    return "DEC";
                }
                else
                {
                    return "HEX";
                }
            }
        }

        public ushort DstAddressAPPID
        {
            get
            {
                return _dstAddressAPPID;
            }
            set
            {
                // Unlike the VLAN ID, the APPID keeps all 16 bits, from 0 to 65535.
                _dstAddressAPPID = value;
                OnPropertyChanged("DstAddressAPPID");
                OnPropertyChanged("DstAddressAPPIDString");
            }
        }

        public string DstAddressAPPIDString
        {
            get
            {
                if (!DstAddressAppidIsHex) return DstAddressAPPID.ToString();
                else return DstAddressAPPID.ToString("X");
            }
            set
            {
                // Uses the same radix-dependent parsing as DstAddressVLANString, passing the
                // current _dstAddressAPPID to the converter.
                DstAddressAPPID = DstAddressAppidIsHex
                    ? InputValueValidator.ConvertToUint16HexValid(value, _dstAddressAPPID)
                    : InputValueValidator.ConvertToUint16Valid(value, _dstAddressAPPID);
                OnPropertyChanged("DstAddressAPPID");
            }
        }

        public string DstAddressAPPIDDescription
        {
            get
            {
                return "Application ID";
            }
        }

        public string DstAddressAPPIDToolTip
        {
            get
            {
                return DstAddressAPPIDDescription;
            }
        }

        /// <summary>
        /// Приоритет
        /// </summary>
        public byte DstAddressPriority
        {
            get
            {
                return _dstAddressPriority;
            }
            set
            {
                // Allowed values are 0 to 7: 9 is stored as 1 and 10 as 2.
                _dstAddressPriority = (byte)(value & 0x7); // only 3 bit used
                OnPropertyChanged("DstAddressPriority");
                OnPropertyChanged("DstAddressPriorityString");
            }
        }

        public string DstAddressPriorityString
        {
            get
            {
                return DstAddressPriority.ToString();
            }
            set
            {
                // The byte from ConvertToByteValid goes through DstAddressPriority, so typed
                // values are masked to 3 bits too.
                DstAddressPriority = InputValueValidator.ConvertToByteValid(value, DstAddressPriority);
                OnPropertyChanged("DstAddressPriorityString");
            }
        }

        public string DstAddressPriorityDescription
        {
            get
            {
                return Localization.PriorityVlan;
            }
        }

        public string DstAddressPriorityToolTip
        {
            get
            {
                return DstAddressPriorityDescription;
            }
        }

        /// <summary>
        /// Игнорировать VLAN
        /// </summary>
        public bool IgnoreVlan
        {
            get
            {
                return _ignoreVlan;
            }
            set
            {
                _ignoreVlan = value;
                OnPropertyChanged("IgnoreVlan");
            }
        }

        /// <summary>
        /// Описание IgnoreVlan
        /// </summary>
        public string IgnoreVlanDescription
        {
            get
            {
                return Localization.IgnoreVlan;
            }
        }

        /// <summary>
        /// Подсказка для IgnoreVlan
        /// </summary>
        public string IgnoreVlanToolTip
        {
            get
            {
                return IgnoreVlanDescription;
            }
        }

        /// <summary>
        /// Использовать MAC адрес источника
        /// </summary>
        public bool UseSrcAddr
        {
            get
            {
                return _useSrcAddr;
            }
            set
            {
                _useSrcAddr = value;
                OnPropertyChanged("UseSrcAddr");
                // SrcAddrVisibility is computed from UseSrcAddr, so it must be raised here for the
                // source MAC field to show or hide when the flag toggles.
                OnPropertyChanged("SrcAddrVisibility");
            }
        }

        /// <summary>
        /// Описание UseSrcAddr
        /// </summary>
        public string UseSrcAddrDescription
        {
            get
            {
                return Localization.SourceMacAddress;
            }
        }

        /// <summary>
        /// Подсказка для UseSrcAddr
        /// </summary>
        public string UseSrcAddrToolTip
        {
            get
            {
                return Localization.IedGooseUseSrcAddrPropertyDescription;
            }
        }

        /// <summary>
        /// Видимость параметра SrcAddr
        /// </summary>
        public Visibility SrcAddrVisibility
        {
            get
            {
                // Returns Collapsed rather than Hidden, so the source MAC row takes no layout
                // space while UseSrcAddr is false.
                if (!UseSrcAddr)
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
        /// MAC адрес источника
        /// </summary>
        public MAC_adr SrcAddr { get; set; }

        /// <summary>
        /// Описание SrcAddr
        /// </summary>
        public string SrcAddrDescription
        {
            get
            {
                return Localization.MacAddress;
            }
        }

        /// <summary>
        /// Подсказка для SrcAddr
        /// </summary>
        public string SrcAddrToolTip
        {
            get
            {
                return Localization.SourceMacAddress;
            }
        }
        #endregion

        /// <summary>
        /// Список параметров дискретных входов
        /// </summary>
        public List<ParameterAddress> ParametersDI
        {
            get
            {
                // Builds a new list on every read by filtering Parameters to ParameterTypeEnum.Ts.
                // The TsOprosa entry added by the constructor is left out. Adding or removing
                // items in the returned list does not change Parameters.
                return this.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ts).ToList();
            }
        }

        /// <summary>
        /// Список параметров аналоговых входов
        /// </summary>
        public List<ParameterAddress> ParametersAI
        {
            get
            {
                // Same filter as ParametersDI, but for ParameterTypeEnum.Ti, again as a new list
                // on every read.
                return this.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ti).ToList();
            }
        }


        #region Команды
        /// <summary>
        /// A bound command whose action, set in the constructor, ignores its parameter and calls
        /// ImportSclFile.
        /// </summary>
        public DelegateCommand ImportScl { get; set; }

        /// <summary>
        /// Открывает мастер подписки на GOOSE.
        /// </summary>
        private void ImportSclFile()
        {
            // Each call builds a new wizard that receives this instance and replaces whatever
            // _gooseSubscriberWizard held before.
            _gooseSubscriberWizard = new Iec61850GooseSubscriberWizard(this);
            _gooseSubscriberWizard.ShowDialog();
        }
        #endregion

        public GooseDevice(EnmuViewModel viewModel)
            : base(viewModel)
        {
            // Assigns _viewModel from the constructor argument, after the base constructor has
            // run.
            _viewModel = viewModel;
            // Both MAC objects are created here, so CopySpecific, which writes their MACstring,
            // finds them non-null.
            DstAddressAddr = new GooseMacAddr();
            SrcAddr = new MAC_adr();
            // The initial list holds a single TsOprosa entry. Ts and Ti entries are added through
            // the NumTs and NumTi handling, not here.
            Parameters = new ObservableCollection<ParameterAddress>
                        {
                            new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel)
                        };


            ImportScl = new DelegateCommand((p) => { ImportSclFile(); });
            // Init runs once Parameters and the command exist. IgnoreVlan is set to true after it,
            // so a new device ends its construction with VLAN ignored.
            Init();
            IgnoreVlan = true;
        }


        public override void CopySpecific(Device device)
        {
            // The cast throws InvalidCastException when device is not a GooseDevice, so callers
            // must pass the same type.
            GooseDevice specDevice = (GooseDevice)device;
            // Port and the counts are read through the base Device type. The counts use
            // SetNumTsWithoutUpdate and SetNumTiWithoutUpdate, so unlike the NumTs and NumTi
            // setters no UpdateDynamicParameters call runs here.
            Port = device.Port;
            SetNumTsWithoutUpdate(device.NumTs);
            SetNumTiWithoutUpdate(device.NumTi);
            Ied = specDevice.Ied;
            Ld = specDevice.Ld;
            GoCBName = specDevice.GoCBName;
            DataSet = specDevice.DataSet;
            GoID = specDevice.GoID;
            // Copying through the properties re-applies their rules: the ConfRev floor of 1 here,
            // then the 12-bit VLAN mask and the 3-bit priority mask.
            ConfRev = specDevice.ConfRev;
            // MAC addresses are copied as text into this device's own GooseMacAddr and MAC_adr
            // objects, so the source objects are not shared.
            DstAddressAddr.MACstring = specDevice.DstAddressAddr.MACstring;
            DstAddressVLAN = specDevice.DstAddressVLAN;
            DstAddressAPPID = specDevice.DstAddressAPPID;
            DstAddressPriority = specDevice.DstAddressPriority;
            IgnoreVlan = specDevice.IgnoreVlan;
            UseSrcAddr = specDevice.UseSrcAddr;
            SrcAddr.MACstring = specDevice.SrcAddr.MACstring;
            EnableTestMode = specDevice.EnableTestMode;
            CheckTime = specDevice.CheckTime;
            CheckTest = specDevice.CheckTest;
            // Copies parameters one by one at matching indices, bounded by this device's count.
            // The source must have at least as many Parameters, or its indexer throws.
            for (int i = 0; i < Parameters.Count; i++)
            {
                Parameters[i].Copy(device.Parameters[i]);
            }
        }
    }

}
