using System.Collections.Generic;
using System.ComponentModel;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
	/// <summary>
	/// class to ACD CDC
	/// </summary>
  public class DirectionalActivation : CDC
  {
    #region impriment

    /// <summary>
    /// DirectionalActivation always reports its CDC kind as ACD.
    /// </summary>
    public override tCDCEnum cdc
    {
      get { return tCDCEnum.ACD; }
    }
    #endregion
    #region Property
    /// <summary>
    /// Start.
    /// </summary>
    public DA_BOOLEAN general { get; set; }

    /// <summary>
    /// Direction.
    /// </summary>
    public DA_dirGeneral dirGeneral { get; set; }

    /// <summary>
    /// Phase A start.
    /// </summary>
    public DA_BOOLEAN phsA { get; set; }

    /// <summary>
    /// Phase A direction.
    /// </summary>
    public DA_dirPhs dirPhsA { get; set; }

    /// <summary>
    /// Phase B start.
    /// </summary>
    public DA_BOOLEAN phsB { get; set; }

    /// <summary>
    /// Phase B direction.
    /// </summary>
    public DA_dirPhs dirPhsB { get; set; }

    /// <summary>
    /// Phase C start.
    /// </summary>
    public DA_BOOLEAN phsC { get; set; }

    /// <summary>
    /// Phase C direction.
    /// </summary>
    public DA_dirPhs dirPhsC { get; set; }

    /// <summary>
    /// Neutral start.
    /// </summary>
    public DA_BOOLEAN neut { get; set; }

    /// <summary>
    /// Neutral direction.
    /// </summary>
    public DA_dirPhs dirNeut { get; set; }

    /// <summary>
    /// Quality.
    /// </summary>
    public DA_Quality Quality { get; set; }

    /// <summary>
    /// Time stamp.
    /// </summary>
    public DA_TimeStamp TimeStamp { get; set; }
    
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
    public DirectionalActivation(ModelNode parentNode, string name) : this(parentNode, name, false, false) { }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="parentNode">Parent node.</param>
    /// <param name="name">Name</param>
    /// <param name="mandatory">Mandatory attribute.</param>
    public DirectionalActivation(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false) { }
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="parentNode">Parent node.</param>
    /// <param name="name">Name</param>
    /// <param name="mandatory">Mandatory attribute.</param>
    /// <param name="isExLN">Indicates that the element is inside the extended logical node.</param>
    public DirectionalActivation(ModelNode parentNode, string name, bool mandatory, bool isExLN) :
      base(parentNode, name, mandatory)
    {
      // general, dirGeneral, q and t are mandatory, and the per-phase and neutral pairs are
      // optional. All status attributes use the ST constraint and offer dchg, and quality offers
      // qchg.
      general = new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "general", true) { dchg = true };
      dirGeneral = new DA_dirGeneral(this, TypeFunctionalConstrain.ST, "dirGeneral", true) { dchg = true };
      phsA = new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "phsA") { dchg = true };
      dirPhsA = new DA_dirPhs(this, TypeFunctionalConstrain.ST, "dirPhsA") { dchg = true };
      phsB = new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "phsB") { dchg = true };
      dirPhsB = new DA_dirPhs(this, TypeFunctionalConstrain.ST, "dirPhsB") { dchg = true };
      phsC = new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "phsC") { dchg = true };
      dirPhsC = new DA_dirPhs(this, TypeFunctionalConstrain.ST, "dirPhsC") { dchg = true };
      neut = new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "neut") { dchg = true };
      dirNeut = new DA_dirPhs(this, TypeFunctionalConstrain.ST, "dirNeut") { dchg = true };
      Quality = new DA_Quality(this, TypeFunctionalConstrain.ST, "q", true) { qchg = true };
      TimeStamp = new DA_TimeStamp(this, TypeFunctionalConstrain.ST, "t", true);
      Description = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
      UnicodeDescription = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
      CdcNamespace = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
      cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
      dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);

      // This call must follow the assignments above, since InitNodes adds these properties to
      // Nodes.
      Init();
    }

    /// <summary>
    /// Init notes.
    /// </summary>
    public override void InitNodes()
    {
      // The extension attributes stay listed but are marked unavailable unless IsExCDC or IsExData
      // holds.
      CdcNamespace.IsUnAvailable = !IsExCDC;
      cdcName.IsUnAvailable = !IsExCDC;
      dataNs.IsUnAvailable = !IsExData;

      // The child set does not depend on Edition, so there is a single list. Each start flag is
      // directly followed by its direction attribute, which is the pairing EnableDependentNodes
      // relies on.
      Nodes.Clear();
      Nodes.Add(general);
      Nodes.Add(dirGeneral);

      Nodes.Add(phsA);
      Nodes.Add(dirPhsA);

      Nodes.Add(phsB);
      Nodes.Add(dirPhsB);

      Nodes.Add(phsC);
      Nodes.Add(dirPhsC);

      Nodes.Add(neut);
      Nodes.Add(dirNeut);

      Nodes.Add(Quality);
      Nodes.Add(TimeStamp);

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

    /// <summary>
    /// Set value to nodes.
    /// </summary>
    /// <param name="node">Node name</param>
    /// <param name="value">Value</param>
    public override void EnableDependentNodes(ModelNode node, bool value)
    {
      // The pairs are looked up by Name among the current Nodes. Renaming phsA, dirPhsA or any
      // other member drops it from its pair.
      var groupnode1 = Nodes.Where(n => n.Name == "phsA" || n.Name == "dirPhsA").ToList();
      var groupnode2 = Nodes.Where(n => n.Name == "phsB" || n.Name == "dirPhsB").ToList();
      var groupnode3 = Nodes.Where(n => n.Name == "phsC" || n.Name == "dirPhsC").ToList();
      var groupnode4 = Nodes.Where(n => n.Name == "neut" || n.Name == "dirNeut").ToList();

      // At most one group can match because the names are distinct. A node outside all four pairs
      // leaves this list empty, and nothing changes.
      var innerGroupNode = new List<ModelNode>();
      if (groupnode1.Where(n => n.Name == node.Name).ToList().Count > 0)
      {
        innerGroupNode = groupnode1;
      }
      if (groupnode2.Where(n => n.Name == node.Name).ToList().Count > 0)
      {
        innerGroupNode = groupnode2;
      }
      if (groupnode3.Where(n => n.Name == node.Name).ToList().Count > 0)
      {
        innerGroupNode = groupnode3;
      }
      if (groupnode4.Where(n => n.Name == node.Name).ToList().Count > 0)
      {
        innerGroupNode = groupnode4;
      }

      // Only the partner is touched, and only when its Enable differs from the new value. For
      // example, enabling dirPhsB also enables phsB, and disabling neut disables dirNeut.
      if (innerGroupNode.Count > 0)
        innerGroupNode.Where(n => n.Name != node.Name && n.Enable != value).ToList().ForEach(n => n.Enable = value);
    }
    #endregion
  }
}
