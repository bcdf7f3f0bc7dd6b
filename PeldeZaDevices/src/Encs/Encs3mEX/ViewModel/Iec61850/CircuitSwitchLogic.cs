using System.Collections.Generic;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850;

/// <summary>
/// Disconnector node. Edition 1 and Edition 2 use separate objects for type, capacity, location and
/// counter, and only one set is listed per edition.
/// </summary>
public class CircuitSwitchLogic : COMMON
{
    public override LogicalNodeType LnType => LogicalNodeType.XSWI;

    /// <summary>
    /// The primary conducting equipment position (e.g. open, close).
    /// </summary>
    public DoublePointControl Pos { get; set; }

    /// <summary>
    /// Blocks opening of the switch component.
    /// </summary>
    public SPC BlkOpn { get; set; }

    /// <summary>
    /// Blocks closing of the switch component.
    /// </summary>
    public SPC BlkCls { get; set; }

    /// <summary>
    /// Enable charging the motor.
    /// </summary>
    public SPC ChaMotEna { get; set; }

    /// <summary>
    /// Type of switch component.
    /// </summary>
    public IntegerStatus SwTyp { get; set; }

    /// <summary>
    /// Switch breaking/making capacity.
    /// </summary>
    public IntegerStatus SwOpCap { get; set; }

    /// <summary>
    /// The maximum total switch breaking current accumulator.
    /// </summary>
    public IntegerStatus MaxOpCap { get; set; }

    /// <summary>
    /// Operation information for general electrical equipment, shall be defined by IEC_61850-6-2_Ed2.2 SP3c.
    /// </summary>
    public DeviceNameplate EEName_ed2_0 { get; set; }

    /// <summary>
    /// Health information for general electrical equipment, shall be defined by IEC_61850-6-2_Ed2.2 SP3c.
    /// </summary>
    public ENS EEHealth_ed2_0 { get; set; }

    /// <summary>
    /// Lock key mechanism.
    /// </summary>
    public SinglePointStatus LocKey { get; set; }

    /// <summary>
    /// Switching device is in Local/Remote/DCC mode.
    /// </summary>
    public SinglePointStatus LocControl { get; set; }

    /// <summary>
    /// The count of switch operations.
    /// </summary>
    public IntegerStatus OpCnt_ed2_0 { get; set; }

    /// <summary>
    /// Within the range [2-11].
    /// </summary>
    public ENS SwitchTypeStatus { get; set; }

    /// <summary>
    /// Class [10] specifies the switch operating capacity range.
    /// </summary>
    public ENS SwOpCap_ed2_0 { get; set; }

    /// <summary>
    /// Discrepancy between command and position.
    /// </summary>
    public SinglePointStatus Dsc { get; set; }

    /// <summary>
    /// Local station selection.
    /// </summary>
    public SPC LocSta { get; set; }

    /// <summary>
    /// Report mode selection.
    /// </summary>
    public SPC RepMod { get; set; }

    private List<CDC> CorporateProfileCDC { get; set; }

    public CircuitSwitchLogic(LogicalDevice parentNode) : this(parentNode, false)
    {
    }

    public CircuitSwitchLogic(LogicalDevice parentNode, bool mandatory) : base(parentNode, string.Empty, mandatory)
    {
        Pos = new(this, nameof(Pos), true);
        BlkOpn = new(this, nameof(BlkOpn), true);
        BlkCls = new(this, nameof(BlkCls), true);
        ChaMotEna = new(this, nameof(ChaMotEna));
        SwTyp = new(this, nameof(SwTyp), true);
        SwOpCap = new(this, nameof(SwOpCap), true);
        MaxOpCap = new(this, nameof(MaxOpCap));
        // Suffixed properties are listed only in the Edition 2 branch. The strings keep the plain
        // names "EEName" and "EEHealth".
        EEName_ed2_0 = new(this, "EEName");
        EEHealth_ed2_0 = new(this, "EEHealth");
        LocKey = new(this, nameof(LocKey));
        LocControl = new(this, "Loc", true);
        OpCnt_ed2_0 = new(this, "OpCnt", true);
        // Shares the name "SwTyp" with SwTyp, and SwOpCap_ed2_0 shares "SwOpCap" with SwOpCap.
        // Each pair is split across the two edition branches, so the same-named pair is never in
        // Nodes together.
        SwitchTypeStatus = new(this, nameof(SwTyp), true);
        SwOpCap_ed2_0 = new(this, nameof(SwOpCap));
        Dsc = new(this, nameof(Dsc));
        LocSta = new(this, nameof(LocSta));
        // The only corporate-profile object here. It is listed only from Edition 2 on, and only
        // when the profile is supported.
        RepMod = new(this, nameof(RepMod)) { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };

        CorporateProfileCDC = new();
        CorporateProfileCDC.Add(RepMod);

        Init();
    }

    public override void InitNodes()
    {
        base.InitNodes();

        // Edition 1 lists seven objects. EEName, EEHealth, the lock key, Dsc, the local station
        // and the Edition 2 status objects are left out.
        if (Edition == EditionEnum.edition1)
        {
            Loc.Mandatory = true;
            OpCnt.Mandatory = true;

            Nodes.Add(Pos);
            Nodes.Add(BlkOpn);
            Nodes.Add(BlkCls);
            Nodes.Add(ChaMotEna);
            Nodes.Add(SwTyp);
            Nodes.Add(SwOpCap);
            Nodes.Add(MaxOpCap);
        }
        else
        {
            // Assigned on every call, so disabling the profile makes the lock key and the local
            // station optional again.
            LocKey.Mandatory = IsCorporateProfileEnable;
            LocSta.Mandatory = IsCorporateProfileEnable;

            // Runs before the Adds, so RepMod already carries the profile state when it is listed.
            foreach (CDC cdc in CorporateProfileCDC)
            {
                cdc.IsExData = IsCorporateProfileEnable;
                cdc.InitNodes();
            }

            Nodes.Add(EEName_ed2_0);
            Nodes.Add(EEHealth_ed2_0);
            Nodes.Add(LocKey);
            Nodes.Add(LocControl);
            Nodes.Add(OpCnt_ed2_0);
            Nodes.Add(SwitchTypeStatus);
            Nodes.Add(SwOpCap_ed2_0);
            Nodes.Add(MaxOpCap);
            Nodes.Add(Dsc);

            // RepMod sits between Dsc and LocSta. Nodes keeps insertion order, so keep this
            // position when editing the list.
            if (IsSupportCorporateProfile)
            {
                Nodes.Add(RepMod);
            }

            Nodes.Add(LocSta);
            Nodes.Add(Pos);
            Nodes.Add(BlkOpn);
            Nodes.Add(BlkCls);
            Nodes.Add(ChaMotEna);
        }

        Nodes.ForEach(x => x.UpdateSupport());
    }
}
