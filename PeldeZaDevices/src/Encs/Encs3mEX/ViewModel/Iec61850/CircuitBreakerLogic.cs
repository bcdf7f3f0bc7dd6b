using System.Collections.Generic;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850;

/// <summary>
/// Circuit breaker node. Edition 1 uses IntegerStatus capacity objects, while Edition 2 uses ENS
/// objects under the same names "CBOpCap" and "POWCap". The two branches never list both.
/// </summary>
public class CircuitBreakerLogic : COMMON
{
    public override LogicalNodeType LnType => LogicalNodeType.XCBR;

    /// <summary>
    /// The primary conducting equipment position (e.g. open, close).
    /// </summary>
    public DoublePointControl Pos { get; set; }

    /// <summary>
    /// Blocks opening of the circuit breaker component.
    /// </summary>
    public SPC BlkOpn { get; set; }

    /// <summary>
    /// Blocks closing of the circuit breaker component.
    /// </summary>
    public SPC BlkCls { get; set; }

    /// <summary>
    /// Enable charging the motor.
    /// </summary>
    public SPC ChaMotEna { get; set; }

    /// <summary>
    /// When the CBR is open, the summing of the interrupted currents is calculated for each phase.
    /// </summary>
    public BinaryCounterReading SumSwARs { get; set; }

    /// <summary>
    /// Circuit breaker operating capacity.
    /// </summary>
    public IntegerStatus CBOpCap { get; set; }

    /// <summary>
    /// Point on wave switching capability.
    /// </summary>
    public IntegerStatus POWCap { get; set; }

    /// <summary>
    /// The maximum total CBR breaking current accumulator.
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
    /// The switching device is in Local/Remote/DCC mode.
    /// </summary>
    public SinglePointStatus LocControl { get; set; }

    /// <summary>
    /// The count of switch operations.
    /// </summary>
    public IntegerStatus OpCnt_ed2_0 { get; set; }

    /// <summary>
    /// Within the range [7-16].
    /// </summary>
    public ENS CBOpCap_ed2_0 { get; set; }

    /// <summary>
    /// Within the range [19-23].
    /// </summary>
    public ENS POWCap_ed2_0 { get; set; }

    /// <summary>
    /// Discrepancy between command and position.
    /// </summary>
    public SinglePointStatus Dsc { get; set; }

    /// <summary>
    /// Local station selection.
    /// </summary>
    public SPC LocSta { get; set; }

    /// <summary>
    /// The measured operate time of CBR.
    /// </summary>
    public IntegerSetting CBTmms { get; set; }

    /// <summary>
    /// Enable signal of failing to trip.
    /// </summary>
    public SinglePointStatus EmgTr { get; set; }

    /// <summary>
    /// Report mode selection.
    /// </summary>
    public SPC RepMod { get; set; }

    private List<CDC> CorporateProfileCDC { get; set; }

    public CircuitBreakerLogic(LogicalDevice parentNode) : this(parentNode, false)
    {
    }

    public CircuitBreakerLogic(LogicalDevice parentNode, bool mandatory) : base(parentNode, string.Empty, mandatory)
    {
        Pos = new(this, nameof(Pos), true);
        BlkOpn = new(this, nameof(BlkOpn), true);
        BlkCls = new(this, nameof(BlkCls), true);
        ChaMotEna = new(this, nameof(ChaMotEna));
        SumSwARs = new(this, nameof(SumSwARs));
        CBOpCap = new(this, nameof(CBOpCap), true);
        POWCap = new(this, nameof(POWCap));
        MaxOpCap = new(this, nameof(MaxOpCap));
        // Suffixed properties are listed only in the Edition 2 branch. The strings keep the plain
        // data-object names.
        EEName_ed2_0 = new(this, "EEName");
        EEHealth_ed2_0 = new(this, "EEHealth");
        LocKey = new(this, nameof(LocKey));
        LocControl = new(this, "Loc", true);
        OpCnt_ed2_0 = new(this, "OpCnt", true);
        CBOpCap_ed2_0 = new(this, nameof(CBOpCap));
        POWCap_ed2_0 = new(this, nameof(POWCap));
        Dsc = new(this, nameof(Dsc));
        LocSta = new(this, nameof(LocSta));
        CBTmms = new(this, nameof(CBTmms));
        // EmgTr and RepMod are Edition 2 corporate-profile objects. EmgTr is created with true as
        // its third argument and RepMod is not. Both are listed only when the profile is
        // supported.
        EmgTr = new(this, nameof(EmgTr), true) { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
        RepMod = new(this, nameof(RepMod)) { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };

        CorporateProfileCDC = new();
        CorporateProfileCDC.Add(EmgTr);
        CorporateProfileCDC.Add(RepMod);

        Init();
    }

    public override void InitNodes()
    {
        base.InitNodes();

        // Edition 1 lists eight objects, including SumSwARs. CBTmms, Dsc and the lock and
        // local-station objects are Edition 2 only.
        if (Edition == EditionEnum.edition1)
        {
            Loc.Mandatory = true;
            OpCnt.Mandatory = true;

            Nodes.Add(Pos);
            Nodes.Add(BlkOpn);
            Nodes.Add(BlkCls);
            Nodes.Add(ChaMotEna);
            Nodes.Add(SumSwARs);
            Nodes.Add(CBOpCap);
            Nodes.Add(POWCap);
            Nodes.Add(MaxOpCap);
        }
        else
        {
            // Assigned on each call, not only set, so these flags follow the current profile
            // setting.
            LocKey.Mandatory = IsCorporateProfileEnable;
            LocSta.Mandatory = IsCorporateProfileEnable;

            // IsExData is set before each object's InitNodes, so the corporate-profile objects
            // rebuild with the current profile state before they are listed.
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
            Nodes.Add(CBOpCap_ed2_0);
            Nodes.Add(POWCap_ed2_0);
            Nodes.Add(MaxOpCap);
            Nodes.Add(Dsc);

            // EmgTr and RepMod are added in two separate checks so that SumSwARs keeps its place
            // between them in the list.
            if (IsSupportCorporateProfile)
            {
                Nodes.Add(EmgTr);
            }

            Nodes.Add(SumSwARs);

            if (IsSupportCorporateProfile)
            {
                Nodes.Add(RepMod);
            }

            Nodes.Add(LocSta);
            Nodes.Add(Pos);
            Nodes.Add(BlkOpn);
            Nodes.Add(BlkCls);
            Nodes.Add(ChaMotEna);
            Nodes.Add(CBTmms);
        }

        // Runs after all Adds, so support is updated for every listed object, including the
        // optional profile ones.
        Nodes.ForEach(x => x.UpdateSupport());
    }
}
