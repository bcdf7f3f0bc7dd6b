using System;
using EnsCommon;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    /// <summary>
    /// Single point status setting
    /// </summary>
    public class BooleanSetting : CDC
    {
        /// <summary>
        /// CDC
        /// </summary>
        public override tCDCEnum cdc => tCDCEnum.SPG;

        /// <summary>
        /// SP_setVal
        /// Single point status setting
        /// </summary>
        public DA_BOOLEAN SP_setVal { get; set; }

        /// <summary>
        /// SG_setVal
        /// Single point status setting
        /// </summary>
        public DA_BOOLEAN SG_setVal { get; set; }

        /// <summary>
        /// SE_setVal
        /// Single point status setting
        /// </summary>
        public DA_BOOLEAN SE_setVal { get; set; }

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
        public BooleanSetting(ModelNode parentNode, string name) : this(parentNode, name, false, false) { }

        /// <param name="parentNode">Parent of the created model node</param>
        /// <param name="name">The name of new model node</param>
        /// <param name="mandatory">Indicates a mandatory state</param>
        public BooleanSetting(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false) { }

        /// <param name="parentNode">Parent of the created model node</param>
        /// <param name="name">The name of new model node</param>
        /// <param name="mandatory">Indicates a mandatory state</param>
        /// <param name="isExLN">Last node is external</param>
        public BooleanSetting(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            // The boolean setVal exists in three copies that differ only by functional constraint
            // (SP, SG, SE). Only the SP copy is flagged dchg as a change trigger.
            SP_setVal = new DA_BOOLEAN(this, TypeFunctionalConstrain.SP, "setVal") { dchg = true };
            SG_setVal = new DA_BOOLEAN(this, TypeFunctionalConstrain.SG, "setVal");
            SE_setVal = new DA_BOOLEAN(this, TypeFunctionalConstrain.SE, "setVal");
            Description = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            UnicodeDescription = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
            CdcNamespace = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);

            // Init comes after all assignments, since InitNodes reads every attribute and would
            // fail on a null one.
            Init();
        }

        /// <summary>
        /// Update child nodes
        /// </summary>
        public override void InitNodes()
        {
            // The EX attributes are hidden rather than removed: cdcNs and cdcName are hidden by a
            // false IsExCDC, and dataNs by a false IsExData.
            CdcNamespace.IsUnAvailable = !IsExCDC;
            cdcName.IsUnAvailable = !IsExCDC;
            dataNs.IsUnAvailable = !IsExData;

            // The list is cleared before refilling, so running InitNodes again yields the same
            // children in the same order.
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
        /// The children do not vary by edition, so no rebuild is done here.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
        }
    }
}
