using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850;

/// <summary>
/// Energy metering node with no edition branch. All seven counters are listed in every edition, in
/// the same order.
/// </summary>
public class MeterLogic : COMMON
{
    public override LogicalNodeType LnType => LogicalNodeType.MMTR;

    /// <summary>
    /// The total apparent energy.
    /// </summary>
    public BinaryCounterReading TotVAh { get; set; }

    /// <summary>
    /// The total active energy.
    /// </summary>
    public BinaryCounterReading TotWh { get; set; }

    /// <summary>
    /// The total reactive energy.
    /// </summary>
    public BinaryCounterReading TotVArh { get; set; }

    /// <summary>
    /// The supply active energy.
    /// </summary>
    public BinaryCounterReading SupWh { get; set; }

    /// <summary>
    /// The supply reactive energy.
    /// </summary>
    public BinaryCounterReading SupVArh { get; set; }

    /// <summary>
    /// The demand active energy.
    /// </summary>
    public BinaryCounterReading DmdWh { get; set; }

    /// <summary>
    /// The demand reactive energy.
    /// </summary>
    public BinaryCounterReading DmdVArh { get; set; }

    public MeterLogic(LogicalDevice parentNode) : this(parentNode, false)
    {
    }

    public MeterLogic(LogicalDevice parentNode, bool mandatory) : base(parentNode, string.Empty, mandatory)
    {
        TotVAh = new(this, nameof(TotVAh));
        TotWh = new(this, nameof(TotWh));
        TotVArh = new(this, nameof(TotVArh));
        SupWh = new(this, nameof(SupWh));
        SupVArh = new(this, nameof(SupVArh));
        DmdWh = new(this, nameof(DmdWh));
        DmdVArh = new(this, nameof(DmdVArh));

        Init();
    }

    public override void InitNodes()
    {
        base.InitNodes();

        // Only the three total-energy counters become mandatory, and only with the corporate
        // profile enabled. Supply and demand counters stay optional. The flags are assigned on
        // each call, so turning the profile off clears them.
        TotVAh.Mandatory = IsCorporateProfileEnable;
        TotWh.Mandatory = IsCorporateProfileEnable;
        TotVArh.Mandatory = IsCorporateProfileEnable;

        Nodes.Add(TotVAh);
        Nodes.Add(TotWh);
        Nodes.Add(TotVArh);
        Nodes.Add(SupWh);
        Nodes.Add(SupVArh);
        Nodes.Add(DmdWh);
        Nodes.Add(DmdVArh);

        Nodes.ForEach(x => x.UpdateSupport());
    }
}
