/*
 * Models a GOOSE subscription entry as a Device. Instead of a fixed parameter list, it holds the
 * publisher's identity (IED, logical device, control block name, data set, GoID, ConfRev), the
 * destination MAC, VLAN ID, APPID and priority, an optional source MAC, and several filter flags,
 * all as bindable properties that raise change notices. The counts of Ts and Ti parameters are set
 * by the user, clamped to 64, and passed to UpdateDynamicParameters. The parameter list itself
 * starts with only the TsOprosa entry. Numeric fields have string twins that parse typed text
 * through InputValueValidator, and VLAN ID and APPID can be shown in decimal or hex. ImportScl
 * opens a wizard on this device, and CopySpecific copies the settings from another GooseDevice.
 */
using EnsCommon;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class GooseDevice : Device
    {
        /// <summary>
        /// Replaced by a new wizard on every import, so only the most recently opened wizard is
        /// referenced.
        /// </summary>
        private Iec61850GooseSubscriberWizard _gooseSubscriberWizard;
        public bool _enableTestMode;
        public bool _checkTime;
        public bool _checkTest;
        private string _ied;
        private string _ld;
        private string _name;
        private string _datSet;
        private string _goID;
        /// <summary>
        /// Starts at 1, the same lower bound that the ConfRev setter enforces.
        /// </summary>
        private uint _confRev = 1;
        private bool _dstAddressVlanIdIsHex;
        private UInt16 _dstAddressVLAN;
        private bool _dstAddressAppidIsHex;
        private UInt16 _dstAddressAPPID;
        private byte _dstAddressPriority;
        public bool _ignoreVlan;
        public bool _useSrcAddr;

        #region Переопределенные свойства и методы базового класса
        public override TypePollingDeviceEnum Type { get { return TypePollingDeviceEnum.Goose; } }

        public override TypePollingProtocolEnum Protocol { get { return TypePollingProtocolEnum.GOOSE; } }

        public override Visibility TimeoutAfterReceiveVisibility { get { return Visibility.Collapsed; } }

        public override bool IsHasAddress { get { return false; } }

        #region Опрос параметров
        public override bool IsNumericDevice { get { return true; } }

        public override Visibility NumTsVisibility { get { return Visibility.Visible; } }
        /// <summary>
        /// Setting the count clamps anything above 64 to 64, so 100 becomes 64. The clamped value
        /// is stored first, so UpdateDynamicParameters receives the stored count rather than the
        /// raw input.
        /// </summary>
        public override UInt16 NumTs
        {
            get { return _numTC; }
            set
            {
                if (value > 64)
                    value = 64;
                SetNumTsWithoutUpdate(value);
                UpdateDynamicParameters(_numTC, ParameterTypeEnum.Ts);
                OnPropertyChanged("NumTs");
                OnPropertyChanged("NumTsString");
            }
        }

        /// <summary>
        /// Applies the same 64 cap as the NumTs setter, so a count stored without the dynamic
        /// update can still never exceed 64.
        /// </summary>
        public override void SetNumTsWithoutUpdateAndCheck(UInt16 numTs)
        {
            _numTC = numTs > 64 ? (UInt16)64 : numTs;
        }

        /// <summary>
        /// Whether the Ti count is shown at all depends on Encs3mV2Features for the current view
        /// model; the value is re-evaluated on every read.
        /// </summary>
        public override Visibility NumTiVisibility { get { return Encs3mV2Features.GooseSubscriberAiVisibility(_viewModel); } }
        public override UInt16 NumTi
        {
            get { return _numTI; }
            // Follows the same clamp-store-update order as NumTs. It additionally notifies
            // TiVisibility.
            set
            {
                if (value > 64)
                    value = 64;
                SetNumTiWithoutUpdate(value);
                UpdateDynamicParameters(_numTI, ParameterTypeEnum.Ti);
                OnPropertyChanged("NumTi");
                OnPropertyChanged("NumTiString");
                OnPropertyChanged("TiVisibility");
            }
        }

        public override void SetNumTiWithoutUpdateAndCheck(UInt16 numTi)
        {
            _numTI = numTi > 64 ? (UInt16)64 : numTi;
        }
        #endregion

        public override Visibility GooseSubscriberVisibility { get { return Visibility.Visible; } }

        public bool EnableTestMode
        {
            get { return _enableTestMode; }
            set
            {
                _enableTestMode = value;
                OnPropertyChanged("EnableTestMode");
            }
        }
        public string EnableTestModeDescription { get { return Properties.Localization.AllowTestMode; } }
        public string EnableTestModeToolTip { get { return Properties.Localization.EnableTestModePropertyFullDescription; } }

        /// <summary>
        /// Re-evaluated from the view model on each read; the CheckTime flag keeps its value even
        /// while the option is hidden.
        /// </summary>
        public Visibility CheckTimeVisibility { get { return Encs3mV2Features.DeviceGooseSubscriberCheckTimeVisibility(_viewModel); } }
        public bool CheckTime
        {
            get { return _checkTime; }
            set
            {
                _checkTime = value;
                OnPropertyChanged("CheckTime");
            }
        }
        public string CheckTimeDescription { get { return Properties.Localization.TimeStampFiltering; } }
        public string CheckTimeToolTip { get { return Properties.Localization.GooseTimeStampFiltering; } }

        /// <summary>
        /// Like CheckTimeVisibility, this is computed per read from the view model and does not
        /// touch the stored CheckTest value.
        /// </summary>
        public Visibility CheckTestVisibility { get { return Encs3mV2Features.DeviceGooseSubscriberCheckTestVisibility(_viewModel); } }
        public bool CheckTest
        {
            get { return _checkTest; }
            set
            {
                _checkTest = value;
                OnPropertyChanged("CheckTest");
            }
        }
        public string CheckTestDescription { get { return Properties.Localization.TestModeFiltering; } }
        public string CheckTestToolTip { get { return Properties.Localization.GooseTestModeFiltering; } }

        public string Ied
        {
            get { return _ied; }
            set
            {
                _ied = value;
                OnPropertyChanged("Ied");
            }
        }
        public string IedDescription { get { return "IED"; } }
        public string IedToolTip { get { return Properties.Localization.IedName; } }
        public string Ld
        {
            get { return _ld; }
            set
            {
                _ld = value;
                OnPropertyChanged("Ld");
            }
        }
        public string LdDescription { get { return "Logical Device"; } }
        public string LdToolTip { get { return Properties.Localization.LogicalDeviceName; } }

        public string GoCBName
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged("GoCBName");
            }
        }
        public string GoCBNameDescription { get { return "GoCBName"; } }
        public string GoCBNameToolTip { get { return Properties.Localization.GooseControlBlockName; } }

        public string DataSet
        {
            get { return _datSet; }
            set
            {
                _datSet = value;
                OnPropertyChanged("DataSet");
            }
        }
        public string DatSetDescription { get { return "DataSet"; } }
        public string DatSetToolTip { get { return "DataSet"; } }

        public string GoID
        {
            get { return _goID; }
            set
            {
                _goID = value;
                OnPropertyChanged("GoID");
            }
        }
        public string GoIDDescription { get { return "GoID (AppID)"; } }
        public string GoIDToolTip { get { return Properties.Localization.GooseIdentifier; } }

        public uint ConfRev
        {
            get { return _confRev; }
            set
            {
                // Zero is raised to 1, so the stored revision is always in the range 1 to
                // uint.MaxValue. For example, an input of 0 is stored as 1, and 7 stays 7.
                _confRev = (value < 1) ? 1 : value;
                OnPropertyChanged("ConfRev");
                OnPropertyChanged("ConfRevString");
            }
        }
        public string ConfRevString
        {
            get { return ConfRev.ToString(); }
            set
            {
                // The parsed result goes through the ConfRev setter, so text that parses to 0 is
                // still stored as 1.
                ConfRev = InputValueValidator.ConvertToUint32Valid(value, ConfRev);
                OnPropertyChanged("ConfRevString");
            }
        }
        public string ConfRevDescription { get { return "ConfRev"; } }
        public string ConfRevToolTip { get { return ConfRevDescription; } }

        // Адрес назначения
        public GooseMacAddr DstAddressAddr { get; set; }
        public string DstAddressAddrDescription { get { return Properties.Localization.MacAddress; } }
        public string DstAddressAddrToolTip { get { return Properties.Localization.GooseMacAddress; } }

        /// <summary>
        /// Toggling the format changes only how the value is displayed, never the stored number.
        /// For example, VLAN 100 shows as "100" in DEC and as "64" in HEX, which is why the string
        /// property is re-announced here.
        /// </summary>
        public bool DstAddressVlanIdIsHex
        {
            get { return _dstAddressVlanIdIsHex; }
            set
            {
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
                    return "DEC";
                return "HEX";
            }
        }
        public UInt16 DstAddressVLAN
        {
            get { return _dstAddressVLAN; }
            set
            {
                // Keeps only the low 12 bits (4095 = 0xFFF), the width of an 802.1Q VLAN ID. For
                // example, 5000 is stored as 5000 & 4095 = 904.
                _dstAddressVLAN = (UInt16)(value & 4095);
                OnPropertyChanged("DstAddressVLAN");
                OnPropertyChanged("DstAddressVLANString");
            }
        }
        public string DstAddressVLANString
        {
            get
            {
                if (!DstAddressVlanIdIsHex)
                    return DstAddressVLAN.ToString();

                // The "X" format gives uppercase hex with no prefix, so 255 is shown as "FF".
                return DstAddressVLAN.ToString("X");
            }
            set
            {
                // The hex flag picks which parser reads the text. Whatever number it returns then
                // passes through the DstAddressVLAN setter, so the 12-bit mask still applies to
                // typed values.
                DstAddressVLAN = DstAddressVlanIdIsHex
                    ? InputValueValidator.ConvertToUint16HexValid(value, DstAddressVLAN)
                    : InputValueValidator.ConvertToUint16Valid(value, DstAddressVLAN);
                OnPropertyChanged("DstAddressVLANString");
            }
        }
        public string DstAddressVLANDescription { get { return "VLAN ID"; } }
        public string DstAddressVLANToolTip { get { return DstAddressVLANDescription; } }

        public bool DstAddressAppidIsHex
        {
            get { return _dstAddressAppidIsHex; }
            set
            {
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
                    return "DEC";
                return "HEX";
            }
        }
        public UInt16 DstAddressAPPID
        {
            get { return _dstAddressAPPID; }
            set
            {
                // Unlike the VLAN ID and the priority, the APPID is stored without masking, so any
                // UInt16 from 0 to 65535 is kept.
                _dstAddressAPPID = value;
                OnPropertyChanged("DstAddressAPPID");
                OnPropertyChanged("DstAddressAPPIDString");
            }
        }
        public string DstAddressAPPIDString
        {
            get
            {
                if (!DstAddressAppidIsHex)
                    return DstAddressAPPID.ToString();

                return DstAddressAPPID.ToString("X");
            }
            set
            {
                // The hex flag selects the parser, and the current APPID is passed alongside the
                // text. The assignment through DstAddressAPPID raises both the number and string
                // notices.
                DstAddressAPPID = DstAddressAppidIsHex
                    ? InputValueValidator.ConvertToUint16HexValid(value, _dstAddressAPPID)
                    : InputValueValidator.ConvertToUint16Valid(value, _dstAddressAPPID);
                OnPropertyChanged("DstAddressAPPID");
            }
        }
        public string DstAddressAPPIDDescription { get { return "Application ID"; } }
        public string DstAddressAPPIDToolTip { get { return DstAddressAPPIDDescription; } }

        public byte DstAddressPriority
        {
            get { return _dstAddressPriority; }
            set
            {
                // Keeps only the low 3 bits, the width of an 802.1Q priority, so the stored value
                // is always 0 to 7. For example, 9 is stored as 9 & 7 = 1.
                _dstAddressPriority = (byte)(value & 7);
                OnPropertyChanged("DstAddressPriority");
                OnPropertyChanged("DstAddressPriorityString");
            }
        }
        public string DstAddressPriorityString
        {
            get { return DstAddressPriority.ToString(); }
            set
            {
                // The byte parsed from the text is masked by the DstAddressPriority setter, so
                // text that parses to 10 is stored as 10 & 7 = 2.
                DstAddressPriority = InputValueValidator.ConvertToByteValid(value, DstAddressPriority);
                OnPropertyChanged("DstAddressPriorityString");
            }
        }

        public string DstAddressPriorityDescription { get { return Properties.Localization.PriorityVlan; } }
        public string DstAddressPriorityToolTip { get { return DstAddressPriorityDescription; } }
        #endregion

        public bool IgnoreVlan
        {
            get { return _ignoreVlan; }
            set
            {
                _ignoreVlan = value;
                OnPropertyChanged("IgnoreVlan");
            }
        }
        public string IgnoreVlanDescription { get { return Properties.Localization.IgnoreVlan; } }
        public string IgnoreVlanToolTip { get { return IgnoreVlanDescription; } }

        /// <summary>
        /// Also notifies SrcAddrVisibility, because that property is computed from this flag.
        /// </summary>
        public bool UseSrcAddr
        {
            get { return _useSrcAddr; }
            set
            {
                _useSrcAddr = value;
                OnPropertyChanged("UseSrcAddr");
                OnPropertyChanged("SrcAddrVisibility");
            }
        }
        public string UseSrcAddrDescription { get { return Properties.Localization.SourceMacAddress; } }
        public string UseSrcAddrToolTip { get { return Properties.Localization.IedGooseUseSrcAddrPropertyDescription; } }

        public Visibility SrcAddrVisibility { get { return UseSrcAddr ? Visibility.Visible : Visibility.Collapsed; } }

        public MAC_adr SrcAddr { get; set; }
        public string SrcAddrDescription { get { return Properties.Localization.MacAddress; } }
        public string SrcAddrToolTip { get { return Properties.Localization.SourceMacAddress; } }

        /// <summary>
        /// Each read builds a new list by filtering Parameters on type. The TsOprosa entry is
        /// therefore in neither ParametersDI nor ParametersAI, and adding to or removing from the
        /// returned list leaves Parameters unchanged.
        /// </summary>
        public List<ParameterAddress> ParametersDI { get { return Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ts).ToList(); } }
        public List<ParameterAddress> ParametersAI { get { return Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ti).ToList(); } }

        public DelegateCommand ImportScl { get; set; }

        public GooseDevice(Encs3mV2ViewModel viewModel) : base(viewModel)
        {
            // The view model stored here is the one read by the visibility properties
            // (NumTiVisibility, CheckTimeVisibility, CheckTestVisibility).
            _viewModel = viewModel;

            // Both address objects are created here so that CopySpecific can write MACstring into
            // them without a null check.
            DstAddressAddr = new GooseMacAddr(viewModel);
            SrcAddr = new MAC_adr();

            // Only the TsOprosa entry is created here. Ts and Ti entries come later from the NumTs
            // and NumTi setters through UpdateDynamicParameters.
            Parameters = new System.Collections.ObjectModel.ObservableCollection<ParameterAddress>()
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
            };

            ImportScl = new DelegateCommand(p => ImportSclFile());
            Init();

            // Set after Init, so IgnoreVlan is true when construction ends whatever Init does with
            // it.
            IgnoreVlan = true;
        }

        private void ImportSclFile()
        {
            // The wizard is constructed with this device, and it is recreated each time the
            // command runs.
            _gooseSubscriberWizard = new Iec61850GooseSubscriberWizard(this);
            _gooseSubscriberWizard.ShowDialog();
        }

        public override void CopySpecific(Device device)
        {
            // The cast throws InvalidCastException unless the source is a GooseDevice. Port and
            // the two counts are read through the base Device type.
            GooseDevice gooseDevice = (GooseDevice)device;
            this.Port = device.Port;
            // The counts are stored through the WithoutUpdate setters, so UpdateDynamicParameters
            // is not called during the copy. The parameter list keeps its current entries, which
            // are then overwritten by the loop below.
            this.SetNumTsWithoutUpdate(device.NumTs);
            this.SetNumTiWithoutUpdate(device.NumTi);
            this.Ied = gooseDevice.Ied;
            this.Ld = gooseDevice.Ld;
            this.GoCBName = gooseDevice.GoCBName;
            this.DataSet = gooseDevice.DataSet;
            this.GoID = gooseDevice.GoID;
            this.ConfRev = gooseDevice.ConfRev;
            // The MAC addresses are copied as strings into this device's existing address objects;
            // the source's objects are not shared with this device.
            this.DstAddressAddr.MACstring = gooseDevice.DstAddressAddr.MACstring;
            this.DstAddressVLAN = gooseDevice.DstAddressVLAN;
            this.DstAddressAPPID = gooseDevice.DstAddressAPPID;
            this.DstAddressPriority = gooseDevice.DstAddressPriority;
            this.IgnoreVlan = gooseDevice.IgnoreVlan;
            this.UseSrcAddr = gooseDevice.UseSrcAddr;
            this.SrcAddr.MACstring = gooseDevice.SrcAddr.MACstring;

            this.EnableTestMode = gooseDevice.EnableTestMode;
            this.CheckTime = gooseDevice.CheckTime;
            this.CheckTest = gooseDevice.CheckTest;

            // Entries are paired by index up to this device's own count, so the source must have
            // at least as many parameters as this device. Its extra entries, if any, are ignored.
            // The hex display flags are not copied, so this device keeps its own DEC/HEX choice.
            for (int i = 0; i < this.Parameters.Count; i++)
                this.Parameters[i].Copy(device.Parameters[i]);
        }
    }
}
