#region Using Directives
using System.Runtime.Serialization;
#endregion
namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    /// <summary>
    /// Мета-описание модели данных - Состояние типа VISIBLE_STRING (VSS)
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_VSS_Settings : TIec61850ModelCDC_NodeDO
    {
        #region Properties

        /// <summary>
        /// Метаописание - Значение  VISIBLE_STRING
        /// </summary>  
        public TIec61850ModelCDC_NodeDA stVal { get; set; }
        /// <summary>
        /// Метаописание - Качество
        /// </summary>   
        public TIec61850ModelCDC_NodeDA Quality { get; set; }
        /// <summary>
        /// Метаописание - Метка времени
        /// </summary>    
        public TIec61850ModelCDC_NodeDA Timestamp { get; set; }
        /// <summary>
        /// Метаописание - Описание
        /// </summary>   
        public TIec61850ModelCDC_NodeDA Description { get; set; }
        /// <summary>
        /// Метаописание - Юникод описание
        /// </summary>   
        public TIec61850ModelCDC_NodeDA UnicodeDescription { get; set; }
        /// <summary>
        /// Метаописание - Пространство имен общих классов данных    VISIBLE_STRING255
        /// </summary>   
        public TIec61850ModelCDC_NodeDA CdcNamespace { get; set; }
        /// <summary>
        /// Метаописание - Заимствованное имя класса общих данных    VISIBLE_STRING255
        /// </summary>   
        public TIec61850ModelCDC_NodeDA cdcName { get; set; }
        /// <summary>
        /// Метаописание - Пространство имен    VISIBLE_STRING255
        /// </summary>  
        public TIec61850ModelCDC_NodeDA dataNs { get; set; }
        #endregion

        #region Constructor

        /// <summary>
        /// Конструктор
        /// </summary> 
        public TIec61850ModelCDC_VSS_Settings(Encm3V5Model model)
        {
            //Значение  VISIBLE_STRING
            stVal = new TIec61850ModelCDC_NodeDA { Name = "stVal", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            //Качество
            Quality = new TIec61850ModelCDC_NodeDA { Name = "q" };
            //Метка времени
            Timestamp = new TIec61850ModelCDC_NodeDA { Name = "t" };
            //Описание
            Description = new TIec61850ModelCDC_NodeDA { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            //Юникод описание
            UnicodeDescription = new TIec61850ModelCDC_NodeDA { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
            //Пространство имен общих классов данных    VISIBLE_STRING255
            CdcNamespace = new TIec61850ModelCDC_NodeDA { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            //Заимствованное имя класса общих данных    VISIBLE_STRING255
            cdcName = new TIec61850ModelCDC_NodeDA { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            //Пространство имен    VISIBLE_STRING255
            dataNs = new TIec61850ModelCDC_NodeDA { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

            // This object does not depend on the edition: the model argument is unused and the
            // list is always these eight attributes in this order.
            Nodes.Add(stVal);
            Nodes.Add(Quality);
            Nodes.Add(Timestamp);
            // Quality and timestamp are created without a DataType, unlike the string attributes
            // that follow.
            Nodes.Add(Description);
            Nodes.Add(UnicodeDescription);
            // The description and namespace tail is the same five entries, in the same order, as
            // in the other objects of this set.
            Nodes.Add(CdcNamespace);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);
        }
        #endregion       
    }
}
