#region Using Directives

using System.Runtime.Serialization;

#endregion

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    /// <summary>
    /// Мета-описание модели данных - Уставка валюты (CUG)
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_CUG_Settings : TIec61850ModelCDC_NodeDO
    {
        #region Properties

        /// <summary>
        /// Метаописание - Значение
        /// </summary>    
        public TIec61850ModelCDC_NodeDA SP_cur { get; set; }
        /// <summary>
        /// Метаописание - Значение
        /// </summary>    
        public TIec61850ModelCDC_NodeDA SG_cur { get; set; }
        /// <summary>
        /// Метаописание - Значение
        /// </summary>    
        public TIec61850ModelCDC_NodeDA SE_cur { get; set; }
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
        public TIec61850ModelCDC_CUG_Settings(Encm3V5Model model)
        {
            //Значение
            SP_cur = new TIec61850ModelCDC_NodeDA { Name = "cur" };
            // All three currency attributes share the name "cur" and have no DataType, so only
            // their position in Nodes tells them apart.
            SG_cur = new TIec61850ModelCDC_NodeDA { Name = "cur" };
            SE_cur = new TIec61850ModelCDC_NodeDA { Name = "cur" };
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

            // The order SP, SG, SE sets the order of the three same-named entries; reordering
            // these lines swaps which property each position refers to.
            Nodes.Add(SP_cur);
            Nodes.Add(SG_cur);
            Nodes.Add(SE_cur);
            // The shared description and namespace tail follows the three value entries, giving
            // eight nodes that do not vary by edition.
            Nodes.Add(Description);
            Nodes.Add(UnicodeDescription);
            Nodes.Add(CdcNamespace);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);
        }
        #endregion   
    }
}
