#region Using Directives
using System.Runtime.Serialization;
#endregion
namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    /// <summary>
    /// Мета-описание модели данных - Уставка типа VISIBLE_STRING (VSG)
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_VSG_Settings : TIec61850ModelCDC_NodeDO
    {
        #region Properties

        /// <summary>
        /// Метаописание - Значение    VISIBLE_STRING
        /// </summary>  
        public TIec61850ModelCDC_NodeDA SP_setVal { get; set; }
        /// <summary>
        /// Метаописание - Значение VISIBLE_STRING
        /// </summary> 
        public TIec61850ModelCDC_NodeDA SG_setVal { get; set; }
        /// <summary>
        /// Метаописание - Значение    VISIBLE_STRING
        /// </summary> 
        public TIec61850ModelCDC_NodeDA SE_setVal { get; set; }
        /// <summary>
        /// Метаописание - Описание    VISIBLE_STRING
        /// </summary> 
        public TIec61850ModelCDC_NodeDA Description { get; set; }
        /// <summary>
        /// Метаописание - Юникод описание    UNICODE_STRING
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
        public TIec61850ModelCDC_VSG_Settings( Encm3V5Model model)
        {
            //Значение    VISIBLE_STRING
            SP_setVal = new TIec61850ModelCDC_NodeDA { Name = "setVal", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING};
            //Значение VISIBLE_STRING
            SG_setVal = new TIec61850ModelCDC_NodeDA { Name = "setVal", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            //Значение    VISIBLE_STRING
            SE_setVal = new TIec61850ModelCDC_NodeDA { Name = "setVal", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            //Описание    VISIBLE_STRING
            Description = new TIec61850ModelCDC_NodeDA { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            //Юникод описание    UNICODE_STRING
            UnicodeDescription = new TIec61850ModelCDC_NodeDA { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
            //Пространство имен общих классов данных    VISIBLE_STRING255
            CdcNamespace = new TIec61850ModelCDC_NodeDA { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            //Заимствованное имя класса общих данных    VISIBLE_STRING255
            cdcName = new TIec61850ModelCDC_NodeDA { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            //Пространство имен    VISIBLE_STRING255
            dataNs = new TIec61850ModelCDC_NodeDA { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

            // All three value attributes are VISIBLE_STRING objects named "setVal"; only their
            // position distinguishes them once they are in Nodes.
            Nodes.Add(SP_setVal);
            Nodes.Add(SG_setVal);
            Nodes.Add(SE_setVal);
            // The five tail entries follow in the same order used by every other object of this
            // set, which gives eight entries that do not depend on the edition.
            Nodes.Add(Description);
            Nodes.Add(UnicodeDescription);
            Nodes.Add(CdcNamespace);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);

        }
        #endregion        
    }
}
