using System.ComponentModel;
using Es.Devices.Common;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
	/// <summary>
	/// class to MV CDC
	/// </summary>
  public class MeasuredValue : CDC
  {
    #region imprementes
    /// <summary>
    /// MeasuredValue always reports its CDC kind as MV, whatever name or parent it was built with.
    /// </summary>
    public override tCDCEnum cdc
    {
      get { return tCDCEnum.MV; }
    }

    #endregion

    #region Property

    /// <summary>
    /// Instantaneoous value.
    /// </summary>
    public AnalogueValue instMag { get; set; }

    /// <summary>
    /// Magnitude value.
    /// </summary>
    public AnalogueValue Magnitude { get; set; }

    /// <summary>
    /// Range.
    /// </summary>
    public DA_range range { get; set; }

    /// <summary>
    /// Quality.
    /// </summary>
    public DA_Quality Quality { get; set; }

    /// <summary>
    /// Time stamp.
    /// </summary>
    public DA_TimeStamp TimeStamp { get; set; }

    /// <summary>
    /// Substitute value enable.
    /// </summary>
    public DA_BOOLEAN subEna { get; set; }

    /// <summary>
    /// Substitute value.
    /// </summary>
    public AnalogueValue subMag { get; set; }

    /// <summary>
    /// Substitute value quality.
    /// </summary>
    public DA_Quality subQ { get; set; }

    /// <summary>
    /// Substitute value ID.
    /// </summary>
    public DA_VISIBLE_STRING subID { get; set; }

    /// <summary>
    /// Block enable.
    /// </summary>
    public DA_BOOLEAN BlockEnabled { get; set; }

    /// <summary>
    /// Engineering units.
    /// </summary>
    public Unit units { get; set; }

    /// <summary>
    ///  Dead band.
    /// </summary>
    public DA_INT32U Deadband { get; set; }

    /// <summary>
    /// Zero dead band.
    /// </summary>
    public DA_INT32U zeroDb { get; set; }

    /// <summary>
    /// Scaled value configuration.
    /// </summary>
    public ScaledValueConfig ScaleConfig { get; set; }

    /// <summary>
    /// Range configuration
    /// </summary>
    public RangeConfig rangeC { get; set; }

    /// <summary>
    /// Sample rate/interval.
    /// </summary>
    public DA_INT32U smpRate { get; set; }

    /// <summary>
    /// Description
    /// </summary>
    public DA_VISIBLE_STRING Description { get; set; }

    /// <summary>
    /// Unicode description.
    /// </summary>
    public DA_UNICODE_STRING UnicodeDescription { get; set; }

    /// <summary>
    /// CDC namespace.
    /// </summary>
    public DA_VISIBLE_STRING CdcNamespace { get; set; }

    /// <summary>
    /// CDC name.
    /// </summary>
    public DA_VISIBLE_STRING cdcName { get; set; }

    /// <summary>
    /// Data namespace.
    /// </summary>
    public DA_VISIBLE_STRING dataNs { get; set; }
    #endregion
    #region Constructor
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="parentNode">Parent node.</param>
    /// <param name="name">Name</param>
    public MeasuredValue(ModelNode parentNode, string name) : this(parentNode, name, false, false) { }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="parentNode">Parent node.</param>
    /// <param name="name">Name</param>
    /// <param name="mandatory">Mandatory attribute.</param>
    public MeasuredValue(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false) { }
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="parentNode">Parent node.</param>
    /// <param name="name">Name</param>
    /// <param name="mandatory">Mandatory attribute.</param>
    /// <param name="isExLN">Indicates that the element is inside the extended logical node.</param>
    public MeasuredValue(ModelNode parentNode, string name, bool mandatory, bool isExLN) :
      base(parentNode, name, mandatory)
    {
      // Every attribute is created once here and kept for the node's lifetime. InitNodes only
      // chooses which of them sit in Nodes, so values survive an edition switch. The last true
      // argument marks an attribute mandatory: mag, q, t and dataNs. The dchg, qchg and dupd flags
      // set the trigger options each attribute offers.
      instMag = new AnalogueValue(this, TypeFunctionalConstrain.MX, "instMag");
      Magnitude = new AnalogueValue(this, TypeFunctionalConstrain.MX, "mag", true) { dchg = true, dupd = true };
      range = new DA_range(this, TypeFunctionalConstrain.MX, "range") { dchg = true };
      Quality = new DA_Quality(this, TypeFunctionalConstrain.MX, "q", true) { qchg = true };
      TimeStamp = new DA_TimeStamp(this, TypeFunctionalConstrain.MX, "t", true);
      // SV (substitution), BL (blocking), CF (configuration), DC (description) and EX (extended
      // definition) are IEC 61850 functional constraints. MX marks the measured attributes above.
      subEna = new DA_BOOLEAN(this, TypeFunctionalConstrain.SV, "subEna");
      subMag = new AnalogueValue(this, TypeFunctionalConstrain.SV, "subMag");
      subQ = new DA_Quality(this, TypeFunctionalConstrain.SV, "subQ");
      subID = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.SV, "subID");
      BlockEnabled = new DA_BOOLEAN(this, TypeFunctionalConstrain.BL, "blkEna");
      units = new Unit(this, TypeFunctionalConstrain.CF, "units") { dchg = true };
      Deadband = new DA_INT32U(this, TypeFunctionalConstrain.CF, "db") { dchg = true };
      zeroDb = new DA_INT32U(this, TypeFunctionalConstrain.CF, "zeroDb") { dchg = true };
      ScaleConfig = new ScaledValueConfig(this, TypeFunctionalConstrain.CF, "sVC") { dchg = true };
      rangeC = new RangeConfig(this, TypeFunctionalConstrain.CF, "rangeC") { dchg = true };
      smpRate = new DA_INT32U(this, TypeFunctionalConstrain.CF, "smpRate") { dchg = true };
      Description = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
      UnicodeDescription = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
      CdcNamespace = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
      cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
      dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);

      // This call must stay after every attribute assignment. InitNodes adds these properties to
      // Nodes and would add nulls if it ran earlier.
      Init();
    }

    /// <summary>
    /// Init notes.
    /// </summary>
    public override void InitNodes()
    {
      // Clearing first lets InitNodes run again on an edition change without duplicating children.
      Nodes.Clear();

      // The two branches differ only in blkEna. The first edition leaves BlockEnabled out of
      // Nodes, and every other edition lists it between subID and units. The BlockEnabled object
      // is kept either way.
      if (Edition == EditionEnum.edition1)
      {
        // The extension attributes stay in Nodes but are flagged unavailable unless IsExCDC or
        // IsExData holds.
        CdcNamespace.IsUnAvailable = !IsExCDC;
        cdcName.IsUnAvailable = !IsExCDC;
        dataNs.IsUnAvailable = !IsExData;

        // The add order sets the child order in Nodes, so both branches keep the same sequence.
        Nodes.Add(instMag);
        Nodes.Add(Magnitude);
        Nodes.Add(range);
        Nodes.Add(Quality);
        Nodes.Add(TimeStamp);

        Nodes.Add(subEna);
        Nodes.Add(subMag);
        Nodes.Add(subQ);
        Nodes.Add(subID);

        Nodes.Add(units);
        Nodes.Add(Deadband);
        Nodes.Add(zeroDb);
        Nodes.Add(ScaleConfig);
        Nodes.Add(rangeC);
        Nodes.Add(smpRate);

        Nodes.Add(Description);
        Nodes.Add(UnicodeDescription);

        Nodes.Add(CdcNamespace);
        Nodes.Add(cdcName);
        Nodes.Add(dataNs);
      }
      else
      {
        CdcNamespace.IsUnAvailable = !IsExCDC;
        cdcName.IsUnAvailable = !IsExCDC;
        dataNs.IsUnAvailable = !IsExData;

        Nodes.Add(instMag);
        Nodes.Add(Magnitude);
        Nodes.Add(range);
        Nodes.Add(Quality);
        Nodes.Add(TimeStamp);

        Nodes.Add(subEna);
        Nodes.Add(subMag);
        Nodes.Add(subQ);
        Nodes.Add(subID);
        Nodes.Add(BlockEnabled);

        Nodes.Add(units);
        Nodes.Add(Deadband);
        Nodes.Add(zeroDb);
        Nodes.Add(ScaleConfig);
        Nodes.Add(rangeC);
        Nodes.Add(smpRate);

        Nodes.Add(Description);
        Nodes.Add(UnicodeDescription);

        Nodes.Add(CdcNamespace);
        Nodes.Add(cdcName);
        Nodes.Add(dataNs);
      }
    }

    /// <summary>
    /// Init
    /// </summary>
    public void Init()
    {
      InitNodes();
    }

    /// <summary>
    /// Updates nodes when current edition has changed.
    /// </summary>
    public override void UpdateEditionCurrentNode()
    {
      // Rebuilds Nodes so the blkEna choice follows the new Edition.
      InitNodes();
    }

    #endregion
  }
}
