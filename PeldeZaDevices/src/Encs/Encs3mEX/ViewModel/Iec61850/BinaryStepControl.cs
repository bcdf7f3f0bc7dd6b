using Es.Devices.Common.Protocols.Iec61850.Scl2007;

// ReSharper disable ArrangeTypeModifiers
// ReSharper disable StringLiteralTypo
// ReSharper disable UnusedType.Global
namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850;

/// <summary>
/// Binary controllable status setting with Supplementary Service Parameters
/// </summary>
public class BinaryStepControl : CDC
{
  /// <summary>
  /// BSC common data class. The members match the ISC class, with persistent added, stepSize
  /// widened and dchg on stSeld, opRcvd and opOk.
  /// </summary>
  public override tCDCEnum cdc => tCDCEnum.BSC;

  /// <summary>
  /// Identity of the entity originating a control request.
  /// </summary>
  public Originator origin { get; set; }

  /// <summary>
  /// Sequential status command number within the range 0 to 255.
  /// </summary>
  public DA_INT8U ctlNum { get; set; }

  /// <summary>
  /// Output value with transient Indication.
  /// </summary>
  public ValWithTrans valWTr { get; set; }
  
  /// <summary>
  /// Output signal quality.
  /// Derived from application.
  /// </summary>
  public DA_Quality Quality { get; set; }

  /// <summary>
  /// Time stamp of state or quality change.
  /// </summary>
  public DA_TimeStamp Timestamp { get; set; }
  
  /// <summary>
  /// Start selecting new value for setting.
  /// </summary>
  public DA_BOOLEAN stSeld { get; set; }

  /// <summary>
  /// Command termination received indication.
  /// </summary>
  public DA_BOOLEAN opRcvd { get; set; }

  /// <summary>
  /// Operation accepted indication.
  /// </summary>
  public DA_BOOLEAN opOk { get; set; }

  /// <summary>
  /// Time stamp of command termination.
  /// </summary>
  public DA_TimeStamp tOpOk { get; set; }

  /// <summary>
  /// Substitute enable.
  /// </summary>
  public DA_BOOLEAN subEna { get; set; }

  /// <summary>
  /// Substitute value.
  /// </summary>
  public ValWithTrans subVal { get; set; }
  
  /// <summary>
  /// Is set by SCADA or an IED when a value has been substituted.
  /// </summary>
  public DA_Quality subQ { get; set; }

  /// <summary>
  /// Identity of the entity writing a substitute value.
  /// </summary>
  public DA_VISIBLE_STRING subID { get; set; }

  /// <summary>
  /// Blocking enable command.
  /// </summary>
  public DA_BOOLEAN blkEna { get; set; }

  /// <summary>
  /// Persistent or not
  /// if TRUE the supervision function is enabled always
  /// if FALSE configurable on or off
  /// </summary>
  public DA_BOOLEAN persistent { get; set; }

  /// <summary>
  /// The attribute is used to specify the control model for the control object
  /// </summary>
  public DA_CtlModels ctlModel { get; set; }

  /// <summary>
  /// Select-before-operate timeout
  /// </summary>
  public DA_INT32U sboTimeout { get; set; }

  /// <summary>
  /// Class of Select-Before-Operate.
  /// Possible values:
  ///enhanced: MMS operate-once service
  ///static: SBOw service
  /// </summary>
  public DA_SboClasses sboClass { get; set; }

  /// <summary>
  /// Minimum value.
  /// </summary>
  public DA_INT8 minVal { get; set; }

  /// <summary>
  /// Maximum value.
  /// </summary>
  public DA_INT8 maxVal { get; set; }

  /// <summary>
  /// The smallest significant increment which can be exercised for control
  /// over the range from minVal to maxVal.
  /// </summary>
  public DA_INT32U stepSize { get; set; }

  /// <summary>
  /// Operate timeout.
  /// </summary>
  public DA_INT32U operTimeout { get; set; }

  /// <summary>
  /// Описание элемента
  /// </summary>
  public DA_VISIBLE_STRING Description { get; set; }

  /// <summary>
  /// Описание элемента в формате UNICODE
  /// </summary>
  public DA_UNICODE_STRING UnicodeDescription { get; set; }
  
  /// <summary>
  /// Имя пространства имён элемента
  /// </summary>
  public DA_VISIBLE_STRING cdcNs { get; set; }

  /// <summary>
  /// extensionName indicating the extended CDC definition
  /// </summary>
  public DA_VISIBLE_STRING cdcName { get; set; }

  /// <summary>
  /// References the namespace that defines the extension data attribute
  /// </summary>
  public DA_VISIBLE_STRING dataNs { get; set; }


  /// <summary>
  /// Optional, non-mandatory object with no extension logical node flag.
  /// </summary>
  public BinaryStepControl(ModelNode parentNode, string name) : this(parentNode, name, false, false)
  { }

  /// <summary>
  /// Keeps the given mandatory flag and passes false for isExLN.
  /// </summary>
  public BinaryStepControl(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false)
  { }

  /// <summary>
  /// Creates every attribute for both editions up front, so an edition switch only reorders and
  /// filters Nodes. isExLN is not read in the body shown.
  /// </summary>
  public BinaryStepControl(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
  {
    origin = new Originator(this, TypeFunctionalConstrain.ST, "origin");
    ctlNum = new DA_INT8U(this, TypeFunctionalConstrain.ST, "ctlNum");
    valWTr = new ValWithTrans(this, TypeFunctionalConstrain.ST, "valWTr", mandatory: true) { dchg = true };
    Quality = new DA_Quality(this, TypeFunctionalConstrain.ST, "q", mandatory: true) { qchg = true };
    Timestamp = new DA_TimeStamp(this, TypeFunctionalConstrain.ST, "t", mandatory: true);
    // Unlike the integer variant, stSeld, opRcvd and opOk are marked with dchg here.
    stSeld = new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "stSeld") {dchg = true};
    opRcvd = new DA_BOOLEAN(this, TypeFunctionalConstrain.OR, "opRcvd") {dchg = true};
    opOk = new DA_BOOLEAN(this, TypeFunctionalConstrain.OR, "opOk") {dchg = true};
    tOpOk = new DA_TimeStamp(this, TypeFunctionalConstrain.OR, "tOpOk");
    subEna = new DA_BOOLEAN(this, TypeFunctionalConstrain.SV, "subEna");
    subVal = new ValWithTrans(this, TypeFunctionalConstrain.SV, "subVal");
    subQ = new DA_Quality(this, TypeFunctionalConstrain.SV, "subQ");
    subID = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.SV, "subID");
    blkEna = new DA_BOOLEAN(this, TypeFunctionalConstrain.BL, "blkEna");
    // persistent is constructed and mandatory in this class, and it is listed in both editions.
    persistent = new DA_BOOLEAN(this, TypeFunctionalConstrain.CF, "persistent", mandatory: true) {dchg = true};
    ctlModel = new DA_CtlModels(this, TypeFunctionalConstrain.CF, "ctlModel", mandatory: true) { dchg = true };
    sboTimeout = new DA_INT32U(this, TypeFunctionalConstrain.CF, "sboTimeout") { dchg = true };
    sboClass = new DA_SboClasses(this, TypeFunctionalConstrain.CF, "sboClass") { dchg = true };
    minVal = new DA_INT8(this, TypeFunctionalConstrain.CF, "minVal") { dchg = true };
    maxVal = new DA_INT8(this, TypeFunctionalConstrain.CF, "maxVal") { dchg = true };
    // stepSize is a 32-bit unsigned attribute here, while minVal and maxVal stay 8-bit signed. For
    // example, minVal -64 and maxVal 63 give a range of 127 steps of size 1. stepSize has no dchg
    // flag.
    stepSize = new DA_INT32U(this, TypeFunctionalConstrain.CF, "stepSize");
    operTimeout = new DA_INT32U(this, TypeFunctionalConstrain.CF, "operTimeout") { dchg = true };
    Description = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
    UnicodeDescription = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
    cdcNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
    cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
    // Mandatory, yet InitNodes marks it unavailable unless IsExData is set.
    dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", mandatory: true);

    // Must come last, because InitNodes reads every attribute assigned above and a null would be
    // added to Nodes.
    Init();
  }

  /// <summary>
  /// Rebuilds Nodes for the current Edition. Every edition other than Second takes the
  /// third-edition branch.
  /// </summary>
  public override void InitNodes()
  {
    // Clearing first keeps repeated calls from duplicating entries.
    Nodes.Clear();
    if (Edition == EditionEnum.edition2_0)
    {
      // The extension attributes are always listed but are flagged unavailable unless the CDC or
      // data is marked as an extension.
      cdcNs.IsUnAvailable = !IsExCDC;
      cdcName.IsUnAvailable = !IsExCDC;
      dataNs.IsUnAvailable = !IsExData;

      // Second edition list: no origin, OR attributes, blkEna or operTimeout. stepSize appears
      // only in this branch.
      Nodes.Add(ctlNum);
      Nodes.Add(valWTr);
      Nodes.Add(Quality);
      Nodes.Add(Timestamp);
      Nodes.Add(stSeld);
      Nodes.Add(subEna);
      Nodes.Add(subVal);
      Nodes.Add(subQ);
      Nodes.Add(subID);
      // persistent comes before ctlModel in both lists, matching its position among the CF
      // attributes.
      Nodes.Add(persistent);
      Nodes.Add(ctlModel);
      Nodes.Add(sboTimeout);
      Nodes.Add(sboClass);
      Nodes.Add(minVal);
      Nodes.Add(maxVal);
      Nodes.Add(stepSize);
      Nodes.Add(Description);
      Nodes.Add(UnicodeDescription);
      Nodes.Add(cdcNs);
      Nodes.Add(cdcName);
      Nodes.Add(dataNs);
    }
    else // Third edition
    {
      cdcNs.IsUnAvailable = !IsExCDC;
      cdcName.IsUnAvailable = !IsExCDC;
      dataNs.IsUnAvailable = !IsExData;

      // Third edition list adds origin, opRcvd, opOk, tOpOk, blkEna and operTimeout, and omits
      // stepSize.
      Nodes.Add(origin);
      Nodes.Add(ctlNum);
      Nodes.Add(valWTr);
      Nodes.Add(Quality);
      Nodes.Add(Timestamp);
      Nodes.Add(stSeld);
      Nodes.Add(opRcvd);
      Nodes.Add(opOk);
      Nodes.Add(tOpOk);
      Nodes.Add(subEna);
      Nodes.Add(subVal);
      Nodes.Add(subQ);
      Nodes.Add(subID);
      Nodes.Add(blkEna);
      Nodes.Add(persistent);
      Nodes.Add(ctlModel);
      Nodes.Add(sboTimeout);
      Nodes.Add(sboClass);
      Nodes.Add(minVal);
      Nodes.Add(maxVal);
      Nodes.Add(operTimeout);
      Nodes.Add(Description);
      Nodes.Add(UnicodeDescription);
      Nodes.Add(cdcNs);
      Nodes.Add(cdcName);
      Nodes.Add(dataNs);
    }
  }

  /// <summary>
  /// The constructor calls this, so a derived override of InitNodes runs before the derived
  /// constructor has assigned anything.
  /// </summary>
  public void Init() => InitNodes();

  /// <summary>
  /// An edition change rebuilds the list from the existing attribute objects. Their values are kept
  /// because nothing is recreated.
  /// </summary>
  public override void UpdateEditionCurrentNode() => InitNodes();
}
