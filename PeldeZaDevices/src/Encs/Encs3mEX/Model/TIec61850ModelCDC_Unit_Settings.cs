/*
 * Builds a unit node with two ENUMERATED attributes, SIUnit then multiplier, added to Nodes in
 * that order. The child set is fixed, and the node's own Name is set by the creator, as the ASG
 * settings do with units.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [DataContract]
    public class TIec61850ModelCDC_Unit_Settings : TIec61850ModelCDC_NodeDO
    {
        public TIec61850ModelCDC_NodeDA SIUnit { get; set; }

        public TIec61850ModelCDC_NodeDA multiplier { get; set; }

        public TIec61850ModelCDC_Unit_Settings(Encs3mEXModel model)
        {
            SIUnit = new TIec61850ModelCDC_NodeDA
            {
                Name = "SIUnit",
                DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED,
            };

            multiplier = new TIec61850ModelCDC_NodeDA
            {
                Name = "multiplier",
                DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED,
            };

            Nodes.Add(SIUnit);
            Nodes.Add(multiplier);
        }
    }
}
