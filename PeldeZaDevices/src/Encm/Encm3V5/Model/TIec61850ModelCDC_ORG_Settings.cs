#region Using Directives
using System.Runtime.Serialization;
#endregion
namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    /// <summary>
    /// Мета-описание модели данных - Уставка ссылки на объект (ORG)
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_ORG_Settings : TIec61850ModelCDC_NodeDO
    {
        #region Properties

        /// <summary>
        /// Метаописание - VISIBLE_STRING
        /// </summary> 
        public TIec61850ModelCDC_NodeDA setSrcRef { get; set; }
        /// <summary>
        /// Метаописание - VISIBLE_STRING
        /// </summary> 
        public TIec61850ModelCDC_NodeDA setTstRef { get; set; }
        /// <summary>
        /// Метаописание - VISIBLE_STRING
        /// </summary>    
        public TIec61850ModelCDC_NodeDA setSrcCB { get; set; }
        /// <summary>
        /// Метаописание - VISIBLE_STRING
        /// </summary>    
        public TIec61850ModelCDC_NodeDA setTstCB { get; set; }
        /// <summary>
        /// Метаописание - VISIBLE_STRING
        /// </summary>    
        public TIec61850ModelCDC_NodeDA intAddr { get; set; }
        /// <summary>
        /// Метаописание - Boolean
        /// </summary>    
        public TIec61850ModelCDC_NodeDA TestEnabled { get; set; }
        /// <summary>
        /// Метаописание - VISIBLE_STRING
        /// </summary>   
        public TIec61850ModelCDC_NodeDA purpose { get; set; }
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
        public TIec61850ModelCDC_ORG_Settings(Encm3V5Model model)
        {
            //VISIBLE_STRING
            setSrcRef = new TIec61850ModelCDC_NodeDA { Name = "setSrcRef", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            //VISIBLE_STRING
            setTstRef = new TIec61850ModelCDC_NodeDA { Name = "setTstRef", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            //VISIBLE_STRING
            setSrcCB = new TIec61850ModelCDC_NodeDA { Name = "setSrcCB", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            //VISIBLE_STRING
            setTstCB = new TIec61850ModelCDC_NodeDA { Name = "setTstCB", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            //VISIBLE_STRING
            intAddr = new TIec61850ModelCDC_NodeDA { Name = "intAddr", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            //Boolean
            TestEnabled = new TIec61850ModelCDC_NodeDA { Name = "tstEna", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            //VISIBLE_STRING
            purpose = new TIec61850ModelCDC_NodeDA { Name = "purpose", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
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

            // The reference and control-block attributes come first, in the order source
            // reference, test reference, source block, test block.
            Nodes.Add(setSrcRef);
            Nodes.Add(setTstRef);
            Nodes.Add(setSrcCB);
            Nodes.Add(setTstCB);
            // intAddr, tstEna and purpose follow the four references; tstEna is the only BOOLEAN
            // in this object.
            Nodes.Add(intAddr);
            // The property is named TestEnabled but the attribute name is "tstEna"; the Name
            // string, not the property name, is what the list carries.
            Nodes.Add(TestEnabled);
            Nodes.Add(purpose);
            // Twelve entries in all, the same for every edition; the model argument is not used.
            Nodes.Add(Description);
            Nodes.Add(UnicodeDescription);
            Nodes.Add(CdcNamespace);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);

        }
        #endregion        
    }
}
