/*
 * Builds a data object node with five data attributes. Each attribute gets its name and a string
 * data type, and all five are registered in the inherited Nodes collection in the order val, d,
 * dU, cdcName, dataNs. Only dU uses the Unicode string type. The five properties carry no
 * DataMember attribute, so a data contract serializer leaves them out.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    using System.Runtime.Serialization;

    [DataContract]
    public class TIec61850ModelCDC_VSD_Settings : TIec61850ModelCDC_NodeDO
    {
        // Атрибуты DA
        public TIec61850ModelCDC_NodeDA Value { get; set; }
        public TIec61850ModelCDC_NodeDA Description { get; set; }
        public TIec61850ModelCDC_NodeDA UnicodeDescription { get; set; }
        public TIec61850ModelCDC_NodeDA cdcName { get; set; }
        public TIec61850ModelCDC_NodeDA dataNs { get; set; }

        /// <summary>
        /// Nodes must already exist when this body runs, after the base constructor; otherwise the
        /// Add calls below throw.
        /// </summary>
        public TIec61850ModelCDC_VSD_Settings(Encm3V5Model model)
        {
            // Инициализация DA атрибутов
            Value = new TIec61850ModelCDC_NodeDA()
            {
                Name = "val",
                DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING
            };

            Description = new TIec61850ModelCDC_NodeDA()
            {
                Name = "d",
                DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING
            };

            UnicodeDescription = new TIec61850ModelCDC_NodeDA()
            {
                Name = "dU",
                DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING
            };

            cdcName = new TIec61850ModelCDC_NodeDA()
            {
                Name = "cdcName",
                DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING
            };

            dataNs = new TIec61850ModelCDC_NodeDA()
            {
                Name = "dataNs",
                DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING
            };

            // Добавление DA атрибутов в Nodes
            Nodes.Add(Value);
            Nodes.Add(Description);
            Nodes.Add(UnicodeDescription);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);
        }
    }
}
