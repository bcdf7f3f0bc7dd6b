/*
 * Builds the data attributes of an IEC 61850 VSD common data class. The constructor creates five
 * named attributes, four visible strings and dU as a Unicode string, and appends them to the
 * inherited Nodes list.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    [DataContract]
    public class TIec61850ModelCDC_VSD_Settings : TIec61850ModelCDC_NodeDO
    {
        #region Properties

        /// <summary>
        /// These properties carry no DataMember attribute, so a data-contract serializer skips them
        /// as properties.
        /// </summary>
        public TIec61850ModelCDC_NodeDA val { get; set; }

        public TIec61850ModelCDC_NodeDA d { get; set; }

        public TIec61850ModelCDC_NodeDA dU { get; set; }

        public TIec61850ModelCDC_NodeDA cdcName { get; set; }

        public TIec61850ModelCDC_NodeDA dataNs { get; set; }

        #endregion

        #region Constructors

        public TIec61850ModelCDC_VSD_Settings(Encs3mV2Model model)
        {
            val = new TIec61850ModelCDC_NodeDA {Name = "val", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING};
            d = new TIec61850ModelCDC_NodeDA {Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING};
            dU = new TIec61850ModelCDC_NodeDA {Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING};
            cdcName = new TIec61850ModelCDC_NodeDA { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dataNs = new TIec61850ModelCDC_NodeDA { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

            // The order of these calls fixes the order of the attributes in Nodes.
            Nodes.Add(val);
            Nodes.Add(d);
            Nodes.Add(dU);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);
        }

        #endregion
    }
}
