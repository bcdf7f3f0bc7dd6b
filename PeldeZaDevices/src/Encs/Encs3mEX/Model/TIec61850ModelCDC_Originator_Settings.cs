/*
 * Builds a data object with two attributes, an ENUMERATED orCat and an OCTET_STRING orIdent. Both
 * are created first and then added to the inherited Nodes list.
 */
using PeldeZa.Devices.Encs.Encs3mEX.Model;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [DataContract]
    public class TIec61850ModelCDC_Originator_Settings : TIec61850ModelCDC_NodeDO
    {
        public TIec61850ModelCDC_NodeDA orCat { get; set; }

        public TIec61850ModelCDC_NodeDA orIdent { get; set; }

        public TIec61850ModelCDC_Originator_Settings(Encs3mEXModel model)
        {
            orCat = new TIec61850ModelCDC_NodeDA()
            {
                Name = "orCat",
                DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED
            };
            orIdent = new TIec61850ModelCDC_NodeDA()
            {
                Name = "orIdent",
                DataType = TIec61850ModelCDC_DataTypeEnum.OCTET_STRING
            };

            // orCat goes in before orIdent, and any code reading Nodes by position depends on that
            // order.
            this.Nodes.Add(orCat);
            this.Nodes.Add(orIdent);
        }
    }
}
