using System.Collections.Generic;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850;

/// <summary>
/// Voltage transformer node. Edition 1 reports Vol. Edition 2 lists VolSv instead and adds
/// nameplate, health, operating-time and correction-curve objects.
/// </summary>
public class VoltageTransformerLogic : COMMON
{
    public override LogicalNodeType LnType => LogicalNodeType.TVTR;

    /// <summary>
    /// Secondary voltage transformer value. Vscale =Prim. rated voltage / (Sqrt(3) * Sec. rated voltage).
    /// </summary>
    public SampledValue Vol { get; set; }

    /// <summary>
    /// Secondary voltage transformer wiring failure detection.
    /// </summary>
    public SinglePointStatus FuFail { get; set; }

    /// <summary>
    /// Rated voltage.
    /// </summary>
    public AnalogueSettingGroup VRtg { get; set; }

    /// <summary>
    /// Nominal system frequency.
    /// </summary>
    public AnalogueSettingGroup HzRtg { get; set; }

    /// <summary>
    /// PT ratio. This is the rated PT ratio, as recorded on the voltage transformer nameplate, such as 110000/100.
    /// </summary>
    public AnalogueSettingGroup Rat { get; set; }

    /// <summary>
    /// Correction factor for PT ratio. A factor applied to adjust the mis-match between the voltage transformer ratio and the device. PT ratio setting / PT ratio rated.
    /// </summary>
    public AnalogueSettingGroup Cor { get; set; }

    /// <summary>
    /// Angle compensation. A factor applied to adjust the angular mis-match between the VT and the device.
    /// </summary>
    public AnalogueSettingGroup AngCor { get; set; }

    /// <summary>
    /// Operation information for general electrical equipment, shall be defined by IEC_61850-6-2_Ed2.2 SP3c.
    /// </summary>
    public DeviceNameplate EEName_ed2_0 { get; set; }

    /// <summary>
    /// Health information for general electrical equipment, shall be defined by IEC_61850-6-2_Ed2.2 SP3c.
    /// </summary>
    public ENS EEHealth_ed2_0 { get; set; }

    /// <summary>
    /// The operating time counter.
    /// </summary>
    public IntegerStatus OperationTimeHours { get; set; }

    /// <summary>
    /// Secondary voltage transformer value after correction.
    /// </summary>
    public SampledValue VolSv { get; set; }

    /// <summary>
    /// Curve shape of residual voltage correction values.
    /// </summary>
    public CSG CorCrv { get; set; }

    /// <summary>
    /// Accuracy rating.
    /// </summary>
    public VSD NamAccRtg { get; set; }

    /// <summary>
    /// Range of rated voltage correction values.
    /// </summary>
    public VSD NamARtg { get; set; }

    /// <summary>
    /// Upper limit of rated voltage correction values.
    /// </summary>
    public VSD NamClipRtg { get; set; }

    private List<CDC> CorporateProfileCDC { get; set; }

    public VoltageTransformerLogic(LogicalDevice parentNode) : this(parentNode, false)
    {
    }

    public VoltageTransformerLogic(LogicalDevice parentNode, bool mandatory) : base(parentNode, string.Empty, mandatory)
    {
        // Per the Vol summary, a 110000 V primary and a 100 V secondary give Vscale = 110000 /
        // (1.732 × 100) ≈ 635.1.
        Vol = new(this, nameof(Vol), true);
        FuFail = new(this, nameof(FuFail));
        VRtg = new(this, nameof(VRtg));
        HzRtg = new(this, nameof(HzRtg));
        Rat = new(this, nameof(Rat));
        // Cor is the set PT ratio divided by the rated one. For example, a setting of 110500/100
        // against a rated 110000/100 gives 1105 / 1100 ≈ 1.0045.
        Cor = new(this, nameof(Cor));
        AngCor = new(this, nameof(AngCor));
        EEName_ed2_0 = new(this, "EEName");
        EEHealth_ed2_0 = new(this, "EEHealth");
        // The property name differs from the data-object name "OpTmh". Keep the string rather than
        // nameof.
        OperationTimeHours = new(this, "OpTmh");
        VolSv = new(this, nameof(VolSv), true);
        CorCrv = new(this, nameof(CorCrv));
        // Three nameplate rating objects, all Edition 2 corporate-profile extras. They are listed
        // together, and only when the profile is supported.
        NamAccRtg = new(this, nameof(NamAccRtg)) { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
        NamARtg = new(this, nameof(NamARtg)) { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
        NamClipRtg = new(this, nameof(NamClipRtg)) { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };

        CorporateProfileCDC = new();
        CorporateProfileCDC.Add(NamAccRtg);
        CorporateProfileCDC.Add(NamARtg);
        CorporateProfileCDC.Add(NamClipRtg);

        Init();
    }

    public override void InitNodes()
    {
        base.InitNodes();

        if (Edition == EditionEnum.edition1)
        {
            Nodes.Add(Vol);
            Nodes.Add(FuFail);
            Nodes.Add(VRtg);
            Nodes.Add(HzRtg);
            Nodes.Add(Rat);
            Nodes.Add(Cor);
            Nodes.Add(AngCor);
        }
        else
        {
            // Runs before the Adds, so the nameplate objects carry IsExData for the current
            // profile when they are listed.
            foreach (CDC cdc in CorporateProfileCDC)
            {
                cdc.IsExData = IsCorporateProfileEnable;
                cdc.InitNodes();
            }

            Nodes.Add(EEName_ed2_0);
            Nodes.Add(EEHealth_ed2_0);
            Nodes.Add(OperationTimeHours);
            Nodes.Add(FuFail);

            // The three rating objects go between FuFail and VolSv. Keep this position when
            // editing the list.
            if (IsSupportCorporateProfile)
            {
                Nodes.Add(NamAccRtg);
                Nodes.Add(NamARtg);
                Nodes.Add(NamClipRtg);
            }

            Nodes.Add(VolSv);
            Nodes.Add(VRtg);
            Nodes.Add(HzRtg);
            Nodes.Add(Rat);
            Nodes.Add(Cor);
            Nodes.Add(AngCor);
            Nodes.Add(CorCrv);
        }

        Nodes.ForEach(x => x.UpdateSupport());
    }
}
