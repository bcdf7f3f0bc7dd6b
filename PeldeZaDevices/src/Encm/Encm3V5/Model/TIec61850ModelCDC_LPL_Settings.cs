/*
 * Builds the name plate data object of a logical node as a list of named data attributes, each
 * tagged with a string or integer type. The constructor first creates every attribute with its
 * fixed name and type, then adds them to the inherited Nodes collection in a fixed order. The
 * model's IEC 61850 edition decides whether the two revision counters are included. A missing
 * standard or Edition 1 gives ten children, and any other edition gives twelve.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    /// <summary>
    /// Logical node name plate; the two editions differ only in paramRev and valRev.
    /// </summary>
    [DataContract()]
    public class TIec61850ModelCDC_LPL_Settings : TIec61850ModelCDC_NodeDO
    {
        /// <summary>
        /// Some wire names differ from the property names: SoftwareRevision is sent as swRev,
        /// Description as d, DescriptionUnicode as dU, and the three namespace properties as ldNs,
        /// lnNs and cdcNs.
        /// </summary>
        public TIec61850ModelCDC_NodeDA vendor { get; set; }
        public TIec61850ModelCDC_NodeDA SoftwareRevision { get; set; }
        public TIec61850ModelCDC_NodeDA Description { get; set; }
        public TIec61850ModelCDC_NodeDA DescriptionUnicode { get; set; }
        /// <summary>
        /// configRev is a visible string, while paramRev and valRev are INT32, so the revisions do
        /// not share one type.
        /// </summary>
        public TIec61850ModelCDC_NodeDA configRev { get; set; }
        public TIec61850ModelCDC_NodeDA paramRev { get; set; }
        public TIec61850ModelCDC_NodeDA valRev { get; set; }
        public TIec61850ModelCDC_NodeDA LogicalDeviceNamespace { get; set; }
        public TIec61850ModelCDC_NodeDA LogicalNodeNamespace { get; set; }
        public TIec61850ModelCDC_NodeDA CdcNamespace { get; set; }
        public TIec61850ModelCDC_NodeDA cdcName { get; set; }
        public TIec61850ModelCDC_NodeDA dataNs { get; set; }


        /// <summary>
        /// Узел «Паспортные данные логического узла (LN/LLN0)»
        /// </summary>
        public TIec61850ModelCDC_LPL_Settings(Encm3V5Model model)
        {
            // Attributes are created here whatever the edition, so the branches below only choose
            // which of these objects go into Nodes and in what order.
            this.vendor = new TIec61850ModelCDC_NodeDA() { Name = "vendor", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            this.SoftwareRevision = new TIec61850ModelCDC_NodeDA() { Name = "swRev", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            this.Description = new TIec61850ModelCDC_NodeDA() { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            this.DescriptionUnicode = new TIec61850ModelCDC_NodeDA() { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
            this.configRev = new TIec61850ModelCDC_NodeDA() { Name = "configRev", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            this.LogicalDeviceNamespace = new TIec61850ModelCDC_NodeDA() { Name = "ldNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            this.LogicalNodeNamespace = new TIec61850ModelCDC_NodeDA() { Name = "lnNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            this.CdcNamespace = new TIec61850ModelCDC_NodeDA() { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            this.cdcName = new TIec61850ModelCDC_NodeDA() { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            this.dataNs = new TIec61850ModelCDC_NodeDA() { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            // - Второй редактор -
            this.paramRev = new TIec61850ModelCDC_NodeDA() { Name = "paramRev", DataType = TIec61850ModelCDC_DataTypeEnum.INT32 };
            // The edition check below dereferences model and model.Iec61850, so neither may be
            // null. Only Standart may be null, and then the Edition 1 layout is used.
            this.valRev = new TIec61850ModelCDC_NodeDA() { Name = "valRev", DataType = TIec61850ModelCDC_DataTypeEnum.INT32 };
            // === Выбор варианта модели ===
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition_1)
            {
                // Модель первого редактора
                this.Nodes.Add(this.vendor);
                // paramRev and valRev are left out of this layout even though they were built
                // above, so they stay reachable through their properties only.
                this.Nodes.Add(this.SoftwareRevision);
                this.Nodes.Add(this.Description);
                this.Nodes.Add(this.DescriptionUnicode);
                this.Nodes.Add(this.configRev);
                this.Nodes.Add(this.LogicalDeviceNamespace);
                this.Nodes.Add(this.LogicalNodeNamespace);
                this.Nodes.Add(this.CdcNamespace);
                this.Nodes.Add(this.cdcName);
                this.Nodes.Add(this.dataNs);
            }
            else
            {
                //  Модель второго редактора
                this.Nodes.Add(this.vendor);
                // Every non-null Standart whose Edition is not Edition_1 lands here, so any
                // further edition value also gets this twelve-attribute layout.
                this.Nodes.Add(this.SoftwareRevision);
                this.Nodes.Add(this.Description);
                this.Nodes.Add(this.DescriptionUnicode);
                this.Nodes.Add(this.configRev);
                // paramRev and valRev come right after configRev and ahead of the namespace
                // attributes.
                this.Nodes.Add(this.paramRev);
                // Worked order, counting from zero: configRev stays at index 4, paramRev and
                // valRev take indexes 5 and 6, and ldNs moves from index 5 in Edition 1 to index 7
                // here.
                this.Nodes.Add(this.valRev);
                this.Nodes.Add(this.LogicalDeviceNamespace);
                this.Nodes.Add(this.LogicalNodeNamespace);
                this.Nodes.Add(this.CdcNamespace);
                this.Nodes.Add(this.cdcName);
                // dataNs ends the list in both layouts, so the order from vendor through configRev
                // and from ldNs through dataNs is the same in both.
                this.Nodes.Add(this.dataNs);
            }
        }

    }
}
