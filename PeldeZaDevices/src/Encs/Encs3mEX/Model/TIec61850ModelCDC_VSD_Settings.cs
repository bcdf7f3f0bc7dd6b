using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// Settings of a visible string setting (VSD) data object: the value, the descriptions and
    /// the extension names.
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_VSD_Settings : TIec61850ModelCDC_NodeDO
    {
        public TIec61850ModelCDC_NodeDA val { get; set; }
        public TIec61850ModelCDC_NodeDA d { get; set; }
        public TIec61850ModelCDC_NodeDA dU { get; set; }
        public TIec61850ModelCDC_NodeDA cdcName { get; set; }
        public TIec61850ModelCDC_NodeDA dataNs { get; set; }

        public TIec61850ModelCDC_VSD_Settings(Encs3mEXModel model)
        {
            val = new TIec61850ModelCDC_NodeDA { Name = "val", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            d = new TIec61850ModelCDC_NodeDA { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dU = new TIec61850ModelCDC_NodeDA { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
            cdcName = new TIec61850ModelCDC_NodeDA { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dataNs = new TIec61850ModelCDC_NodeDA { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            Nodes.Add(val);
            Nodes.Add(d);
            Nodes.Add(dU);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);
        }
    }
}
