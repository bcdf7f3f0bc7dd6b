/*
 * Builds the eight fixed child nodes of an SPG data object: three BOOLEAN setVal attributes
 * followed by the description and namespace strings. All of them are added to the inherited Nodes
 * collection in the order they are created, and nothing depends on the model's standard edition.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.Model {
    /// <summary>
    /// Настройка интерфейса для пользователя
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class TIec61850ModelCDC_SPG_Settings : TIec61850ModelCDC_NodeDO {
        public TIec61850ModelCDC_NodeDA SP_setVal { get; set; }

        public TIec61850ModelCDC_NodeDA SG_setVal { get; set; }

        public TIec61850ModelCDC_NodeDA SE_setVal { get; set; }

        public TIec61850ModelCDC_NodeDA d { get; set; }

        public TIec61850ModelCDC_NodeDA dU { get; set; }

        public TIec61850ModelCDC_NodeDA cdcNs { get; set; }

        public TIec61850ModelCDC_NodeDA cdcName { get; set; }

        public TIec61850ModelCDC_NodeDA dataNs { get; set; }

        public TIec61850ModelCDC_SPG_Settings(Encs3mV2Model model) {
            // The three setVal nodes share one Name and one type. Only the SP_setVal, SG_setVal
            // and SE_setVal properties, or their first, second and third positions in Nodes,
            // distinguish them.
            this.SP_setVal = new TIec61850ModelCDC_NodeDA() {
                Name = "setVal",
                DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN,
            };
            this.SG_setVal = new TIec61850ModelCDC_NodeDA() {
                Name = "setVal",
                DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN,
            };
            this.SE_setVal = new TIec61850ModelCDC_NodeDA() {
                Name = "setVal",
                DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN,
            };
            this.d = new TIec61850ModelCDC_NodeDA() {
                Name = "d",
                DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING,
            };
            // dU is UNICODE_STRING while d, cdcNs, cdcName and dataNs are VISIBLE_STRING.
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
            // The three setVal nodes come first, then d, dU, cdcNs, cdcName and dataNs.
            this.Nodes.Add(this.SP_setVal);
            this.Nodes.Add(this.SG_setVal);
            this.Nodes.Add(this.SE_setVal);
            this.Nodes.Add(this.d);
            this.Nodes.Add(this.dU);
            this.Nodes.Add(this.cdcNs);
            this.Nodes.Add(this.cdcName);
            this.Nodes.Add(this.dataNs);
        }
    }

}
