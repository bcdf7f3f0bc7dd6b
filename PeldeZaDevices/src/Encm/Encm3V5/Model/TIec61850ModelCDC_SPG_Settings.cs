#region Using Directives
using System.Runtime.Serialization;
#endregion
namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    /// <summary>
    /// Мета-описание модели данных - Уставка одной точки (SPG)
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_SPG_Settings : TIec61850ModelCDC_NodeDO
    {
        #region Properties

        /// <summary>
        /// Метаописание - Значение    Boolean
        /// </summary> 
        public TIec61850ModelCDC_NodeDA SP_setVal { get; set; }
        /// <summary>
        /// Метаописание - Значение    Boolean
        /// </summary> 
        public TIec61850ModelCDC_NodeDA SG_setVal { get; set; }
        /// <summary>
        /// Метаописание - Значение    Boolean
        /// </summary> 
        public TIec61850ModelCDC_NodeDA SE_setVal { get; set; }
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
        public TIec61850ModelCDC_SPG_Settings( Encm3V5Model model)
        {
            //Значение    Boolean
            SP_setVal = new TIec61850ModelCDC_NodeDA { Name = "setVal", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            // All three values are BOOLEAN "setVal" objects; the SP, SG and SE properties point to
            // separate instances.
            SG_setVal = new TIec61850ModelCDC_NodeDA { Name = "setVal", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            SE_setVal = new TIec61850ModelCDC_NodeDA { Name = "setVal", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };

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

            // The order SP, SG, SE is the only thing that separates the same-named entries in
            // Nodes, so keep it in line with the other setting objects.
            Nodes.Add(SP_setVal);
            Nodes.Add(SG_setVal);
            Nodes.Add(SE_setVal);
            // The description and namespace tail gives eight entries, which do not depend on the
            // edition.
            Nodes.Add(Description);
            Nodes.Add(UnicodeDescription);
            Nodes.Add(CdcNamespace);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);
        }
        #endregion        
    }
}
