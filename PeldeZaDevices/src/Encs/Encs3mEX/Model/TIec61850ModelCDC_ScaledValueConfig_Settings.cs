/*
 * Builds a scaled value configuration node with two FLOAT32 attributes, scaleFactor then offset,
 * added to Nodes in that order. The node's own Name is set by the creating object, as the ASG
 * settings do with sVC.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [DataContract]
    public class TIec61850ModelCDC_ScaledValueConfig_Settings : TIec61850ModelCDC_NodeDO
    {
        public TIec61850ModelCDC_NodeDA scaleFactor { get; set; }

        public TIec61850ModelCDC_NodeDA offset { get; set; }

        public TIec61850ModelCDC_ScaledValueConfig_Settings(Encs3mEXModel model)
        {
            scaleFactor = new TIec61850ModelCDC_NodeDA
            {
                Name = "scaleFactor",
                DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32,
            };

            offset = new TIec61850ModelCDC_NodeDA
            {
                Name = "offset",
                DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32,
            };

            Nodes.Add(scaleFactor);
            Nodes.Add(offset);
        }
    }
}
