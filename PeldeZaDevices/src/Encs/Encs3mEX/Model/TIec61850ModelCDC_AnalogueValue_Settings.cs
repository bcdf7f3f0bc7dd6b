/*
 * Builds an analogue value node with two children, i as INT32 and f as FLOAT32, added to Nodes in
 * that order. The node's own Name is left for the creating object to set, as the settings classes
 * here do with object initializers.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [DataContract]
    public class TIec61850ModelCDC_AnalogueValue_Settings : TIec61850ModelCDC_NodeDO
    {
        public TIec61850ModelCDC_NodeDA i { get; set; }

        public TIec61850ModelCDC_NodeDA f { get; set; }


        public TIec61850ModelCDC_AnalogueValue_Settings(Encs3mEXModel model)
        {
            i = new TIec61850ModelCDC_NodeDA
            {
                Name = "i",
                DataType = TIec61850ModelCDC_DataTypeEnum.INT32,
            };
            f = new TIec61850ModelCDC_NodeDA
            {
                Name = "f",
                DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32,
            };
            Nodes.Add(i);
            Nodes.Add(f);
        }
    }
}
