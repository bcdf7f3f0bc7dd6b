/*
 * Builds an IEC 61850 data object with eight attributes. Each one is created with a name and a
 * data type in the constructor and then appended to the inherited Nodes list in creation order.
 * Only names and types are set; no attribute gets a value here.
 */
using PeldeZa.Devices.Encs.Encs3mEX.Model;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [DataContract]
    public class TIec61850ModelCDC_CalendarTime_Settings : TIec61850ModelCDC_NodeDO
    {
        public TIec61850ModelCDC_NodeDA occ { get; set; }

        public TIec61850ModelCDC_NodeDA occType { get; set; }

        public TIec61850ModelCDC_NodeDA occPer { get; set; }

        public TIec61850ModelCDC_NodeDA weekDay { get; set; }

        public TIec61850ModelCDC_NodeDA month { get; set; }

        public TIec61850ModelCDC_NodeDA day { get; set; }

        public TIec61850ModelCDC_NodeDA hr { get; set; }

        public TIec61850ModelCDC_NodeDA mn { get; set; }

        public TIec61850ModelCDC_CalendarTime_Settings(Encs3mEXModel model)
        {
            // occ is the only INT16U. occType, occPer, weekDay and month are ENUMERATED, while
            // day, hr and mn are INT8U. Any value written later must fit those widths, for example
            // 0 to 255 for hr.
            occ = new TIec61850ModelCDC_NodeDA()
            {
                Name = "occ",
                DataType = TIec61850ModelCDC_DataTypeEnum.INT16U
            };
            occType = new TIec61850ModelCDC_NodeDA()
            {
                Name = "occType",
                DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED
            };
            occPer = new TIec61850ModelCDC_NodeDA()
            {
                Name = "occPer",
                DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED
            };
            weekDay = new TIec61850ModelCDC_NodeDA()
            {
                Name = "weekDay",
                DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED
            };
            month = new TIec61850ModelCDC_NodeDA()
            {
                Name = "month",
                DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED
            };
            day = new TIec61850ModelCDC_NodeDA()
            {
                Name = "day",
                DataType = TIec61850ModelCDC_DataTypeEnum.INT8U
            };
            hr = new TIec61850ModelCDC_NodeDA()
            {
                Name = "hr",
                DataType = TIec61850ModelCDC_DataTypeEnum.INT8U
            };
            mn = new TIec61850ModelCDC_NodeDA()
            {
                Name = "mn",
                DataType = TIec61850ModelCDC_DataTypeEnum.INT8U
            };

            // Children go in from occ through mn, eight in all. A property reassigned after
            // construction is not reflected in Nodes, which keeps these original instances.
            this.Nodes.Add(occ);
            this.Nodes.Add(occType);
            this.Nodes.Add(occPer);
            this.Nodes.Add(weekDay);
            this.Nodes.Add(month);
            this.Nodes.Add(day);
            this.Nodes.Add(hr);
            this.Nodes.Add(mn);
        }
    }
}
