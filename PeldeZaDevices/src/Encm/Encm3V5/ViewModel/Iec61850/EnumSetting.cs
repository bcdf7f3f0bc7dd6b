using EnsCommon;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    /// <summary>
    /// Enumerated status setting
    /// </summary>
    public class EnumSetting : CDC
    {
        /// <summary>
        /// CDC
        /// </summary>
        public override tCDCEnum cdc => tCDCEnum.ENG;

        /// <summary>
        /// SP_setVal
        /// Enumerated status setting 
        /// </summary>
        public DA_INT32 SP_setVal { get; set; }

        /// <summary>
        /// SG_setVal
        /// Enumerated status setting 
        /// </summary>
        public DA_INT32 SG_setVal { get; set; }

        /// <summary>
        /// SE_setVal
        /// Enumerated status setting 
        /// </summary>
        public DA_INT32 SE_setVal { get; set; }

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
        public EnumSetting(ModelNode parentNode, string name) : this(parentNode, name, false, false) { }

        /// <param name="parentNode">Parent of the created model node</param>
        /// <param name="name">The name of new model node</param>
        /// <param name="mandatory">Indicates a mandatory state</param>
        public EnumSetting(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false) { }

        /// <param name="parentNode">Parent of the created model node</param>
        /// <param name="name">The name of new model node</param>
        /// <param name="mandatory">Indicates a mandatory state</param>
        /// <param name="isExLN">Last node is external</param>
        public EnumSetting(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            // The enumerated setting is held as a 32-bit integer in three copies named setVal that
            // differ only by functional constraint. Only the SP copy is flagged dchg as a change
            // trigger.
            SP_setVal = new DA_INT32(this, TypeFunctionalConstrain.SP, "setVal") { dchg = true };
            SG_setVal = new DA_INT32(this, TypeFunctionalConstrain.SG, "setVal");
            SE_setVal = new DA_INT32(this, TypeFunctionalConstrain.SE, "setVal");
            Description = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            UnicodeDescription = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
            CdcNamespace = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);

            // Init has to follow all assignments, since InitNodes dereferences every attribute.
            Init();
        }

        /// <summary>
        /// Update child nodes
        /// </summary>
        public override void InitNodes()
        {
            // The extension attributes exist regardless and are only marked unavailable: cdcNs and
            // cdcName by IsExCDC, dataNs by IsExData.
            CdcNamespace.IsUnAvailable = !IsExCDC;
            cdcName.IsUnAvailable = !IsExCDC;
            dataNs.IsUnAvailable = !IsExData;

            // Nodes is cleared before refilling, so calling InitNodes twice gives the same list.
            // The add order is the display order.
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
        /// The children are the same for every edition, so there is nothing to update here.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
        }
    }
}
