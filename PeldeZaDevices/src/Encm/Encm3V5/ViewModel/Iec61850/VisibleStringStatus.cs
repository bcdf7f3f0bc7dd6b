using EnsCommon;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    /// <summary>
    /// Visible string status
    /// </summary>
    public class VisibleStringStatus : CDC
    {
        /// <summary>
        /// CDC
        /// </summary>
        public override tCDCEnum cdc => tCDCEnum.VSS;

        /// <summary>
        /// stVal
        /// Visible string status value
        /// </summary>
        public DA_VISIBLE_STRING stVal { get; set; }

        /// <summary>
        /// q
        /// Quality
        /// </summary>
        public DA_Quality Quality { get; set; }

        /// <summary>
        /// t
        /// Timestamp
        /// </summary>
        public DA_TimeStamp Timestamp { get; set; }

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
        public VisibleStringStatus(ModelNode parentNode, string name) : this(parentNode, name, false, false) { }

        /// <param name="parentNode">Parent of the created model node</param>
        /// <param name="name">The name of new model node</param>
        /// <param name="mandatory">Indicates a mandatory state</param>
        public VisibleStringStatus(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false) { }

        /// <param name="parentNode">Parent of the created model node</param>
        /// <param name="name">The name of new model node</param>
        /// <param name="mandatory">Indicates a mandatory state</param>
        /// <param name="isExLN">Last node is external</param>
        public VisibleStringStatus(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            // stVal, q and t carry the ST functional constraint. stVal is flagged dchg and q is
            // flagged qchg, so a change of either can be a report trigger. t has no trigger flag.
            stVal = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.ST, "stVal", true) { dchg = true };
            Quality = new DA_Quality(this, TypeFunctionalConstrain.ST, "q", true) { qchg = true };
            Timestamp = new DA_TimeStamp(this, TypeFunctionalConstrain.ST, "t", true);
            Description = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            UnicodeDescription = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
            // The EX attributes are always created, but InitNodes marks them unavailable unless
            // the matching extension flag is set.
            CdcNamespace = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);

            // Init must come after every attribute is assigned, because InitNodes dereferences all
            // of them and would throw on a null.
            Init();
        }

        /// <summary>
        /// Update child nodes
        /// </summary>
        public override void InitNodes()
        {
            // Availability is set before the list is rebuilt. cdcNs and cdcName follow IsExCDC and
            // dataNs follows IsExData. Unavailable nodes are still added below.
            CdcNamespace.IsUnAvailable = !IsExCDC;
            cdcName.IsUnAvailable = !IsExCDC;
            dataNs.IsUnAvailable = !IsExData;

            // Clearing first means repeated calls do not duplicate children. The Add order is the
            // child order.
            Nodes.Clear();
            Nodes.Add(stVal);
            Nodes.Add(Quality);
            Nodes.Add(Timestamp);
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
        /// InitNodes has no edition check, so the child list is the same in every edition and there
        /// is nothing to rebuild here.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
        }
    }
}
