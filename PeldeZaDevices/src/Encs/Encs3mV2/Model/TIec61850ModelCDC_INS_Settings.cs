/*
 * Builds the child nodes for an INS data object, with stVal and subVal as INT32 values, and picks
 * the set placed in the inherited Nodes collection by the model's standard edition. All fourteen
 * children are created and stored in properties on every construction. With no standard or Edition
 * 0, blkEna and units are both left out, giving twelve nodes. Any other edition adds blkEna and
 * then units after subID, giving fourteen. This is the only builder among these whose edition test
 * decides two children at once.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.Model {
    /// <summary>
    /// Сообщение состояния устройства
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class TIec61850ModelCDC_INS_Settings : TIec61850ModelCDC_NodeDO {
        public TIec61850ModelCDC_NodeDA stVal { get; set; }

        public TIec61850ModelCDC_NodeDA q { get; set; }

        public TIec61850ModelCDC_NodeDA t { get; set; }

        public TIec61850ModelCDC_NodeDA subEna { get; set; }

        public TIec61850ModelCDC_NodeDA subVal { get; set; }

        public TIec61850ModelCDC_NodeDA subQ { get; set; }

        public TIec61850ModelCDC_NodeDA subID { get; set; }

        public TIec61850ModelCDC_NodeDA blkEna { get; set; }

        public TIec61850ModelCDC_Unit_Settings units { get; set; }

        public TIec61850ModelCDC_NodeDA d { get; set; }

        public TIec61850ModelCDC_NodeDA dU { get; set; }

        public TIec61850ModelCDC_NodeDA cdcNs { get; set; }

        public TIec61850ModelCDC_NodeDA cdcName { get; set; }

        public TIec61850ModelCDC_NodeDA dataNs { get; set; }

        /// <summary>
        /// The model and its Iec61850 must be non-null; the model is read for the edition test and
        /// passed to the units constructor.
        /// </summary>
        public TIec61850ModelCDC_INS_Settings(Encs3mV2Model model) {
            this.stVal = new TIec61850ModelCDC_NodeDA() {
                Name = "stVal",
                DataType = TIec61850ModelCDC_DataTypeEnum.INT32,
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
            // subVal shares stVal's INT32 type, so a substituted value has the same form as the
            // status value it stands in for.
            this.subVal = new TIec61850ModelCDC_NodeDA() {
                Name = "subVal",
                DataType = TIec61850ModelCDC_DataTypeEnum.INT32,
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
            // blkEna and units are built before the edition test regardless of its outcome, so
            // neither property is null afterwards and the units constructor always runs.
            this.blkEna = new TIec61850ModelCDC_NodeDA() {
                Name = "blkEna",
                DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN,
            };
            this.units = new TIec61850ModelCDC_Unit_Settings(model) {
                Name = "units",
            };
            // A null Standart counts as edition 0. Example: no standard gives 12 nodes, stVal
            // through subID followed by d, dU, cdcNs, cdcName and dataNs. Edition 2 gives 14, with
            // blkEna and then units inserted after subID.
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
                // Same order as the branch above plus blkEna and units; both lists must be kept in
                // step when a child is added or moved.
                this.Nodes.Add(this.stVal);
                this.Nodes.Add(this.q);
                this.Nodes.Add(this.t);
                this.Nodes.Add(this.subEna);
                this.Nodes.Add(this.subVal);
                this.Nodes.Add(this.subQ);
                this.Nodes.Add(this.subID);
                this.Nodes.Add(this.blkEna);
                this.Nodes.Add(this.units);
                this.Nodes.Add(this.d);
                this.Nodes.Add(this.dU);
                this.Nodes.Add(this.cdcNs);
                this.Nodes.Add(this.cdcName);
                this.Nodes.Add(this.dataNs);
            }
        }
    }

}
