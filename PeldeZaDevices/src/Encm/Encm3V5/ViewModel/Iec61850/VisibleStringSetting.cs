using EnsCommon;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    /// <summary>
    /// Visible string status setting
    /// </summary>
    public class VisibleStringSetting : CDC
    {
        /// <summary>
        /// CDC
        /// </summary>
        public override tCDCEnum cdc => tCDCEnum.VSG;

        /// <summary>
        /// SP_setVal
        /// Visible string status setting
        /// </summary>
        public DA_VISIBLE_STRING SP_setVal { get; set; }

        /// <summary>
        /// SG_setVal
        /// Visible string status setting 
        /// </summary>
        public DA_VISIBLE_STRING SG_setVal { get; set; }

        /// <summary>
        /// SE_setVal
        /// Visible string status setting
        /// </summary>
        public DA_VISIBLE_STRING SE_setVal { get; set; }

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
        public VisibleStringSetting(ModelNode parentNode, string name) : this(parentNode, name, false, false) { }

        /// <param name="parentNode">Parent of the created model node</param>
        /// <param name="name">The name of new model node</param>
        /// <param name="mandatory">Indicates a mandatory state</param>
        public VisibleStringSetting(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false) { }

        /// <param name="parentNode">Parent of the created model node</param>
        /// <param name="name">The name of new model node</param>
        /// <param name="mandatory">Indicates a mandatory state</param>
        /// <param name="isExLN">Last node is external</param>
        public VisibleStringSetting(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            // The visible string setVal appears three times, once per functional constraint (SP,
            // SG, SE), under the same name. Only the SP copy is flagged dchg.
            SP_setVal = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.SP, "setVal") { dchg = true };
            SG_setVal = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.SG, "setVal");
            SE_setVal = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.SE, "setVal");
            Description = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            UnicodeDescription = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
            CdcNamespace = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);

            // Init must follow every assignment above, because InitNodes dereferences each
            // attribute.
            Init();
        }

        /// <summary>
        /// Update child nodes
        /// </summary>
        public override void InitNodes()
        {
            // The extension attributes are only marked unavailable, never removed. cdcNs and
            // cdcName depend on IsExCDC and dataNs depends on IsExData.
            CdcNamespace.IsUnAvailable = !IsExCDC;
            cdcName.IsUnAvailable = !IsExCDC;
            dataNs.IsUnAvailable = !IsExData;

            // Nodes is cleared first, so a second call rebuilds the same list instead of appending
            // to it. The add order is the child order.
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
        /// Initialize the node    
        /// </summary>
        public void Init()
        {
            InitNodes();
        }

        /// <summary>
        /// The child set is the same in every edition, so there is nothing to rebuild.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
        }
    }
}
