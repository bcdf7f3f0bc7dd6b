using System.ComponentModel;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
	/// <summary>
	/// class to SPG CDC
	/// </summary>
  public class SetpointGroup : CDC
  {
    #region imprementes

    /// <summary>
    /// SetpointGroup always reports its CDC kind as SPG.
    /// </summary>
    public override tCDCEnum cdc
    {
      get { return tCDCEnum.SPG; }
    }

    #endregion
    #region Property

    /// <summary>
    /// Setting value.
    /// </summary>
    public DA_BOOLEAN SP_setVal { get; set; }

    /// <summary>
    /// Setting group value.
    /// </summary>
    public DA_BOOLEAN SG_setVal { get; set; }

    /// <summary>
    /// Setting group edit value.
    /// </summary>
    public DA_BOOLEAN SE_setVal { get; set; }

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
    public SetpointGroup(ModelNode parentNode, string name) : this(parentNode, name, false, false) { }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="parentNode">Parent node.</param>
    /// <param name="name">Name</param>
    /// <param name="mandatory">Mandatory attribute.</param>
    public SetpointGroup(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false) { }
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="parentNode">Parent node.</param>
    /// <param name="name">Name</param>
    /// <param name="mandatory">Mandatory attribute.</param>
    /// <param name="isExLN">Indicates that the element is inside the extended logical node.</param>
    public SetpointGroup(ModelNode parentNode, string name, bool mandatory, bool isExLN) :
      base(parentNode, name, mandatory)
    {
      // The three setVal attributes share one name and differ only by functional constraint: SP,
      // SG and SE. Only the SP one offers dchg.
      SP_setVal = new DA_BOOLEAN(this, TypeFunctionalConstrain.SP, "setVal") { dchg = true };
      SG_setVal = new DA_BOOLEAN(this, TypeFunctionalConstrain.SG, "setVal");
      SE_setVal = new DA_BOOLEAN(this, TypeFunctionalConstrain.SE, "setVal");
      Description = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
      UnicodeDescription = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
      CdcNamespace = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
      cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
      dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);

      // Init runs after all assignments so that InitNodes never adds a null attribute.
      Init();
    }

    /// <summary>
    /// Init notes.
    /// </summary>
    public override void InitNodes()
    {
      // The extension attributes are kept but flagged unavailable unless IsExCDC or IsExData
      // holds.
      CdcNamespace.IsUnAvailable = !IsExCDC;
      cdcName.IsUnAvailable = !IsExCDC;
      dataNs.IsUnAvailable = !IsExData;

      // The list is the same for every edition, which is why UpdateEditionCurrentNode leaves it
      // alone. Clearing first keeps a repeated call from duplicating entries.
      Nodes.Clear();
      Nodes.Add(SP_setVal);
      Nodes.Add(SG_setVal);
      Nodes.Add(SE_setVal);
      Nodes.Add(Description);
      Nodes.Add(UnicodeDescription);
      Nodes.Add(CdcNamespace);
      Nodes.Add(cdcName);
      Nodes.Add(dataNs);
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
    }

    #endregion
  }
}
