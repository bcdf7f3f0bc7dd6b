using EnsCommon;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    /// <summary>
    /// Integer status setting
    /// </summary>
    public class IntegerSetting : CDC
    {
        /// <summary>
        /// CDC
        /// </summary>
        public override tCDCEnum cdc => tCDCEnum.ING;

        /// <summary>
        /// SP_setVal
        /// Integer Status setting 
        /// </summary>
        public DA_INT32 SP_setVal { get; set; }

        /// <summary>
        /// SG_setVal 
        ///  Integer Status setting 
        /// </summary>
        public DA_INT32 SG_setVal { get; set; }

        /// <summary>
        /// SE_setVal 
        ///  Integer Status setting 
        /// </summary>
        public DA_INT32 SE_setVal { get; set; }

        /// <summary>
        /// minVal
        /// Minimum value
        /// </summary>
        public DA_INT32 minVal { get; set; }

        /// <summary>
        /// maxVal
        /// Maximum value
        /// </summary>
        public DA_INT32 maxVal { get; set; }

        /// <summary>
        /// stepSize
        /// Step size representing the interval between discrete values
        /// </summary>
        public DA_INT32U stepSize { get; set; }

        /// <summary>
        /// units
        /// Engineering unit
        /// </summary>
        public Unit units { get; set; }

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

        /// <summary>
        /// This short form creates a node that is neither mandatory nor marked as an external node.
        /// </summary>
        public IntegerSetting(ModelNode parentNode, string name) : this(parentNode, name, false, false) { }

        /// <param name="parentNode">Parent of the created model node</param>
        /// <param name="name">The name of new model node</param>
        public IntegerSetting(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false) { }

        /// <param name="parentNode">Parent of the created model node</param>
        /// <param name="name">The name of new model node</param>
        /// <param name="mandatory">Indicates a mandatory state</param>
        /// <param name="isExLN">Last node is external</param>
        public IntegerSetting(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            // The three setVal copies share a name and differ only by functional constraint. Only
            // SP is flagged dchg.
            SP_setVal = new DA_INT32(this, TypeFunctionalConstrain.SP, "setVal") { dchg = true };
            SG_setVal = new DA_INT32(this, TypeFunctionalConstrain.SG, "setVal");
            SE_setVal = new DA_INT32(this, TypeFunctionalConstrain.SE, "setVal");
            // minVal, maxVal, stepSize and units are CF configuration attributes, all flagged
            // dchg. units is created in every edition even though Edition1 leaves it out of Nodes.
            minVal = new DA_INT32(this, TypeFunctionalConstrain.CF, "minVal") { dchg = true };
            maxVal = new DA_INT32(this, TypeFunctionalConstrain.CF, "maxVal") { dchg = true };
            stepSize = new DA_INT32U(this, TypeFunctionalConstrain.CF, "stepSize") { dchg = true };
            units = new Unit(this, TypeFunctionalConstrain.CF, "units") { dchg = true };
            Description = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            UnicodeDescription = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
            CdcNamespace = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);

            // Init comes last because InitNodes reads every attribute assigned above.
            Init();
        }

        /// <summary>
        /// Update child nodes
        /// </summary>
        public override void InitNodes()
        {
            // Clearing is essential here: UpdateEditionCurrentNode calls InitNodes again after an
            // edition change, and without the clear the children would pile up.
            Nodes.Clear();

            // Both branches are the same except for units. Edition1 gives eleven children with no
            // units, while any other edition gives twelve, with units inserted between stepSize
            // and d.
            if (Edition == EditionEnum.edition1)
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
        /// Initialize the node    
        /// </summary>
        public void Init()
        {
            InitNodes();
        }

        /// <summary>
        /// Rebuilds the child nodes for the current edition
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
            // Unlike the other setting classes, this node's children depend on the edition, so an
            // edition switch must rebuild the list to add or drop units.
            InitNodes();
        }
    }
}
