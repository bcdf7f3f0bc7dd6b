/*
 * Builds a ValWithTrans settings node: posVal as a signed 8-bit INT8 and transInd as a BOOLEAN,
 * added to Nodes in that order. The child set is fixed, and the node's own Name is left for the
 * creating object to set.
 */
using System.Runtime.Serialization; 
using System.Xml.Serialization; 
  
namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [DataContract]
    public class TIec61850ModelCDC_ValWithTrans_Settings : TIec61850ModelCDC_NodeDO
    {
        public TIec61850ModelCDC_NodeDA posVal { get; set; }
        public TIec61850ModelCDC_NodeDA transInd { get; set; }

        public TIec61850ModelCDC_ValWithTrans_Settings(Encs3mEXModel model)
        {
            posVal = new TIec61850ModelCDC_NodeDA
            {
                Name = "posVal",
                DataType = TIec61850ModelCDC_DataTypeEnum.INT8,
            };

            transInd = new TIec61850ModelCDC_NodeDA
            {
                Name = "transInd",
                DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN,
            };

            Nodes.Add(posVal);
            Nodes.Add(transInd);
        }
    }
}
