/*
 * Models the data objects shared by every logical node, for two standard editions: edition 1 and
 * edition 2.0 onward. The constructor creates all of them once, each tagged as common and linked
 * to the editions it supports. InitNodes then fills Nodes with only the set for the current
 * Edition, and calls UpdateSupport on each one. Because the edition can change later,
 * UpdateEditionCurrentNode and Init both rebuild the list through InitNodes. Subclasses change
 * behaviour by overriding LnType, which drives IsLLN0.
 */
using PeldeZa.Properties;
using EnsCommon;
using PeldeZa.Extensions;
using Microsoft.Win32;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    /// <summary>
    /// Base for concrete logical nodes; it owns both edition sets of common data objects, but only
    /// one set is exposed in Nodes at a time.
    /// </summary>
    public class COMMON : LogicalNode
    {
        /// <summary>
        /// Always reports the node as mandatory, whatever the constructors pass to the base class.
        /// </summary>
        public override bool Mandatory
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Returns None here, so IsLLN0 is false unless a subclass overrides LnType and returns
        /// LLN0.
        /// </summary>
        public override LogicalNodeType LnType
        {
            get
            {
                return LogicalNodeType.None;
            }
        }

        /// <summary>
        /// Evaluated on every read rather than stored, so it always follows the most-derived LnType
        /// override, including during construction.
        /// </summary>
        public bool IsLLN0 => LnType == LogicalNodeType.LLN0;

        /// <summary>
        /// Edition 1 data objects; InitNodes exposes these only when Edition is edition1.
        /// </summary>
        public INC  Mod { get; set; }
        public IntegerStatus  Beh { get; set; }
        public IntegerStatus  Health { get; set; }
        public LogicalNodeNamePlate  NamPlt { get; set; }
        public SinglePointStatus  Loc { get; set; }
        public IntegerStatus  EEHealth { get; set; }
        public DeviceNamePlate  EEName { get; set; }
        public INC  OpCntRs { get; set; }
        public IntegerStatus  OpCnt { get; set; }
        public IntegerStatus  OpTmh { get; set; }

        /// <summary>
        /// Edition 2.0-onward data objects. NamPlt, Beh, Health and Mod exist in both sets under
        /// the same name but with different types, and InitNodes never adds both sets at once.
        /// </summary>
        public LogicalNodeNamePlate  NamPlt_ed2_0 { get; set; }
        public EnumStatus  Beh_ed2_0 { get; set; }
        public EnumStatus  Health_ed2_0 { get; set; }
        public SinglePointStatus  Blk { get; set; }
        public ENC  Mod_ed2_0 { get; set; }
        public SinglePointControl  CmdBlk { get; set; }
        public ORG  InRef1 { get; set; }
        public ORG  BlkRef1 { get; set; }
        public SinglePointStatus  ClcExp { get; set; }
        public SinglePointControl  ClcStr { get; set; }
        public EnumSetting  ClcMth { get; set; }
        public EnumSetting  ClcMod { get; set; }
        public EnumSetting  ClcIntvTyp { get; set; }
        public IntegerSetting  ClcIntvPer { get; set; }
        public IntegerSetting  NumSubIntv { get; set; }
        public EnumSetting  ClcRfTyp { get; set; }
        public IntegerSetting  ClcRfPer { get; set; }
        public ORG  ClcSrc { get; set; }
        public IntegerSetting  ClcNxTmms { get; set; }
        public ORG  InSyn { get; set; }

        /// <summary>
        /// Convenience overload that forwards false as the mandatory argument.
        /// </summary>
        public COMMON(LogicalDevice parentNode, string name) : this(parentNode, name, false)
        {
        }

        /// <summary>
        /// Builds every data object of both editions up front, so switching editions later only
        /// re-selects objects and never recreates them. Values held in the inactive set are kept.
        /// </summary>
        public COMMON(LogicalDevice parentNode, string name, bool mandatory) : base(parentNode, name, false)
        {
            Mod             = new INC (this,  "Mod",     true)     { IsCommon = true, EditionSupportList = Edition1 };
            Beh             = new IntegerStatus (this,  "Beh",     true)     { IsCommon = true, EditionSupportList = Edition1 };
            Health          = new IntegerStatus (this,  "Health",  true)     { IsCommon = true, EditionSupportList = Edition1 };
            NamPlt          = new LogicalNodeNamePlate (this,  "NamPlt",  true, IsLLN0)  { IsCommon = true, EditionSupportList = Edition1 };
            Loc             = new SinglePointStatus (this,  "Loc")              { IsCommon = true, EditionSupportList = Edition1 };
            EEHealth        = new IntegerStatus (this,  "EEHealth")         { IsCommon = true, EditionSupportList = Edition1 };
            EEName          = new DeviceNamePlate (this,  "EEName")           { IsCommon = true, EditionSupportList = Edition1 };
            OpCntRs         = new INC (this,  "OpCntRs")          { IsCommon = true, EditionSupportList = Edition1 };
            OpCnt           = new IntegerStatus (this,  "OpCnt")            { IsCommon = true, EditionSupportList = Edition1 };
            OpTmh           = new IntegerStatus (this,  "OpTmh")            { IsCommon = true, EditionSupportList = Edition1 };

            // IsLLN0 is read here through virtual dispatch, so a subclass whose LnType returns
            // LLN0 already affects these objects at construction. InitNodes later recomputes
            // Mandatory for NamPlt_ed2_0, Health_ed2_0 and Mod_ed2_0.
            NamPlt_ed2_0    = new LogicalNodeNamePlate (this,  "NamPlt",  IsLLN0, IsLLN0)              { IsCommon = true, EditionSupportList = EditionSince2_0 };
            Beh_ed2_0       = new EnumStatus (this,  "Beh",     true)     { IsCommon = true, EditionSupportList = EditionSince2_0 };
            Health_ed2_0    = new EnumStatus (this,  "Health",  IsLLN0)              { IsCommon = true, EditionSupportList = EditionSince2_0 };
            Blk             = new SinglePointStatus (this,  "Blk")              { IsCommon = true, EditionSupportList = EditionSince2_0 };
            Mod_ed2_0       = new ENC (this,  "Mod",     IsLLN0)              { IsCommon = true, EditionSupportList = EditionSince2_0 };
            CmdBlk          = new SinglePointControl (this,  "CmdBlk")           { IsCommon = true, EditionSupportList = EditionSince2_0 };
            InRef1          = new ORG (this,  "InRef1")           { IsCommon = true, EditionSupportList = EditionSince2_0 };
            BlkRef1         = new ORG (this,  "BlkRef1")          { IsCommon = true, EditionSupportList = EditionSince2_0 };
            ClcExp          = new SinglePointStatus (this,  "ClcExp")           { IsCommon = true, EditionSupportList = EditionSince2_0 };
            ClcStr          = new SinglePointControl (this,  "ClcStr")           { IsCommon = true, EditionSupportList = EditionSince2_0 };
            ClcMth          = new EnumSetting (this,  "ClcMth")           { IsCommon = true, EditionSupportList = EditionSince2_0 };
            ClcMod          = new EnumSetting (this,  "ClcMod")           { IsCommon = true, EditionSupportList = EditionSince2_0 };
            ClcIntvTyp      = new EnumSetting (this,  "ClcIntvTyp")       { IsCommon = true, EditionSupportList = EditionSince2_0 };
            ClcIntvPer      = new IntegerSetting (this,  "ClcIntvPer")       { IsCommon = true, EditionSupportList = EditionSince2_0 };
            NumSubIntv      = new IntegerSetting (this,  "NumSubIntv")       { IsCommon = true, EditionSupportList = EditionSince2_0 };
            ClcRfTyp        = new EnumSetting (this,  "ClcRfTyp")         { IsCommon = true, EditionSupportList = EditionSince2_0 };
            ClcRfPer        = new IntegerSetting (this,  "ClcRfPer")         { IsCommon = true, EditionSupportList = EditionSince2_0 };
            ClcSrc          = new ORG (this,  "ClcSrc")           { IsCommon = true, EditionSupportList = EditionSince2_0 };
            ClcNxTmms       = new IntegerSetting (this,  "ClcNxTmms")        { IsCommon = true, EditionSupportList = EditionSince2_0 };
            InSyn           = new ORG (this,  "InSyn")            { IsCommon = true, EditionSupportList = EditionSince2_0 };
        }
        /// <summary>
        /// Rebuilds Nodes from scratch for the current Edition. It is safe to call repeatedly, and
        /// the order of the Add calls sets the order of the data objects in Nodes.
        /// </summary>
        public virtual void InitNodes()
        {
            // Clearing first keeps repeated rebuilds, for example after an edition change, from
            // duplicating entries or leaving the other edition's objects in place.
            Nodes.Clear();
            // Only edition1 selects the first set; any other Edition value falls through to the
            // 2.0-onward set.
            if (Edition == EditionEnum.edition1)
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
                // Recomputed on each rebuild, so a change to IsCorporateProfileEnable takes effect
                // the next time InitNodes runs. For example, with IsLLN0 false and the profile
                // enabled, all three become mandatory; with both false, none of them do.
                NamPlt_ed2_0.Mandatory = IsLLN0 ||IsCorporateProfileEnable;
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

            // Runs after the list is complete, so each selected data object refreshes its support
            // state against the current edition.
            Nodes.ForEach(x => x.UpdateSupport());
        }
        /// <summary>
        /// Entry point for initialisation; currently it only builds the node list.
        /// </summary>
        public virtual void Init()
        {
            InitNodes();
        }
        /// <summary>
        /// An edition change rebuilds the node list so that the other set of data objects replaces
        /// the current one.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
            InitNodes();
        }
    }
}
