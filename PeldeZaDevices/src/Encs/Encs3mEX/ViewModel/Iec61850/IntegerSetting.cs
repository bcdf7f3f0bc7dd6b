using System.ComponentModel;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
	/// <summary>
	/// class to ING CDC
	/// </summary>
  public class IntegerSetting : CDC
  {
    #region imprement
    /// <summary>
    /// IntegerSetting always reports its CDC kind as ING.
    /// </summary>
    public override tCDCEnum cdc
    {
      get { return tCDCEnum.ING; }
    }


    #endregion
    #region Property


    /// <summary>
    /// Setting value.
    /// </summary>
    public DA_INT32 SP_setVal { get; set; }

    /// <summary>
    /// Setting group value.
    /// </summary>
    public DA_INT32 SG_setVal { get; set; }

    /// <summary>
    /// Setting group edit value.
    /// </summary>
    public DA_INT32 SE_setVal { get; set; }

    /// <summary>
    /// Min. value.
    /// </summary>
    public DA_INT32 minVal { get; set; }

    /// <summary>
    /// Max. value.
    /// </summary>
    public DA_INT32 maxVal { get; set; }

    /// <summary>
    /// Step size.
    /// </summary>
    public DA_INT32U stepSize { get; set; }

    /// <summary>
    /// Engineering units.
    /// </summary>
    public Unit units { get; set; }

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
    public IntegerSetting(ModelNode parentNode, string name) : this(parentNode, name, false, false) { }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="parentNode">Parent node.</param>
    /// <param name="name">Name</param>
    /// <param name="mandatory">Mandatory attribute.</param>
    public IntegerSetting(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false) { }
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="parentNode">Parent node.</param>
    /// <param name="name">Name</param>
    /// <param name="mandatory">Mandatory attribute.</param>
    /// <param name="isExLN">Indicates that the element is inside the extended logical node.</param>
    public IntegerSetting(ModelNode parentNode, string name, bool mandatory, bool isExLN) :
      base(parentNode, name, mandatory)
    {
      // As in SPG, the three setVal attributes differ only by functional constraint. minVal,
      // maxVal, stepSize and units are CF attributes that offer dchg. units is created even for
      // the edition that hides it, so its value survives a switch.
      SP_setVal = new DA_INT32(this, TypeFunctionalConstrain.SP, "setVal") { dchg = true };
      SG_setVal = new DA_INT32(this, TypeFunctionalConstrain.SG, "setVal");
      SE_setVal = new DA_INT32(this, TypeFunctionalConstrain.SE, "setVal");
      minVal = new DA_INT32(this, TypeFunctionalConstrain.CF, "minVal") { dchg = true };
      maxVal = new DA_INT32(this, TypeFunctionalConstrain.CF, "maxVal") { dchg = true };
      stepSize = new DA_INT32U(this, TypeFunctionalConstrain.CF, "stepSize") { dchg = true };
      units = new Unit(this, TypeFunctionalConstrain.CF, "units") { dchg = true };
      Description = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
      UnicodeDescription = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
      CdcNamespace = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
      cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
      dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);
      // This call must stay last in the constructor, because InitNodes adds every property above
      // to Nodes.
      Init();
    }

    /// <summary>
    /// Init notes.
    /// </summary>
    public override void InitNodes()
    {
      // Clearing first lets an edition change rebuild the list without duplicates.
      Nodes.Clear();
      // The two branches differ only in units. The first edition omits it, and other
      // editions list it after stepSize.
      if (Edition == EditionEnum.edition1)
      {
        // The extension attributes stay listed but are marked unavailable unless IsExCDC or
        // IsExData holds.
        CdcNamespace.IsUnAvailable = !IsExCDC;
        cdcName.IsUnAvailable = !IsExCDC;
        dataNs.IsUnAvailable = !IsExData;
        Nodes.Add(SP_setVal);
        Nodes.Add(SG_setVal);
        Nodes.Add(SE_setVal);
        Nodes.Add(minVal);
        Nodes.Add(maxVal);
        Nodes.Add(stepSize);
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
        Nodes.Add(SP_setVal);
        Nodes.Add(SG_setVal);
        Nodes.Add(SE_setVal);
        Nodes.Add(minVal);
        Nodes.Add(maxVal);
        Nodes.Add(stepSize);
        Nodes.Add(units);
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
      // Rebuilds Nodes so that the presence of units follows the new Edition.
      InitNodes();
    }

    #endregion
  }
}
