/*
 * Builds the fixed set of child data-attribute nodes for a BCR data object and registers them in
 * the inherited Nodes collection. Each child is created with its Name and, for most, a DataType,
 * stored in its own property and then added to Nodes. Unlike the DPS, ING, INS and SPS builders,
 * nothing here branches on the model's standard edition, so the same sixteen children are added on
 * every construction. The counter values are INT64, the pulse quantity is FLOAT32 and the freeze
 * period is INT32.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.Model {
    /// <summary>
    /// Аналоговое значение: счетчик импульсов
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class TIec61850ModelCDC_BCR_Settings : TIec61850ModelCDC_NodeDO {
        public TIec61850ModelCDC_NodeDA actVal { get; set; }

        public TIec61850ModelCDC_NodeDA frVal { get; set; }

        public TIec61850ModelCDC_NodeDA frTm { get; set; }

        public TIec61850ModelCDC_NodeDA q { get; set; }

        public TIec61850ModelCDC_NodeDA t { get; set; }

        public TIec61850ModelCDC_Unit_Settings units { get; set; }

        public TIec61850ModelCDC_NodeDA pulsQty { get; set; }

        public TIec61850ModelCDC_NodeDA frEna { get; set; }

        public TIec61850ModelCDC_NodeDA strTm { get; set; }

        public TIec61850ModelCDC_NodeDA frPd { get; set; }

        public TIec61850ModelCDC_NodeDA frRs { get; set; }

        public TIec61850ModelCDC_NodeDA d { get; set; }

        public TIec61850ModelCDC_NodeDA dU { get; set; }

        public TIec61850ModelCDC_NodeDA cdcNs { get; set; }

        public TIec61850ModelCDC_NodeDA cdcName { get; set; }

        public TIec61850ModelCDC_NodeDA dataNs { get; set; }

        /// <summary>
        /// The model argument is used only by being forwarded to the units constructor, so the
        /// instance must be usable by that constructor. All children are fully built before any is
        /// added to Nodes.
        /// </summary>
        public TIec61850ModelCDC_BCR_Settings(Encs3mV2Model model) {
            this.actVal = new TIec61850ModelCDC_NodeDA() {
                Name = "actVal",
                DataType = TIec61850ModelCDC_DataTypeEnum.INT64,
            };
            this.frVal = new TIec61850ModelCDC_NodeDA() {
                Name = "frVal",
                DataType = TIec61850ModelCDC_DataTypeEnum.INT64,
            };
            // frTm, q, t and strTm get no DataType here, so they keep whatever value a new
            // TIec61850ModelCDC_NodeDA starts with.
            this.frTm = new TIec61850ModelCDC_NodeDA() {
                Name = "frTm",
            };
            this.q = new TIec61850ModelCDC_NodeDA() {
                Name = "q",
            };
            this.t = new TIec61850ModelCDC_NodeDA() {
                Name = "t",
            };
            // units is a settings object built from the model rather than a plain attribute node.
            // Its Name is set by the object initializer, which runs after its constructor, so
            // "units" overrides any name that constructor assigns.
            this.units = new TIec61850ModelCDC_Unit_Settings(model) {
                Name = "units",
            };
            this.pulsQty = new TIec61850ModelCDC_NodeDA() {
                Name = "pulsQty",
                DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32,
            };
            // frEna and frRs are both BOOLEAN flags, while frPd beside them is INT32.
            this.frEna = new TIec61850ModelCDC_NodeDA() {
                Name = "frEna",
                DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN,
            };
            this.strTm = new TIec61850ModelCDC_NodeDA() {
                Name = "strTm",
            };
            this.frPd = new TIec61850ModelCDC_NodeDA() {
                Name = "frPd",
                DataType = TIec61850ModelCDC_DataTypeEnum.INT32,
            };
            this.frRs = new TIec61850ModelCDC_NodeDA() {
                Name = "frRs",
                DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN,
            };
            this.d = new TIec61850ModelCDC_NodeDA() {
                Name = "d",
                DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING,
            };
            this.dU = new TIec61850ModelCDC_NodeDA() {
                Name = "dU",
                DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING,
            };
            this.cdcNs = new TIec61850ModelCDC_NodeDA() {
                Name = "cdcNs",
                DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING,
            };
            this.cdcName = new TIec61850ModelCDC_NodeDA() {
                Name = "cdcName",
                DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING,
            };
            this.dataNs = new TIec61850ModelCDC_NodeDA() {
                Name = "dataNs",
                DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING,
            };
            // Children are added in declaration order, sixteen in all, with units placed between t
            // and pulsQty. Reordering these calls changes the order in which Nodes receives them;
            // leaving one out keeps the property set but removes the child from Nodes.
            this.Nodes.Add(this.actVal);
            this.Nodes.Add(this.frVal);
            this.Nodes.Add(this.frTm);
            this.Nodes.Add(this.q);
            this.Nodes.Add(this.t);
            this.Nodes.Add(this.units);
            this.Nodes.Add(this.pulsQty);
            this.Nodes.Add(this.frEna);
            this.Nodes.Add(this.strTm);
            this.Nodes.Add(this.frPd);
            this.Nodes.Add(this.frRs);
            this.Nodes.Add(this.d);
            this.Nodes.Add(this.dU);
            this.Nodes.Add(this.cdcNs);
            this.Nodes.Add(this.cdcName);
            this.Nodes.Add(this.dataNs);
        }
    }

}
