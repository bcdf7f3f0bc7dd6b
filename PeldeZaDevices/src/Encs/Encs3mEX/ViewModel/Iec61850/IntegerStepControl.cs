using Es.Devices.Common.Protocols.Iec61850.Scl2007;
// ReSharper disable ArrangeTypeModifiers
// ReSharper disable StringLiteralTypo
// ReSharper disable UnusedType.Global
namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850;

/// <summary>
/// Integer controllable status setting.
/// </summary>
public class IntegerStepControl : CDC
{
  /// <summary>
  /// CDC-класс объекта элемента информационного пространства
  /// </summary>
  public override tCDCEnum cdc => tCDCEnum.ISC;
    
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
  /// Start selecting the value for setting.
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
  /// Blocking enabled.
  /// </summary>
  public DA_BOOLEAN blkEna { get; set; }

  /// <summary>
  /// Persistent or not.
  /// </summary>
  public DA_BOOLEAN persistent { get; set; }

  /// <summary>
  /// The attribute is used to specify the control model for the control object.
  /// </summary>
  public DA_CtlModels ctlModel { get; set; }

  /// <summary>
  /// Select-before-operate timeout.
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
  public DA_INT8U stepSize { get; set; }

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
  public IntegerStepControl(ModelNode parentNode, string name) : this(parentNode, name, false, false)
  { }

  /// <summary>
  /// Keeps the given mandatory flag and passes false for isExLN.
  /// </summary>
  public IntegerStepControl(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false)
  { }

  /// <summary>
  /// Builds every data attribute object for both editions, so that switching edition only changes
  /// which of them are listed and never has to create new ones. The isExLN argument is accepted but
  /// the shown body does not read it.
  /// </summary>
  public IntegerStepControl(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
  {
    // origin, opRcvd, opOk, tOpOk, blkEna and operTimeout are created here even though only the
    // third-edition list in InitNodes includes them.
    origin = new Originator(this, TypeFunctionalConstrain.ST, "origin");
    ctlNum = new DA_INT8U(this, TypeFunctionalConstrain.ST, "ctlNum");
    // valWTr, q and t are created as mandatory. A data change on valWTr (dchg) and a quality
    // change on q (qchg) are the triggers marked on the status attributes.
    valWTr = new ValWithTrans(this, TypeFunctionalConstrain.ST, "valWTr", mandatory: true) { dchg = true };
    Quality = new DA_Quality(this, TypeFunctionalConstrain.ST, "q", mandatory: true) { qchg = true };
    Timestamp = new DA_TimeStamp(this, TypeFunctionalConstrain.ST, "t", mandatory: true);
    stSeld = new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "stSeld");
    // The OR attributes (opRcvd, opOk, tOpOk) are listed only for the third edition.
    opRcvd = new DA_BOOLEAN(this, TypeFunctionalConstrain.OR, "opRcvd");
    opOk = new DA_BOOLEAN(this, TypeFunctionalConstrain.OR, "opOk");
    tOpOk = new DA_TimeStamp(this, TypeFunctionalConstrain.OR, "tOpOk");
    subEna = new DA_BOOLEAN(this, TypeFunctionalConstrain.SV, "subEna");
    subVal = new ValWithTrans(this, TypeFunctionalConstrain.SV, "subVal");
    subQ = new DA_Quality(this, TypeFunctionalConstrain.SV, "subQ");
    subID = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.SV, "subID");
    blkEna = new DA_BOOLEAN(this, TypeFunctionalConstrain.BL, "blkEna");
    // ctlModel is the only mandatory configuration attribute here. It and the other CF attributes
    // except stepSize carry dchg.
    ctlModel = new DA_CtlModels(this, TypeFunctionalConstrain.CF, "ctlModel", mandatory : true)
    { dchg = true };
    sboTimeout = new DA_INT32U(this, TypeFunctionalConstrain.CF, "sboTimeout")
    { dchg = true };
    sboClass = new DA_SboClasses(this, TypeFunctionalConstrain.CF, "sboClass")
    { dchg = true };
    minVal = new DA_INT8(this, TypeFunctionalConstrain.CF, "minVal")
    { dchg = true };
    maxVal = new DA_INT8(this, TypeFunctionalConstrain.CF, "maxVal")
    { dchg = true };
    // stepSize has no dchg flag, unlike minVal and maxVal.
    stepSize = new DA_INT8U(this, TypeFunctionalConstrain.CF, "stepSize");
    operTimeout = new DA_INT32U(this, TypeFunctionalConstrain.CF, "operTimeout")
    { dchg = true };
    Description = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
    UnicodeDescription = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
    cdcNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
    cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
    // dataNs is mandatory but is hidden by InitNodes unless IsExData is set.
    dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", mandatory: true);

    // Must run after every attribute above is assigned, because InitNodes adds these objects to
    // Nodes and sets flags on the extension attributes.
    Init();
  }

  /// <summary>
  /// Rebuilds the attribute list for the current Edition. Any value other than Second is handled as
  /// the third edition.
  /// </summary>
  public override void InitNodes()
  {
    // Cleared first so repeated calls, for example after an edition change, do not list an
    // attribute twice.
    Nodes.Clear();
    if (Edition == EditionEnum.edition2_0)
    {
      // Extension attributes stay in the list in both editions but are marked unavailable unless
      // the CDC or data is an extension.
      cdcNs.IsUnAvailable = !IsExCDC;
      cdcName.IsUnAvailable = !IsExCDC;
      dataNs.IsUnAvailable = !IsExData;

      // Second edition list: no origin, opRcvd, opOk, tOpOk, blkEna or operTimeout. stepSize is
      // listed only here.
      Nodes.Add(ctlNum);
      Nodes.Add(valWTr);
      Nodes.Add(Quality);
      Nodes.Add(Timestamp);
      Nodes.Add(stSeld);
      Nodes.Add(subEna);
      Nodes.Add(subVal);
      Nodes.Add(subQ);
      Nodes.Add(subID);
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

      // Third edition list adds origin, the OR attributes, blkEna and operTimeout. It has no
      // stepSize entry.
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
  /// Only forwards to InitNodes. The constructor calls it, so a derived class overriding InitNodes
  /// runs before its own constructor body.
  /// </summary>
  public void Init() => InitNodes();

  /// <summary>
  /// Called when the edition changes, so the list is rebuilt from the same attribute objects.
  /// </summary>
  public override void UpdateEditionCurrentNode() => InitNodes();
}
