/*
 * Builds the child data-attribute nodes for an SPS data object, with stVal and subVal as BOOLEAN
 * values, and chooses the set placed in the inherited Nodes collection by the model's standard
 * edition. All thirteen children, blkEna included, are created and stored in properties on every
 * construction. With no standard or Edition 0, twelve children are added. Any other edition adds
 * blkEna as the eighth entry, after subID, giving thirteen. The structure matches the DPS builder;
 * only the stVal and subVal types differ.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.Model {
    /// <summary>
    /// Контролируемый параметр контакта
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class TIec61850ModelCDC_SPS_Settings : TIec61850ModelCDC_NodeDO {
        public TIec61850ModelCDC_NodeDA stVal { get; set; }

        public TIec61850ModelCDC_NodeDA q { get; set; }

        public TIec61850ModelCDC_NodeDA t { get; set; }

        public TIec61850ModelCDC_NodeDA subEna { get; set; }

        public TIec61850ModelCDC_NodeDA subVal { get; set; }

        public TIec61850ModelCDC_NodeDA subQ { get; set; }

        public TIec61850ModelCDC_NodeDA subID { get; set; }

        public TIec61850ModelCDC_NodeDA blkEna { get; set; }

        public TIec61850ModelCDC_NodeDA d { get; set; }

        public TIec61850ModelCDC_NodeDA dU { get; set; }

        public TIec61850ModelCDC_NodeDA cdcNs { get; set; }

        public TIec61850ModelCDC_NodeDA cdcName { get; set; }

        public TIec61850ModelCDC_NodeDA dataNs { get; set; }

        /// <summary>
        /// The model and its Iec61850 must be non-null, since both are dereferenced in the edition
        /// test; the model is read for nothing else here.
        /// </summary>
        public TIec61850ModelCDC_SPS_Settings(Encs3mV2Model model) {
            this.stVal = new TIec61850ModelCDC_NodeDA() {
                Name = "stVal",
                DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN,
            };
            // q, t and subQ get no DataType, so they keep the default of a new node.
            this.q = new TIec61850ModelCDC_NodeDA() {
                Name = "q",
            };
            this.t = new TIec61850ModelCDC_NodeDA() {
                Name = "t",
            };
            this.subEna = new TIec61850ModelCDC_NodeDA() {
                Name = "subEna",
                DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN,
            };
            // subVal is BOOLEAN like stVal, so a substituted value has the same form as the status
            // value it replaces.
            this.subVal = new TIec61850ModelCDC_NodeDA() {
                Name = "subVal",
                DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN,
            };
            this.subQ = new TIec61850ModelCDC_NodeDA() {
                Name = "subQ",
            };
            this.subID = new TIec61850ModelCDC_NodeDA() {
                Name = "subID",
                DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING,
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
            // blkEna is created even when the edition test later leaves it out of Nodes, so the
            // property is never null after construction.
            this.blkEna = new TIec61850ModelCDC_NodeDA() {
                Name = "blkEna",
                DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN,
            };
            // A null Standart is treated the same as edition 0. Example: Edition 0 or no standard
            // gives 12 nodes; Edition 1 or 2 takes the else branch and gives 13.
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == 0) {
                this.Nodes.Add(this.stVal);
                this.Nodes.Add(this.q);
                this.Nodes.Add(this.t);
                this.Nodes.Add(this.subEna);
                this.Nodes.Add(this.subVal);
                this.Nodes.Add(this.subQ);
                this.Nodes.Add(this.subID);
                this.Nodes.Add(this.d);
                this.Nodes.Add(this.dU);
                this.Nodes.Add(this.cdcNs);
                this.Nodes.Add(this.cdcName);
                this.Nodes.Add(this.dataNs);
            } else {
                // Same sequence as the branch above, with blkEna inserted between subID and d;
                // keep both lists in step when adding a child.
                this.Nodes.Add(this.stVal);
                this.Nodes.Add(this.q);
                this.Nodes.Add(this.t);
                this.Nodes.Add(this.subEna);
                this.Nodes.Add(this.subVal);
                this.Nodes.Add(this.subQ);
                this.Nodes.Add(this.subID);
                this.Nodes.Add(this.blkEna);
                this.Nodes.Add(this.d);
                this.Nodes.Add(this.dU);
                this.Nodes.Add(this.cdcNs);
                this.Nodes.Add(this.cdcName);
                this.Nodes.Add(this.dataNs);
            }
        }
    }

}
