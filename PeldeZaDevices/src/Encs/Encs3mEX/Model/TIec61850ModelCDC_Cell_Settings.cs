/*
 * Builds a data object of four FLOAT32 attributes, xStart, xEnd, yStart and yEnd. Each is named
 * and typed in the constructor and then added to the inherited Nodes list. No value is set.
 */
using PeldeZa.Devices.Encs.Encs3mEX.Model;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [DataContract]
    public class TIec61850ModelCDC_Cell_Settings : TIec61850ModelCDC_NodeDO
    {
        public TIec61850ModelCDC_NodeDA xStart { get; set; }

        public TIec61850ModelCDC_NodeDA xEnd { get; set; }

        public TIec61850ModelCDC_NodeDA yStart { get; set; }

        public TIec61850ModelCDC_NodeDA yEnd { get; set; }

        public TIec61850ModelCDC_Cell_Settings(Encs3mEXModel model)
        {
            xStart = new TIec61850ModelCDC_NodeDA()
            {
                Name = "xStart",
                DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32
            };
            xEnd = new TIec61850ModelCDC_NodeDA()
            {
                Name = "xEnd",
                DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32
            };
            yStart = new TIec61850ModelCDC_NodeDA()
            {
                Name = "yStart",
                DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32
            };
            yEnd = new TIec61850ModelCDC_NodeDA()
            {
                Name = "yEnd",
                DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32
            };

            // The order is x before y and start before end, so code reading Nodes by position sees
            // xStart, xEnd, yStart, yEnd. Nothing here checks that a start is below its end.
            this.Nodes.Add(xStart);
            this.Nodes.Add(xEnd);
            this.Nodes.Add(yStart);
            this.Nodes.Add(yEnd);
        }
    }
}
