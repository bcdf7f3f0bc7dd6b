#region Using Directives
using System.Runtime.Serialization;
#endregion
namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    /// <summary>
    /// Мета-описание модели данных - Уставка типа Time (настройка времени) (TSG)
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_TSG_Settings : TIec61850ModelCDC_NodeDO
    {
        #region Properties    

        /// <summary>
        /// Метаописание - Значение TimeStamp
        /// </summary>  
        public TIec61850ModelCDC_NodeDA SP_setTm { get; set; }
        /// <summary>
        /// Метаописание - Record
        /// </summary>  
        public TIec61850ModelCDC_CalendarTime_Settings SP_setCal { get; set; }
        /// <summary>
        /// Метаописание - Значение TimeStamp
        /// </summary>  
        public TIec61850ModelCDC_NodeDA SG_setTm { get; set; }
        /// <summary>
        /// Метаописание - Record
        /// </summary>  
        public TIec61850ModelCDC_CalendarTime_Settings SG_setCal { get; set; }
        /// <summary>
        /// Метаописание - Значение TimeStamp
        /// </summary>  
        public TIec61850ModelCDC_NodeDA SE_setTm { get; set; }
        /// <summary>
        /// Метаописание - Record
        /// </summary>  
        public TIec61850ModelCDC_CalendarTime_Settings SE_setCal { get; set; }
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
        public TIec61850ModelCDC_TSG_Settings(Encm3V5Model model)
        {
            //Значение TimeStamp
            SP_setTm = new TIec61850ModelCDC_NodeDA { Name = "setTm" };
            //Record
            SP_setCal = new TIec61850ModelCDC_CalendarTime_Settings(model) { Name = "setCal" };
            //Значение TimeStamp
            SG_setTm = new TIec61850ModelCDC_NodeDA { Name = "setTm" };
            //Record
            SG_setCal = new TIec61850ModelCDC_CalendarTime_Settings(model) { Name = "setCal" };
            //Значение TimeStamp
            SE_setTm = new TIec61850ModelCDC_NodeDA { Name = "setTm"};
            //Record
            SE_setCal = new TIec61850ModelCDC_CalendarTime_Settings(model) { Name = "setCal" };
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

            // Each setTm is followed directly by its own setCal, so the list interleaves as SP
            // pair, SG pair, SE pair rather than grouping all times first.
            Nodes.Add(SP_setTm);
            // setCal is a nested calendar settings object built from the model, so it may carry
            // edition-dependent content of its own even though this list does not vary.
            Nodes.Add(SP_setCal);
            Nodes.Add(SG_setTm);
            Nodes.Add(SG_setCal);
            // The setTm entries are created without a DataType, unlike the string attributes in
            // the tail.
            Nodes.Add(SE_setTm);
            Nodes.Add(SE_setCal);
            // Eleven entries in all: six time entries followed by the five-entry description and
            // namespace tail.
            Nodes.Add(Description);
            Nodes.Add(UnicodeDescription);
            Nodes.Add(CdcNamespace);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);
        }
        #endregion

    }
}
