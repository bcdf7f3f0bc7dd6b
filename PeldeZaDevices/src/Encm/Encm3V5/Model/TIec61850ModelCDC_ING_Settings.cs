#region Using Directives
using System.Runtime.Serialization;
#endregion
namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    /// <summary>
    /// Мета-описание модели данных - Уставка типа INT32 (ING)
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_ING_Settings : TIec61850ModelCDC_NodeDO
    {
        #region Properties

        /// <summary>
        /// Метаописание - Значение INT32
        /// </summary> 
        public TIec61850ModelCDC_NodeDA SP_setVal { get; set; }
        /// <summary>
        /// Метаописание - Значение INT32
        /// </summary> 
        public TIec61850ModelCDC_NodeDA SG_setVal { get; set; }
        /// <summary>
        /// Метаописание - Значение INT32
        /// </summary> 
        public TIec61850ModelCDC_NodeDA SE_setVal { get; set; }
        /// <summary>
        /// Метаописание - INT32
        /// </summary> 
        public TIec61850ModelCDC_NodeDA minVal { get; set; }
        /// <summary>
        /// Метаописание - INT32
        /// </summary> 
        public TIec61850ModelCDC_NodeDA maxVal { get; set; }
        /// <summary>
        /// Метаописание - INT32U
        /// </summary> 
        public TIec61850ModelCDC_NodeDA stepSize { get; set; }
        /// <summary>
        /// Метаописание - Данные о единице измерения
        /// </summary> 
        public TIec61850ModelCDC_Unit_Settings units { get; set; }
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
        public TIec61850ModelCDC_ING_Settings(Encm3V5Model model)
        {
            //Значение INT32
            SP_setVal = new TIec61850ModelCDC_NodeDA { Name = "setVal", DataType = TIec61850ModelCDC_DataTypeEnum.INT32 };
            // The three setVal attributes are separate INT32 objects with the same name; they
            // differ only by the property that holds them and by their order in Nodes.
            SG_setVal = new TIec61850ModelCDC_NodeDA { Name = "setVal", DataType = TIec61850ModelCDC_DataTypeEnum.INT32 };
            SE_setVal = new TIec61850ModelCDC_NodeDA { Name = "setVal", DataType = TIec61850ModelCDC_DataTypeEnum.INT32 };
            //Значение INT32
            minVal = new TIec61850ModelCDC_NodeDA { Name = "minVal", DataType = TIec61850ModelCDC_DataTypeEnum.INT32 };
            //Значение INT32    
            maxVal = new TIec61850ModelCDC_NodeDA { Name = "maxVal", DataType = TIec61850ModelCDC_DataTypeEnum.INT32 };
            //Значение INT32U    
            stepSize = new TIec61850ModelCDC_NodeDA { Name = "stepSize", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U };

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

            //Данные о единице измерения
            units = new TIec61850ModelCDC_Unit_Settings(model) { Name = "units" };

            // A null standard falls into the edition 1.0 list, which leaves out units.
            if (model.Iec61850.Standart == null ||
                model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition_1)
            {
                // In both branches the value triple comes first, followed by minVal, maxVal and
                // stepSize in this order.
                Nodes.Add(SP_setVal);
                Nodes.Add(SG_setVal);
                Nodes.Add(SE_setVal);

                Nodes.Add(minVal);
                Nodes.Add(maxVal);
                // stepSize is INT32U while minVal and maxVal are INT32.
                Nodes.Add(stepSize);

                Nodes.Add(Description);
                Nodes.Add(UnicodeDescription);
                Nodes.Add(CdcNamespace);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);

            }
            else
            {
                // This is the list for every edition other than 1.0; it has thirteen entries
                // against twelve for edition 1.0.
                Nodes.Add(SP_setVal);
                Nodes.Add(SG_setVal);
                Nodes.Add(SE_setVal);

                Nodes.Add(minVal);
                Nodes.Add(maxVal);
                Nodes.Add(stepSize);
                // units is a nested settings object that is built from the model, not a plain
                // attribute, and is only listed for editions after 1.0 even though it is always
                // constructed.
                Nodes.Add(units);

                // The tail matches the edition 1.0 branch exactly and must be kept in step with
                // it.
                Nodes.Add(Description);
                Nodes.Add(UnicodeDescription);
                Nodes.Add(CdcNamespace);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);

            }

        }
        #endregion       
    }
}
