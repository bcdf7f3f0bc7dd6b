/*
 * Builds the ten fixed child nodes of a SEC data object: a count, a severity, a timestamp, an
 * address, additional information, and the description and namespace strings. The constructor
 * takes no model, so there is no edition test and no units child, and the set added to the
 * inherited Nodes collection never varies.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.Model {
    /// <summary>
    /// Сообщение безопасности: Сообщение (log-запись)
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class TIec61850ModelCDC_SEC_Settings : TIec61850ModelCDC_NodeDO {
        public TIec61850ModelCDC_NodeDA cnt { get; set; }

        public TIec61850ModelCDC_NodeDA sev { get; set; }

        public TIec61850ModelCDC_NodeDA t { get; set; }

        public TIec61850ModelCDC_NodeDA addr { get; set; }

        public TIec61850ModelCDC_NodeDA addInfo { get; set; }

        public TIec61850ModelCDC_NodeDA d { get; set; }

        public TIec61850ModelCDC_NodeDA dU { get; set; }

        public TIec61850ModelCDC_NodeDA cdcNs { get; set; }

        public TIec61850ModelCDC_NodeDA cdcName { get; set; }

        public TIec61850ModelCDC_NodeDA dataNs { get; set; }

        /// <summary>
        /// This constructor is parameterless, unlike the other builders here, so it can be
        /// constructed without an Encs3mV2Model.
        /// </summary>
        public TIec61850ModelCDC_SEC_Settings() {
            // cnt is an unsigned 32-bit counter. sev is ENUMERATED, and this class sets only its
            // type, not the values it may take.
            this.cnt = new TIec61850ModelCDC_NodeDA() {
                Name = "cnt",
                DataType = TIec61850ModelCDC_DataTypeEnum.INT32U,
            };
            this.sev = new TIec61850ModelCDC_NodeDA() {
                Name = "sev",
                DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED,
            };
            // t is the only child of this class left without a DataType.
            this.t = new TIec61850ModelCDC_NodeDA() {
                Name = "t",
            };
            // addr is OCTET_STRING, the only child here holding raw bytes rather than text or a
            // number.
            this.addr = new TIec61850ModelCDC_NodeDA() {
                Name = "addr",
                DataType = TIec61850ModelCDC_DataTypeEnum.OCTET_STRING,
            };
            this.addInfo = new TIec61850ModelCDC_NodeDA() {
                Name = "addInfo",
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
            // All ten children are added in declaration order, from cnt to dataNs.
            this.Nodes.Add(this.cnt);
            this.Nodes.Add(this.sev);
            this.Nodes.Add(this.t);
            this.Nodes.Add(this.addr);
            this.Nodes.Add(this.addInfo);
            this.Nodes.Add(this.d);
            this.Nodes.Add(this.dU);
            this.Nodes.Add(this.cdcNs);
            this.Nodes.Add(this.cdcName);
            this.Nodes.Add(this.dataNs);
        }
    }

}
