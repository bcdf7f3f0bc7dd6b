/*
 * Defines the data objects that every logical node carries and builds the node's child list from
 * them according to the selected edition. The constructor creates both an edition 1 set and an
 * edition 2.0 set of objects up front, each tagged with its edition support list, and keeps both.
 * InitNodes clears Nodes and refills it with just one set, chosen by Edition, then has each listed
 * object refresh its support state. Init and UpdateEditionCurrentNode both run InitNodes, so
 * changing the edition rebuilds the list rather than adding to it.
 */
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
  public class COMMON : LogicalNode
  {
    public override bool Mandatory
    {
      get
      {
        // Every COMMON node reports itself as mandatory unless a derived class overrides this.
        return true;
      }
    }
    public override LogicalNodeType LnType
    {
      get
      {
        // The base type reports no specific node type, so IsLLN0 is false here unless a derived
        // class overrides LnType to return LLN0.
        return LogicalNodeType.None;
      }
    }


    public bool IsLLN0
    {
      get { return LnType == LogicalNodeType.LLN0; }
    }

    public INC Mod { get; set; }
    public INS Beh { get; set; }
    public INS Health { get; set; }
    public LPL NamPlt { get; set; }
    public SinglePointStatus Loc { get; set; }
    public INS EEHealth { get; set; }
    public DPL EEName { get; set; }
    public INC OpCntRs { get; set; }
    public INS OpCnt { get; set; }
    public INS OpTmh { get; set; }

    public LPL NamPlt_ed2_0 { get; set; }
    public ENS Beh_ed2_0 { get; set; }
    public ENS Health_ed2_0 { get; set; }
    public SinglePointStatus Blk { get; set; }
    public EnumControl Mod_ed2_0 { get; set; }

    public SPC CmdBlk { get; set; }
    public ORG InRef1 { get; set; }
    public ORG BlkRef1 { get; set; }
    public SinglePointStatus ClcExp { get; set; }
    public SPC ClcStr { get; set; }
    public EnumSettingGroup ClcMth { get; set; }
    public EnumSettingGroup ClcMod { get; set; }
    public EnumSettingGroup ClcIntvTyp { get; set; }
    public IntegerSettingGroup ClcIntvPer { get; set; }
    public IntegerSettingGroup NumSubIntv { get; set; }
    public EnumSettingGroup ClcRfTyp { get; set; }
    public IntegerSettingGroup ClcRfPer { get; set; }
    public ORG ClcSrc { get; set; }
    public IntegerSettingGroup ClcNxTmms { get; set; }
    public ORG InSyn { get; set; }

    public COMMON(LogicalDevice parentNode, string name)
        : this(parentNode, name, false)
    {
    }

    /// <summary>
    /// Arguments that depend on IsLLN0 are fixed here at construction. Because LnType is virtual,
    /// the call reaches the most derived override even while this base constructor runs, so a
    /// subclass returning LLN0 gets the LLN0 variants.
    /// </summary>
    public COMMON(LogicalDevice parentNode, string name, System.Boolean mandatory)
        : base(parentNode, name, false)
    {
      Mod = new INC(this, "Mod", true) { IsCommon = true, EditionSupportList = Edition1 };
      Beh = new INS(this, "Beh", true) { IsCommon = true, EditionSupportList = Edition1 };
      Health = new INS(this, "Health", true) { IsCommon = true, EditionSupportList = Edition1 };
      NamPlt = new LPL(this, "NamPlt", true, IsLLN0) { IsCommon = true, EditionSupportList = Edition1 };
      Loc = new SinglePointStatus(this, "Loc") { IsCommon = true, EditionSupportList = Edition1 };
      EEHealth = new INS(this, "EEHealth") { IsCommon = true, EditionSupportList = Edition1 };
      EEName = new DPL(this, "EEName") { IsCommon = true, EditionSupportList = Edition1 };
      OpCntRs = new INC(this, "OpCntRs") { IsCommon = true, EditionSupportList = Edition1 };
      OpCnt = new INS(this, "OpCnt") { IsCommon = true, EditionSupportList = Edition1 };
      OpTmh = new INS(this, "OpTmh") { IsCommon = true, EditionSupportList = Edition1 };

      //ed2.0
      NamPlt_ed2_0 = new LPL(this, "NamPlt", IsLLN0, IsLLN0) { IsCommon = true, EditionSupportList = EditionSince2_0 };
      Beh_ed2_0 = new ENS(this, "Beh", true) { IsCommon = true, EditionSupportList = EditionSince2_0 };
      Health_ed2_0 = new ENS(this, "Health", IsLLN0) { IsCommon = true, EditionSupportList = EditionSince2_0 };
      Blk = new SinglePointStatus(this, "Blk") { IsCommon = true, EditionSupportList = EditionSince2_0 };
      Mod_ed2_0 = new EnumControl(this, "Mod", IsLLN0) { IsCommon = true, EditionSupportList = EditionSince2_0 };
      CmdBlk = new SPC(this, "CmdBlk") { IsCommon = true, EditionSupportList = EditionSince2_0 };
      InRef1 = new ORG(this, "InRef1") { IsCommon = true, EditionSupportList = EditionSince2_0 };
      BlkRef1 = new ORG(this, "BlkRef1") { IsCommon = true, EditionSupportList = EditionSince2_0 };
      ClcExp = new SinglePointStatus(this, "ClcExp") { IsCommon = true, EditionSupportList = EditionSince2_0 };
      ClcStr = new SPC(this, "ClcStr") { IsCommon = true, EditionSupportList = EditionSince2_0 };
      ClcMth = new EnumSettingGroup(this, "ClcMth") { IsCommon = true, EditionSupportList = EditionSince2_0 };
      ClcMod = new EnumSettingGroup(this, "ClcMod") { IsCommon = true, EditionSupportList = EditionSince2_0 };
      ClcIntvTyp = new EnumSettingGroup(this, "ClcIntvTyp") { IsCommon = true, EditionSupportList = EditionSince2_0 };
      ClcIntvPer = new IntegerSettingGroup(this, "ClcIntvPer") { IsCommon = true, EditionSupportList = EditionSince2_0 };
      NumSubIntv = new IntegerSettingGroup(this, "NumSubIntv") { IsCommon = true, EditionSupportList = EditionSince2_0 };
      ClcRfTyp = new EnumSettingGroup(this, "ClcRfTyp") { IsCommon = true, EditionSupportList = EditionSince2_0 };
      ClcRfPer = new IntegerSettingGroup(this, "ClcRfPer") { IsCommon = true, EditionSupportList = EditionSince2_0 };
      ClcSrc = new ORG(this, "ClcSrc") { IsCommon = true, EditionSupportList = EditionSince2_0 };
      ClcNxTmms = new IntegerSettingGroup(this, "ClcNxTmms") { IsCommon = true, EditionSupportList = EditionSince2_0 };
      InSyn = new ORG(this, "InSyn") { IsCommon = true, EditionSupportList = EditionSince2_0 };
    }

    public virtual void InitNodes()
    {
      // Clearing first keeps repeated calls from piling up, since without it each edition change
      // would append another full set.
      Nodes.Clear();
      // Only Ed1_0 selects the edition 1 objects; any other edition value falls through to the
      // edition 2.0 set.
      if (Edition == EditionEnum.Ed1_0)
      {
        Nodes.Add(Mod);
        Nodes.Add(Beh);
        Nodes.Add(Health);
        Nodes.Add(NamPlt);
        Nodes.Add(Loc);
        Nodes.Add(EEHealth);
        Nodes.Add(EEName);
        Nodes.Add(OpCntRs);
        Nodes.Add(OpCnt);
        Nodes.Add(OpTmh);
      }
      else
      {
        // These three flags are recomputed on every rebuild, so a change to
        // IsCorporateProfileEnable takes effect the next time InitNodes runs; for example, a
        // non-LLN0 node with the profile off gets all three as optional.
        NamPlt_ed2_0.Mandatory = IsLLN0 || IsCorporateProfileEnable;
        Health_ed2_0.Mandatory = IsLLN0 || IsCorporateProfileEnable;
        Mod_ed2_0.Mandatory = IsLLN0 || IsCorporateProfileEnable;
        Nodes.Add(NamPlt_ed2_0);
        Nodes.Add(Beh_ed2_0);
        Nodes.Add(Health_ed2_0);
        Nodes.Add(Blk);
        Nodes.Add(Mod_ed2_0);
        Nodes.Add(CmdBlk);
        Nodes.Add(InRef1);
        Nodes.Add(BlkRef1);
        Nodes.Add(ClcExp);
        Nodes.Add(ClcStr);
        Nodes.Add(ClcMth);
        Nodes.Add(ClcMod);
        Nodes.Add(ClcIntvTyp);
        Nodes.Add(ClcIntvPer);
        Nodes.Add(NumSubIntv);
        Nodes.Add(ClcRfTyp);
        Nodes.Add(ClcRfPer);
        Nodes.Add(ClcSrc);
        Nodes.Add(ClcNxTmms);
        Nodes.Add(InSyn);
      }

      // Support is refreshed only for the objects now in Nodes, after the list is complete;
      // objects from the other edition keep whatever state they had.
      Nodes.ForEach(x => x.UpdateSupport());
    }


    public virtual void Init()
    {
      InitNodes();
    }

    /// <summary>
    /// An edition change takes the same path as Init, replacing the child list instead of patching
    /// it.
    /// </summary>
    public override void UpdateEditionCurrentNode()
    {
      InitNodes();
    }
  }
}
