/*
 * Builds the child nodes for an ING data object: three setVal attributes, a minimum, maximum and
 * step, a units settings object, and the description and namespace strings. Every child is created
 * and kept in a property. The inherited Nodes collection receives units only when the model's
 * standard is present with a nonzero Edition, so it holds eleven children otherwise and twelve
 * then. The three setVal children share one Name, so within Nodes they are told apart only by
 * position or by the property that holds them.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.Model {
    /// <summary>
    /// Контролируемый параметр
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class TIec61850ModelCDC_ING_Settings : TIec61850ModelCDC_NodeDO {
        public TIec61850ModelCDC_NodeDA SP_setVal { get; set; }

        public TIec61850ModelCDC_NodeDA SG_setVal { get; set; }

        public TIec61850ModelCDC_NodeDA SE_setVal { get; set; }

        public TIec61850ModelCDC_NodeDA minVal { get; set; }

        public TIec61850ModelCDC_NodeDA maxVal { get; set; }

        public TIec61850ModelCDC_NodeDA stepSize { get; set; }

        public TIec61850ModelCDC_Unit_Settings units { get; set; }

        public TIec61850ModelCDC_NodeDA d { get; set; }

        public TIec61850ModelCDC_NodeDA dU { get; set; }

        public TIec61850ModelCDC_NodeDA cdcNs { get; set; }

        public TIec61850ModelCDC_NodeDA cdcName { get; set; }

        public TIec61850ModelCDC_NodeDA dataNs { get; set; }

        /// <summary>
        /// The model and its Iec61850 must be non-null: the model is passed to the units
        /// constructor and read for the edition test.
        /// </summary>
        public TIec61850ModelCDC_ING_Settings(Encs3mV2Model model) {
            // SP_setVal, SG_setVal and SE_setVal are three distinct INT32 nodes all named setVal;
            // code that finds a child by Name alone cannot tell them apart.
            this.SP_setVal = new TIec61850ModelCDC_NodeDA() {
                Name = "setVal",
                DataType = TIec61850ModelCDC_DataTypeEnum.INT32,
            };
            this.SG_setVal = new TIec61850ModelCDC_NodeDA() {
                Name = "setVal",
                DataType = TIec61850ModelCDC_DataTypeEnum.INT32,
            };
            this.SE_setVal = new TIec61850ModelCDC_NodeDA() {
                Name = "setVal",
                DataType = TIec61850ModelCDC_DataTypeEnum.INT32,
            };
            this.minVal = new TIec61850ModelCDC_NodeDA() {
                Name = "minVal",
                DataType = TIec61850ModelCDC_DataTypeEnum.INT32,
            };
            this.maxVal = new TIec61850ModelCDC_NodeDA() {
                Name = "maxVal",
                DataType = TIec61850ModelCDC_DataTypeEnum.INT32,
            };
            // stepSize is INT32U while minVal and maxVal are INT32, so the step is unsigned but
            // the bounds may be negative.
            this.stepSize = new TIec61850ModelCDC_NodeDA() {
                Name = "stepSize",
                DataType = TIec61850ModelCDC_DataTypeEnum.INT32U,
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
            // units is built before the edition test, so its constructor runs with the model even
            // when the test leaves it out of Nodes.
            this.units = new TIec61850ModelCDC_Unit_Settings(model) {
                Name = "units",
            };
            // A null Standart counts as edition 0. Example: Edition 0 gives 11 nodes, with d
            // directly after stepSize; Edition 1 gives 12, with units between stepSize and d.
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == 0) {
                this.Nodes.Add(this.SP_setVal);
                this.Nodes.Add(this.SG_setVal);
                this.Nodes.Add(this.SE_setVal);
                this.Nodes.Add(this.minVal);
                this.Nodes.Add(this.maxVal);
                this.Nodes.Add(this.stepSize);
                this.Nodes.Add(this.d);
                this.Nodes.Add(this.dU);
                this.Nodes.Add(this.cdcNs);
                this.Nodes.Add(this.cdcName);
                this.Nodes.Add(this.dataNs);
            } else {
                // Identical to the branch above except for units; a child added to one list
                // usually belongs in both.
                this.Nodes.Add(this.SP_setVal);
                this.Nodes.Add(this.SG_setVal);
                this.Nodes.Add(this.SE_setVal);
                this.Nodes.Add(this.minVal);
                this.Nodes.Add(this.maxVal);
                this.Nodes.Add(this.stepSize);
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
