/*
 * Models a GOOSE subscription device. Instead of a fixed table, it creates its Ts and Ti
 * parameters from NumTs and NumTi, and each count is capped at 64. It holds the control-block
 * identity (IED, logical device, GoCBName, DataSet, GoID, ConfRev), the destination MAC, VLAN ID,
 * APPID and priority, plus filtering flags, all as notifying properties for the view. Numeric
 * fields have string twins that parse text through InputValueValidator and send the result back
 * through the numeric setter, so masks and minimums still apply. The ImportScl command opens an
 * Iec61850GooseSubscriberWizard on this device. CopySpecific clones all these settings from
 * another GooseDevice.
 */
namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel;

using System;
using System.Linq;
using System.Windows;

using Belvovex.Common;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using Localization = PeldeZa.Properties.Localization;

public class GooseDevice : Device
{
    public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.Goose;
    public override TypePollingProtocolEnum Protocol => TypePollingProtocolEnum.GOOSE;

    public override Visibility TimeoutAfterReceiveVisibility => Visibility.Collapsed;

    /// <summary>
    /// Reports no address of its own; the GOOSE fields below describe what the device subscribes
    /// to.
    /// </summary>
    public override bool IsHasAddress => false;

    public override bool IsNumericDevice => true;

    public override Visibility NumTsVisibility => Visibility.Visible;

    /// <summary>
    /// Input above 64 is clamped, so 100 becomes 64. The count is stored first, and
    /// UpdateDynamicParameters then receives the stored _numTC, so it works from the clamped value.
    /// Only after that are NumTs and NumTsString announced.
    /// </summary>
    public override ushort NumTs
    {
        get => _numTC;
        set
        {
            if (value > 64) value = 64;
            this.SetNumTsWithoutUpdate(value);
            this.UpdateDynamicParameters(_numTC, ParameterTypeEnum.Ts);
            this.OnPropertyChanged("NumTs");
            this.OnPropertyChanged("NumTsString");
        }
    }

    /// <summary>
    /// Clamps without touching Parameters, so the 64 cap also holds on paths that skip the property
    /// setter.
    /// </summary>
    public override void SetNumTsWithoutUpdateAndCheck(ushort numTs)
    {
        _numTC = numTs > 64 ? (ushort)64 : numTs;
    }

    public override Visibility NumTiVisibility => Visibility.Visible;

    /// <summary>
    /// Same sequence as NumTs, but for Ti entries. It also raises TiVisibility so bindings that
    /// depend on the Ti count re-read it.
    /// </summary>
    public override ushort NumTi
    {
        get => _numTI;
        set
        {
            if (value > 64) value = 64;

            this.SetNumTiWithoutUpdate(value);
            this.UpdateDynamicParameters(_numTI, ParameterTypeEnum.Ti);
            this.OnPropertyChanged("NumTi");
            this.OnPropertyChanged("NumTiString");
            this.OnPropertyChanged("TiVisibility");
        }
    }

    public override void SetNumTiWithoutUpdateAndCheck(ushort numTi)
    {
        _numTI = numTi > 64 ? (ushort)64 : numTi;
    }

    /// <summary>
    /// Holds the most recent wizard created by ImportSclFile; each import replaces it.
    /// </summary>
    Iec61850GooseSubscriberWizard _gooseSubscriberWizard;

    public override Visibility GooseSubscriberVisibility => Visibility.Visible;

    #region iec

    /// <summary>
    /// Public backing field: assigning it directly changes the value without the notification that
    /// EnableTestMode raises. The same holds for _checkTime, _checkTest, _ignoreVlan and
    /// _useSrcAddr.
    /// </summary>
    public bool _enableTestMode;

    public bool EnableTestMode
    {
        get => _enableTestMode;
        set
        {
            _enableTestMode = value;
            this.OnPropertyChanged("EnableTestMode");
        }
    }

    public string EnableTestModeDescription => Localization.AllowTestMode;
    public string EnableTestModeToolTip => Localization.EnableTestModePropertyFullDescription;

    #region CheckTime Property

    public bool _checkTime;

    public bool CheckTime
    {
        get => _checkTime;
        set
        {
            _checkTime = value;
            this.OnPropertyChanged("CheckTime");
        }
    }

    public string CheckTimeDescription => Localization.TimeStampFiltering;
    public string CheckTimeToolTip => Localization.GooseTimeStampFiltering;

    #endregion

    public bool _checkTest;

    public bool CheckTest
    {
        get => _checkTest;
        set
        {
            _checkTest = value;
            this.OnPropertyChanged("CheckTest");
        }
    }

    public string CheckTestDescription => Localization.TestModeFiltering;
    public string CheckTestToolTip => Localization.GooseTestModeFiltering;

    #region Ied Property

    /// <summary>
    /// No validation: any string, including null or empty, is stored as given. The same applies to
    /// Ld, GoCBName, DataSet and GoID below.
    /// </summary>
    private string _ied;

    public string Ied
    {
        get => _ied;
        set
        {
            _ied = value;
            this.OnPropertyChanged("Ied");
        }
    }

    public string IedDescription => "IED";
    public string IedToolTip => Localization.IedName;

    #endregion

    #region Ld Property

    private string _ld;

    public string Ld
    {
        get => _ld;
        set
        {
            _ld = value;
            this.OnPropertyChanged("Ld");
        }
    }

    public string LdDescription => "Logical Device";
    public string LdToolTip => Localization.LogicalDeviceName;

    #endregion

    #region GoCBName Property

    private string _name;

    public string GoCBName
    {
        get => _name;
        set
        {
            _name = value;
            this.OnPropertyChanged("GoCBName");
        }
    }

    public string GoCBNameDescription => "GoCBName";
    public string GoCBNameToolTip => Localization.GooseControlBlockName;

    #endregion

    #region DataSet Property

    private string _datSet;

    public string DataSet
    {
        get => _datSet;
        set
        {
            _datSet = value;
            this.OnPropertyChanged("DataSet");
        }
    }

    public string DatSetDescription => "DataSet";
    public string DatSetToolTip => "DataSet";

    #endregion

    #region GoID Property

    private string _goID;

    public string GoID
    {
        get => _goID;
        set
        {
            _goID = value;
            this.OnPropertyChanged("GoID");
        }
    }

    public string GoIDDescription => "GoID (AppID)";
    public string GoIDToolTip => Localization.GooseIdentifier;

    #endregion

    /// <summary>
    /// Starts at 1, and the setter keeps it at 1 or above.
    /// </summary>
    uint _confRev = 1;

    /// <summary>
    /// 0 is raised to 1; any other value is stored unchanged. Both ConfRev and ConfRevString are
    /// announced, so numeric and text bindings stay in step.
    /// </summary>
    public uint ConfRev
    {
        get => _confRev;
        set
        {
            _confRev = value < 1 ? 1 : value;
            this.OnPropertyChanged("ConfRev");
            this.OnPropertyChanged("ConfRevString");
        }
    }

    /// <summary>
    /// Parses the text with InputValueValidator, passing the current ConfRev as the second
    /// argument. The result is assigned through ConfRev, so a parsed 0 still ends up as 1.
    /// </summary>
    public string ConfRevString
    {
        get => ConfRev.ToString();
        set
        {
            ConfRev = InputValueValidator.ConvertToUint32Valid(value, ConfRev);
            this.OnPropertyChanged("ConfRevString");
        }
    }

    public string ConfRevDescription => "ConfRev";
    public string ConfRevToolTip => ConfRevDescription;

    /// <summary>
    /// Created in the constructor with the view model. CopySpecific copies its MACstring rather
    /// than the object, so each device keeps its own instance.
    /// </summary>
    public GooseMacAddr DstAddressAddr { get; set; }

    public string DstAddressAddrDescription => Localization.MacAddress;
    public string DstAddressAddrToolTip => Localization.GooseMacAddress;

    #region DstAddressVlanIdIsHex Property

    private bool _dstAddressVlanIdIsHex;

    /// <summary>
    /// Switching the base leaves the stored VLAN ID as it is. It only re-announces the format label
    /// and the string, so the same number is shown in the other base.
    /// </summary>
    public bool DstAddressVlanIdIsHex
    {
        get => _dstAddressVlanIdIsHex;
        set
        {
            _dstAddressVlanIdIsHex = value;
            this.OnPropertyChanged("DstAddressVlanIdIsHex");
            this.OnPropertyChanged("DstAddressVlanIdFormat");
            this.OnPropertyChanged("DstAddressVLANString");
        }
    }

    public string DstAddressVlanIdFormat => DstAddressVlanIdIsHex ? "HEX" : "DEC";

    #endregion

    private ushort _dstAddressVLAN;

    /// <summary>
    /// Only the low 12 bits are kept, limiting the value to 0 to 4095. For example, 0x1234 (4660)
    /// is stored as 0x234 (564).
    /// </summary>
    public ushort DstAddressVLAN
    {
        get => _dstAddressVLAN;
        set
        {
            _dstAddressVLAN = (ushort)(value & 0xfff);
            this.OnPropertyChanged("DstAddressVLAN");
            this.OnPropertyChanged("DstAddressVLANString");
        }
    }

    /// <summary>
    /// In hex mode the value is shown as uppercase hex without a prefix, so 564 reads "234". Input
    /// is parsed in the matching base and then masked by the DstAddressVLAN setter.
    /// </summary>
    public string DstAddressVLANString
    {
        get => DstAddressVlanIdIsHex ? DstAddressVLAN.ToString("X") : DstAddressVLAN.ToString();
        set
        {
            DstAddressVLAN = DstAddressVlanIdIsHex
                ? InputValueValidator.ConvertToUint16HexValid(value, DstAddressVLAN)
                : InputValueValidator.ConvertToUint16Valid(value, DstAddressVLAN);
            this.OnPropertyChanged("DstAddressVLANString");
        }
    }

    public string DstAddressVLANDescription => "VLAN ID";
    public string DstAddressVLANToolTip => DstAddressVLANDescription;

    #region DstAddressAppidIsHex Property

    private bool _dstAddressAppidIsHex;

    /// <summary>
    /// Same display switch as DstAddressVlanIdIsHex, applied to the APPID.
    /// </summary>
    public bool DstAddressAppidIsHex
    {
        get => _dstAddressAppidIsHex;
        set
        {
            _dstAddressAppidIsHex = value;
            this.OnPropertyChanged("DstAddressAppidIsHex");
            this.OnPropertyChanged("DstAddressAppidFormat");
            this.OnPropertyChanged("DstAddressAPPIDString");
        }
    }

    public string DstAddressAppidFormat => DstAddressAppidIsHex ? "HEX" : "DEC";

    #endregion

    private ushort _dstAddressAPPID;

    /// <summary>
    /// Unlike the VLAN ID, the full 16-bit range from 0 to 65535 is stored without masking.
    /// </summary>
    public ushort DstAddressAPPID
    {
        get => _dstAddressAPPID;
        set
        {
            _dstAddressAPPID = value;
            this.OnPropertyChanged("DstAddressAPPID");
            this.OnPropertyChanged("DstAddressAPPIDString");
        }
    }

    /// <summary>
    /// Shown and parsed in hex or decimal according to DstAddressAppidIsHex; 4096 shows as "1000"
    /// in hex mode.
    /// </summary>
    public string DstAddressAPPIDString
    {
        get => DstAddressAppidIsHex ? DstAddressAPPID.ToString("X") : DstAddressAPPID.ToString();
        set
        {
            DstAddressAPPID = DstAddressAppidIsHex
                ? InputValueValidator.ConvertToUint16HexValid(value, DstAddressAPPID)
                : InputValueValidator.ConvertToUint16Valid(value, DstAddressAPPID);
            this.OnPropertyChanged("DstAddressAPPID");
        }
    }

    public string DstAddressAPPIDDescription => "Application ID";
    public string DstAddressAPPIDToolTip => DstAddressAPPIDDescription;

    private byte _dstAddressPriority;

    /// <summary>
    /// Only the low 3 bits are kept, giving 0 to 7: entering 9 stores 1 (9 &amp; 7).
    /// </summary>
    public byte DstAddressPriority
    {
        get => _dstAddressPriority;
        set
        {
            _dstAddressPriority = (byte)(value & 0x7);
            this.OnPropertyChanged("DstAddressPriority");
            this.OnPropertyChanged("DstAddressPriorityString");
        }
    }

    /// <summary>
    /// The result of ConvertToByteValid passes through the DstAddressPriority setter, so the 3-bit
    /// mask applies to typed input too.
    /// </summary>
    public string DstAddressPriorityString
    {
        get => DstAddressPriority.ToString();
        set
        {
            DstAddressPriority = InputValueValidator.ConvertToByteValid(value, DstAddressPriority);
            this.OnPropertyChanged("DstAddressPriorityString");
        }
    }

    public string DstAddressPriorityDescription => Localization.PriorityVlan;
    public string DstAddressPriorityToolTip => DstAddressPriorityDescription;

    #region IgnoreVlan Property

    public bool _ignoreVlan;

    public bool IgnoreVlan
    {
        get => _ignoreVlan;
        set
        {
            _ignoreVlan = value;
            this.OnPropertyChanged("IgnoreVlan");
        }
    }

    public string IgnoreVlanDescription => Localization.IgnoreVlan;
    public string IgnoreVlanToolTip => IgnoreVlanDescription;

    #endregion

    #region UseSrcAddr Property

    public bool _useSrcAddr;

    /// <summary>
    /// Also announces SrcAddrVisibility, which shows the source MAC field only while this is true.
    /// </summary>
    public bool UseSrcAddr
    {
        get => _useSrcAddr;
        set
        {
            _useSrcAddr = value;
            this.OnPropertyChanged("UseSrcAddr");
            this.OnPropertyChanged("SrcAddrVisibility");
        }
    }

    public string UseSrcAddrDescription => Localization.SourceMacAddress;
    public string UseSrcAddrToolTip => Localization.IedGooseUseSrcAddrPropertyDescription;

    public Visibility SrcAddrVisibility => UseSrcAddr ? Visibility.Visible : Visibility.Collapsed;

    #endregion


    public MAC_adr SrcAddr { get; set; }

    public string SrcAddrDescription => Localization.MacAddress;
    public string SrcAddrToolTip => Localization.SourceMacAddress;

    #endregion iec

    /// <summary>
    /// Built anew on every read by filtering Parameters to Ts entries, which leaves out the
    /// TsOprosa poll-state entry. Adding to or removing from the returned list doesn't change
    /// Parameters.
    /// </summary>
    public System.Collections.Generic.List<ParameterAddress> ParametersDI
        => Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ts).ToList();

    /// <summary>
    /// Same as ParametersDI, but for Ti entries.
    /// </summary>
    public System.Collections.Generic.List<ParameterAddress> ParametersAI
        => Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ti).ToList();

    public EnsCommon.DelegateCommand ImportScl { get; set; }

    /// <summary>
    /// Each call creates a new wizard bound to this device and opens it with ShowDialog.
    /// </summary>
    private void ImportSclFile()
    {
        _gooseSubscriberWizard = new Iec61850GooseSubscriberWizard(this);
        _gooseSubscriberWizard.ShowDialog();
    }

    /// <summary>
    /// _viewModel is assigned before DstAddressAddr because the GooseMacAddr constructor receives
    /// it. Parameters starts with only the poll-state entry; Ts and Ti entries come from setting
    /// NumTs and NumTi.
    /// </summary>
    public GooseDevice(Encs3mEXViewModel viewModel) : base(viewModel)
    {
        _viewModel = viewModel;
        DstAddressAddr = new GooseMacAddr(_viewModel);
        SrcAddr = new MAC_adr();
        Parameters = new System.Collections.ObjectModel.ObservableCollection<ParameterAddress>
        {
            new(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
        };
        // The command ignores its parameter and always runs ImportSclFile.
        ImportScl = new EnsCommon.DelegateCommand(_ => ImportSclFile());
        Init();

        // Set after Init, so a new device starts with IgnoreVlan true whatever Init does before
        // it.
        IgnoreVlan = true;
    }

    /// <summary>
    /// Throws InvalidCastException for a device of any other type. Port, NumTs and NumTi are copied
    /// first. The counts are set without calling UpdateDynamicParameters.
    /// </summary>
    public override void CopySpecific(Device device)
    {
        var copyDevice = (GooseDevice)device;
        Port = device.Port;
        this.SetNumTsWithoutUpdate(device.NumTs);
        this.SetNumTiWithoutUpdate(device.NumTi);
        Ied = copyDevice.Ied;
        Ld = copyDevice.Ld;
        GoCBName = copyDevice.GoCBName;
        DataSet = copyDevice.DataSet;
        GoID = copyDevice.GoID;
        // Goes through the ConfRev setter, so the minimum of 1 still holds.
        ConfRev = copyDevice.ConfRev;
        // MAC addresses are copied as strings, so this device keeps its own GooseMacAddr and
        // MAC_adr objects.
        DstAddressAddr.MACstring = copyDevice.DstAddressAddr.MACstring;
        DstAddressVLAN = copyDevice.DstAddressVLAN;
        DstAddressAPPID = copyDevice.DstAddressAPPID;
        DstAddressPriority = copyDevice.DstAddressPriority;
        IgnoreVlan = copyDevice.IgnoreVlan;
        UseSrcAddr = copyDevice.UseSrcAddr;
        SrcAddr.MACstring = copyDevice.SrcAddr.MACstring;
        EnableTestMode = copyDevice.EnableTestMode;
        CheckTime = copyDevice.CheckTime;
        CheckTest = copyDevice.CheckTest;
        // Pairs entries by index up to this device's Parameters.Count. The source must therefore
        // have at least as many entries, or its indexer throws.
        for (var i = 0; i < Parameters.Count; i++)
        {
            Parameters[i].Copy(device.Parameters[i]);
        }
    }
}
