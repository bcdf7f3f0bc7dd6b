/*
 * Holds the bindable settings of a device that subscribes to GOOSE messages: IED, logical device,
 * control block, data set, GoID, ConfRev, destination MAC, VLAN, APPID, priority, source MAC and
 * filtering flags. Most editable values come in pairs. A typed property clamps or masks the value
 * and raises change notifications. A string property parses text through InputValueValidator and
 * writes back through the typed setter, so the same limits apply to typed text. The constructor
 * seeds the parameter list and the SCL import command, and CopySpecific copies these settings from
 * another GooseDevice into this one.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using PeldeZa.Encs;
using PeldeZa.Encs.Common;
using EnsCommon;
using PeldeZa.Properties;
using Es.Devices.Common;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    /// <summary>
    /// GOOSE-specific Device: its overrides fix the type and protocol, hide the address and
    /// receive-timeout fields, and cap discrete and analog signal counts at 64.
    /// </summary>
    public class GooseDevice : Device
    {
        #region Свойства

        /// <summary>
        /// Starts at 1, the lowest value the ConfRev setter accepts.
        /// </summary>
        private uint _confRev = 1;

        /// <summary>
        /// Скоростной канальный интерфейс IEC 61850-8-1 (GOOSE)
        /// </summary>
        public override TypePollingDeviceEnum Type
        {
            // Constant for this class; together with Protocol it marks the device as a GOOSE
            // subscriber.
            get { return TypePollingDeviceEnum.Goose; }
        }
        public override TypePollingProtocolEnum Protocol
        {
            get { return TypePollingProtocolEnum.GOOSE; }
        }

        /// <summary>
        /// Видимость свойства "Время ожидания до следующего символа"
        /// </summary>
        public override Visibility TimeoutAfterReceiveVisibility
        {
            get { return Visibility.Collapsed; }
        }


        /// <summary>
        /// Адрес невозможно редактировать
        /// </summary>
        public override bool IsHasAddress
        {
            get { return false; }
        }

        public override bool IsNumericDevice
        {
            get { return true; }
        }

        /// <summary>
        /// Количество дискретных сигналов
        /// </summary>
        public override System.Windows.Visibility NumTsVisibility
        {
            get { return Visibility.Visible; }
        }


        /// <summary>
        /// Количество дискретных сигналов
        /// </summary>
        public override ushort NumTs
        {
            get { return _numTC; }
            set
            {
                // The value is clamped first, so both the stored count and the
                // UpdateDynamicParameters call below see at most 64; for example, 100 is stored as
                // 64 and 20 stays 20.
                if (value > 64) value = 64;
                SetNumTsWithoutUpdate(value);
                // Passes the field rather than value, so the parameter update uses whatever
                // SetNumTsWithoutUpdate stored.
                UpdateDynamicParameters(_numTC, ParameterTypeEnum.Ts);
                // Both the number and its string form are notified, so bound fields of either kind
                // refresh.
                OnPropertyChanged("NumTs");
                OnPropertyChanged("NumTsString");
            }
        }

        /// <summary>
        /// Устанавливает количество дискретных сигналов (не более 64)
        /// </summary>
        /// <param name="numTs"></param>
        public override void SetNumTsWithoutUpdateAndCheck(ushort numTs)
        {
            // Same 64 limit as the NumTs setter, but with no parameter update and no
            // notifications; 70 becomes 64.
            _numTC = (numTs > 64) ? (ushort)64 : numTs;
        }
        
        /// <summary>
        /// Количество аналоговых сигналов
        /// </summary>
        public override System.Windows.Visibility NumTiVisibility
        {
            get { return Visibility.Visible; }
        }


        /// <summary>
        /// Количество аналоговых сигналов
        /// </summary>
        public override ushort NumTi
        {
            get { return _numTI; }
            set
            {
                // Same clamp as NumTs; the extra TiVisibility notification below lets the view
                // re-evaluate analog visibility after the count changes.
                if (value > 64) value = 64;
                SetNumTiWithoutUpdate(value);
                UpdateDynamicParameters(_numTI, ParameterTypeEnum.Ti);
                OnPropertyChanged("NumTi");
                OnPropertyChanged("NumTiString");
                OnPropertyChanged("TiVisibility");
            }
        }

        /// <summary>
        /// Устанавливает количество аналоговых сигналов (не более 64)
        /// </summary>
        /// <param name="numTi"></param>
        public override void SetNumTiWithoutUpdateAndCheck(ushort numTi)
        {
            // Mirrors the NumTs variant: values above 64 are cut to 64 without updating parameters
            // or notifying.
            _numTI = (numTi > 64) ? (ushort)64 : numTi;
        }


        /// <summary>
        /// Видимость настроек подписки GOOSE
        /// </summary>
        public override Visibility GooseSubscriberVisibility
        {
            get { return Visibility.Visible; }
        }

        /// <summary>
        /// Public field beside the property; writing the field directly skips OnPropertyChanged, so
        /// bound views do not refresh.
        /// </summary>
        public bool _enableTestMode;

        /// <summary>
        /// Возможность работы в тестовром режиме
        /// </summary>
        public bool EnableTestMode
        {
            get { return _enableTestMode; }
            set { _enableTestMode = value; OnPropertyChanged("EnableTestMode"); }
        }
        /// <summary>
        /// Description and ToolTip properties return label texts for the property editor; they have
        /// no setters and read no device state.
        /// </summary>
        public string EnableTestModeDescription
        {
            get { return Localization.AllowTestMode; }
        }
        public string EnableTestModeToolTip
        {
            get { return Localization.EnableTestModePropertyFullDescription; }
        }

        /// <summary>
        /// Public like _enableTestMode, so direct writes bypass the CheckTime notification.
        /// </summary>
        public bool _checkTime;
        public bool CheckTime
        {
            get { return _checkTime; }
            set { _checkTime = value; OnPropertyChanged("CheckTime"); }
        }
        public string CheckTimeDescription
        {
            get { return Localization.TimeStampFiltering; }
        }
        public string CheckTimeToolTip
        {
            get { return Localization.GooseTimeStampFiltering; }
        }

        /// <summary>
        /// Public like _enableTestMode, so direct writes bypass the CheckTest notification.
        /// </summary>
        public bool _checkTest;
        public bool CheckTest
        {
            get { return _checkTest; }
            set { _checkTest = value; OnPropertyChanged("CheckTest"); }
        }
        public string CheckTestDescription
        {
            get { return Localization.TestModeFiltering; }
        }
        public string CheckTestToolTip
        {
            get { return Localization.GooseTestModeFiltering; }
        }

        private string _ied;
        public string Ied
        {
            get { return _ied; }
            set { _ied = value; OnPropertyChanged("Ied"); }
        }
        public string IedDescription
        {
            // A literal rather than a Localization entry, as are the other protocol-term
            // descriptions below.
            get { return "IED"; }
        }
        public string IedToolTip
        {
            get { return Localization.IedName; }
        }

      
        private string _ld;
        public string Ld
        {
            get { return _ld; }
            set { _ld = value; OnPropertyChanged("Ld"); }
        }
        public string LdDescription
        {
            get { return "Logical Device"; }
        }
        public string LdToolTip
        {
            get { return Localization.LogicalDeviceName; }
        }

        private string _name;
        public string GoCBName
        {
            get { return _name; }
            set { _name = value; OnPropertyChanged("GoCBName"); }
        }
        public string GoCBNameDescription
        {
            get { return "GoCBName"; }
        }
        public string GoCBNameToolTip
        {
            get { return Localization.GooseControlBlockName; }
        }

        private string _datSet;
        public string DataSet
        {
            get { return _datSet; }
            set { _datSet = value; OnPropertyChanged("DataSet"); }
        }
        public string DatSetDescription
        {
            get { return "DataSet"; }
        }
        public string DatSetToolTip
        {
            get { return "DataSet"; }
        }

        private string _goID;
        public string GoID
        {
            get { return _goID; }
            set { _goID = value; OnPropertyChanged("GoID"); }
        }
        public string GoIDDescription
        {
            get { return "GoID (AppID)"; }
        }
        public string GoIDToolTip
        {
            get { return Localization.GooseIdentifier; }
        }


        public uint ConfRev
        {
            get { return _confRev; }
            // Values below 1 become 1, so 0 is stored as 1; ConfRevString is notified too because
            // the text is derived from ConfRev.
            set { _confRev = (value < 1) ? 1 : value; OnPropertyChanged("ConfRev"); OnPropertyChanged("ConfRevString"); }
        }
        public string ConfRevString
        {
            get { return ConfRev.ToString(); }
            set
            {
                // Goes through the ConfRev setter so the minimum of 1 also applies to typed text;
                // the current value is passed as the converter's second argument.
                ConfRev = InputValueValidator.ConvertToUint32Valid(value, ConfRev);
                OnPropertyChanged("ConfRevString");
            }
        }
        public string ConfRevDescription
        {
            get { return "ConfRev"; }
        }
        public string ConfRevToolTip
        {
            get { return ConfRevDescription; }
        }

        /// <summary>
        /// Created in the constructor; CopySpecific copies only its MACstring into this instance
        /// instead of replacing it.
        /// </summary>
        public GooseMacAddr DstAddressAddr { get; set; }
        public string DstAddressAddrDescription
        {
            get { return Localization.MacAddress; }
        }
        public string DstAddressAddrToolTip
        {
            get { return Localization.GooseMacAddress; }
        }

        private bool _dstAddressVlanIdIsHex = false;
        public bool DstAddressVlanIdIsHex
        {
            get { return _dstAddressVlanIdIsHex; }
            set
            {
                // Changing the base leaves the stored VLAN untouched; notifying
                // DstAddressVLANString makes the view redraw the same number in the new base.
                _dstAddressVlanIdIsHex = value;
                OnPropertyChanged("DstAddressVlanIdIsHex");
                OnPropertyChanged("DstAddressVlanIdFormat");
                OnPropertyChanged("DstAddressVLANString");
            }
        }
        public string DstAddressVlanIdFormat
        {
            get { return DstAddressVlanIdIsHex ? "HEX" : "DEC"; }
        }

        private ushort _dstAddressVLAN;
        public ushort DstAddressVLAN
        {
            get { return _dstAddressVLAN; }
            // Keeps only the low 12 bits, giving a range of 0 to 4095; for example, 5000 (0x1388)
            // is stored as 904 (0x388).
            set { _dstAddressVLAN = (ushort)(value & 0xFFF); OnPropertyChanged("DstAddressVLAN"); OnPropertyChanged("DstAddressVLANString"); }
        }
        public string DstAddressVLANString
        {
            // The text follows the selected base: 255 reads as FF in hex mode and as 255 in
            // decimal mode.
            get { return DstAddressVlanIdIsHex ? DstAddressVLAN.ToString("X") : DstAddressVLAN.ToString(); }
            set
            {
                // Picks the hex or decimal converter from the current flag, then stores through
                // DstAddressVLAN, so the 12-bit mask also applies to parsed text.
                DstAddressVLAN = DstAddressVlanIdIsHex ? 
                    InputValueValidator.ConvertToUint16HexValid(value, DstAddressVLAN) : InputValueValidator.ConvertToUint16Valid(value, DstAddressVLAN);
                OnPropertyChanged("DstAddressVLANString");
            }
        }
        public string DstAddressVLANDescription
        {
            get { return "VLAN ID"; }
        }
        public string DstAddressVLANToolTip
        {
            get { return DstAddressVLANDescription; }
        }

        private bool _dstAddressAppidIsHex = false;
        public bool DstAddressAppidIsHex
        {
            get { return _dstAddressAppidIsHex; }
            set
            {
                // As with VLAN, only the display base changes; DstAddressAPPIDString is notified
                // so the value is redrawn.
                _dstAddressAppidIsHex = value;
                OnPropertyChanged("DstAddressAppidIsHex");
                OnPropertyChanged("DstAddressAppidFormat");
                OnPropertyChanged("DstAddressAPPIDString");
            }
        }
        public string DstAddressAppidFormat
        {
            get { return DstAddressAppidIsHex ? "HEX" : "DEC"; }
        }

        private ushort _dstAddressAPPID;
        public ushort DstAddressAPPID
        {
            get { return _dstAddressAPPID; }
            // No mask here, so the full 16-bit range of 0 to 65535 is kept.
            set { _dstAddressAPPID = value; OnPropertyChanged("DstAddressAPPID"); OnPropertyChanged("DstAddressAPPIDString"); }
        }
        public string DstAddressAPPIDString
        {
            get { return DstAddressAppidIsHex ? DstAddressAPPID.ToString("X") : DstAddressAPPID.ToString(); }
            set
            {
                // Parses in the base chosen by DstAddressAppidIsHex and passes the field as the
                // converter's second argument; the DstAddressAPPID setter raises both
                // notifications.
                DstAddressAPPID = DstAddressAppidIsHex ?
                    InputValueValidator.ConvertToUint16HexValid(value, _dstAddressAPPID) : InputValueValidator.ConvertToUint16Valid(value, _dstAddressAPPID);
                OnPropertyChanged("DstAddressAPPID");
            }
        }
        public string DstAddressAPPIDDescription
        {
            get { return "Application ID"; }
        }
        public string DstAddressAPPIDToolTip
        {
            get { return DstAddressAPPIDDescription; }
        }

        private byte _dstAddressPriority;
        public byte DstAddressPriority
        {
            get { return _dstAddressPriority; }
            // Only the low 3 bits are kept, giving a range of 0 to 7; 9 is stored as 1.
            set { _dstAddressPriority = (byte)(value & 7); OnPropertyChanged("DstAddressPriority"); OnPropertyChanged("DstAddressPriorityString"); }
        }
        public string DstAddressPriorityString
        {
            get { return DstAddressPriority.ToString(); }
            // The converted byte is then masked by the DstAddressPriority setter, so a converted
            // 12 is stored as 4.
            set { DstAddressPriority = InputValueValidator.ConvertToByteValid(value, DstAddressPriority); OnPropertyChanged("DstAddressPriorityString"); }
        }
        public string DstAddressPriorityDescription
        {
            get { return Localization.PriorityVlan; }
        }
        //Приоритет/VLAN
        public string DstAddressPriorityToolTip
        {
            get { return DstAddressPriorityDescription; }
        }

        /// <summary>
        /// Public like _enableTestMode, so direct writes bypass the IgnoreVlan notification.
        /// </summary>
        public bool _ignoreVlan;
        public bool IgnoreVlan
        {
            get { return _ignoreVlan; }
            set { _ignoreVlan = value; OnPropertyChanged("IgnoreVlan"); }
        }
        public string IgnoreVlanDescription
        {
            get { return Localization.IgnoreVlan; }
        }
        public string IgnoreVlanToolTip
        {
            get { return IgnoreVlanDescription; }
        }

        /// <summary>
        /// Public like _enableTestMode; a direct write also skips the SrcAddrVisibility
        /// notification.
        /// </summary>
        public bool _useSrcAddr;
        public bool UseSrcAddr
        {
            get { return _useSrcAddr; }
            // SrcAddrVisibility is derived from this flag, so it is notified here to show or
            // collapse the source MAC fields.
            set { _useSrcAddr = value; OnPropertyChanged("UseSrcAddr"); OnPropertyChanged("SrcAddrVisibility"); }
        }
        public string UseSrcAddrDescription
        {
            get { return Localization.SourceMacAddress; }
        }
        public string UseSrcAddrToolTip
        {
            get { return Localization.IedGooseUseSrcAddrPropertyDescription; }
        }

        public Visibility SrcAddrVisibility
        {
            get { return UseSrcAddr ? Visibility.Visible : Visibility.Collapsed; }
        }
        /// <summary>
        /// Created in the constructor; CopySpecific writes into it through MACstring.
        /// </summary>
        public MAC_adr SrcAddr { get; set; }
        public string SrcAddrDescription
        {
            get { return Localization.MacAddress; }
        }
        public string SrcAddrToolTip
        {
            get { return Localization.SourceMacAddress; }
        }

        public List<ParameterAddress> ParametersDI
        {
            // Builds a new list from the current Parameters on every read, keeping only Ts
            // entries; adding to or removing from the returned list does not change Parameters.
            get { return Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ts).ToList(); }
        }
        public List<ParameterAddress> ParametersAI
        {
            // Same as ParametersDI, but for Ti entries.
            get { return Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ti).ToList(); }
        }

        #endregion Свойства

        #region Конструктор и команды

        /// <summary>
        /// Holds the last wizard opened by ImportSclFile; each import replaces it.
        /// </summary>
        private Iec61850GooseSubscriberWizard _gooseSubscriberWizard;

        public GooseDevice(Encm3V5ViewModel viewModel)
            : base(viewModel)
        {
            _viewModel = viewModel;
            // Both MAC holders are created once here, and later copies only change their contents.
            DstAddressAddr = new GooseMacAddr(viewModel);
            SrcAddr = new MAC_adr();
            // The list starts with a single TsOprosa state entry labelled from
            // Localization.TsState.
            Parameters = new ObservableCollection<ParameterAddress>{new ParameterAddress(Localization.TsState, 
                ParameterTypeEnum.TsOprosa, this, viewModel)};

            // The command ignores its parameter and opens the import wizard.
            ImportScl = new DelegateCommand(p => 
                {
                    ImportSclFile();
                }); 
            Init();
            // Set after Init, so a new device always ends up with IgnoreVlan true, whatever Init
            // does.
            IgnoreVlan = true;
        }

        public override void CopySpecific(Device device)
        {
            // Explicit cast: a Device of another type throws InvalidCastException.
            var gooseDevice = (GooseDevice)device;
            Port = device.Port;
            // The WithoutUpdate setters are used instead of NumTs and NumTi, so the
            // UpdateDynamicParameters calls in those setters are not made while copying.
            SetNumTsWithoutUpdate(device.NumTs);
            SetNumTiWithoutUpdate(device.NumTi);

            Ied = gooseDevice.Ied;
            Ld = gooseDevice.Ld;
            GoCBName = gooseDevice.GoCBName;
            DataSet = gooseDevice.DataSet;
            GoID = gooseDevice.GoID;
            // Values are copied through the setters, so the ConfRev, VLAN and priority limits and
            // their change notifications apply here too.
            ConfRev = gooseDevice.ConfRev;

            // MAC strings are copied into this device's own address objects, so the two devices do
            // not share them.
            DstAddressAddr.MACstring = gooseDevice.DstAddressAddr.MACstring;
            DstAddressVLAN = gooseDevice.DstAddressVLAN;
            DstAddressAPPID = gooseDevice.DstAddressAPPID;
            DstAddressPriority = gooseDevice.DstAddressPriority;
            IgnoreVlan = gooseDevice.IgnoreVlan;
            UseSrcAddr = gooseDevice.UseSrcAddr;
            SrcAddr.MACstring = gooseDevice.SrcAddr.MACstring;

            EnableTestMode = gooseDevice.EnableTestMode;
            CheckTime = gooseDevice.CheckTime;
            CheckTest = gooseDevice.CheckTest;

            // Copies by index over this device's list, so the source needs at least as many
            // parameters in the same order; a shorter source list fails with an index exception.
            for (int i = 0; i < Parameters.Count; i++)
            {
                Parameters[i].Copy(device.Parameters[i]);
            }
        }

        #region Команды

        /// <summary>
        /// Основная команда выполняемая для загрузки iec61850 с файла
        /// </summary>
        public DelegateCommand ImportScl { get; set; }

        private void ImportSclFile()
        {
            // A new wizard is built on each call and given this device.
            _gooseSubscriberWizard = new Iec61850GooseSubscriberWizard(this);
            _gooseSubscriberWizard.ShowDialog();
        }

        #endregion

        #endregion Конструктор и команды
    }

}
