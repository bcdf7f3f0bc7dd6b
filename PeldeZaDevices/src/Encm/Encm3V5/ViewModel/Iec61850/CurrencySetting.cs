using EnsCommon;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    /// <summary>
    /// Currency setting
    /// </summary>
    public class CurrencySetting : CDC
    {
        /// <summary>
        /// CDC
        /// </summary>
        public override tCDCEnum cdc => tCDCEnum.CUG;

        /// <summary>
        /// SP_cur
        /// Current
        /// </summary>
        public DA_Currency SP_cur { get; set; }

        /// <summary>
        /// SG_cur
        /// Current
        /// </summary>
        public DA_Currency SG_cur { get; set; }

        /// <summary>
        /// SE_cur
        /// Current
        /// </summary>
        public DA_Currency SE_cur { get; set; }

        /// <summary>
        /// d
        /// Description
        /// </summary>
        public DA_VISIBLE_STRING Description { get; set; }

        /// <summary>
        /// dU
        /// UTF-8 string description
        /// </summary>
        public DA_UNICODE_STRING UnicodeDescription { get; set; }

        /// <summary>
        /// cdcNs
        /// Namespace for CDC
        /// </summary>
        public DA_VISIBLE_STRING CdcNamespace { get; set; }

        /// <summary>
        /// cdcName
        /// Name of CDC
        /// </summary>
        public DA_VISIBLE_STRING cdcName { get; set; }

        /// <summary>
        /// dataNs
        /// Namespace for data attributes added as SDI/DAI extensions
        /// </summary>
        public DA_VISIBLE_STRING dataNs { get; set; }

        /// <param name="parentNode">Parent of the created model node</param>
        /// <param name="name">The name of new model node</param>
        public CurrencySetting(ModelNode parentNode, string name) : this(parentNode, name, false, false) { }

        /// <param name="parentNode">Parent of the created model node</param>
        /// <param name="name">The name of new model node</param>
        /// <param name="mandatory">Indicates a mandatory state</param>
        public CurrencySetting(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false) { }

        /// <param name="parentNode">Parent of the created model node</param>
        /// <param name="name">The name of new model node</param>
        /// <param name="mandatory">Indicates a mandatory state</param>
        /// <param name="isExLN">Last node is external</param>
        public CurrencySetting(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            // The three cur attributes share one name and differ only by functional constraint
            // (SP, SG, SE), so a lookup by name alone cannot tell them apart. Only the SP copy is
            // flagged dchg.
            SP_cur = new DA_Currency(this, TypeFunctionalConstrain.SP, "cur") { dchg = true };
            SG_cur = new DA_Currency(this, TypeFunctionalConstrain.SG, "cur");
            SE_cur = new DA_Currency(this, TypeFunctionalConstrain.SE, "cur");
            Description = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            UnicodeDescription = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
            CdcNamespace = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);

            // Init runs last because InitNodes reads every attribute created above.
            Init();
        }

        /// <summary>
        /// Update child nodes
        /// </summary>
        public override void InitNodes()
        {
            // cdcNs and cdcName are hidden unless IsExCDC is set, and dataNs is hidden unless
            // IsExData is set. All three stay in Nodes either way.
            CdcNamespace.IsUnAvailable = !IsExCDC;
            cdcName.IsUnAvailable = !IsExCDC;
            dataNs.IsUnAvailable = !IsExData;

            // Clearing first keeps repeated calls free of duplicates. The order of the Add calls
            // below is the order of the children.
            Nodes.Clear();
            Nodes.Add(SP_cur);
            Nodes.Add(SG_cur);
            Nodes.Add(SE_cur);
            Nodes.Add(Description);
            Nodes.Add(UnicodeDescription);
            Nodes.Add(CdcNamespace);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);
        }

        /// <summary>
        /// Initialize the node    
        /// </summary>
        public void Init()
        {
            InitNodes();
        }

        /// <summary>
        /// The child set does not depend on the edition, so no rebuild is needed on an edition
        /// change.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
        }
    }
}
