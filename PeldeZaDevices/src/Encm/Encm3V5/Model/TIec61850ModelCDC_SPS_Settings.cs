#region Using Directives
using System.Runtime.Serialization;
#endregion
namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    /// <summary>
    /// Мета-описание модели данных - Single point status (SPS)(Состояние, одна точка)
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_SPS_Settings : TIec61850ModelCDC_NodeDO
    {
        #region Properties

        /// <summary>
        /// Метаописание - Значение Boolean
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
        /// Метаописание - Замещение разрешено    BOOLEAN
        /// </summary>   
        public TIec61850ModelCDC_NodeDA subEna { get; set; }
        /// <summary>
        /// Метаописание - Замещающее значение    BOOLEAN
        /// </summary>    
        public TIec61850ModelCDC_NodeDA subVal { get; set; }
        /// <summary>
        /// Метаописание - Замещающее качество
        /// </summary>  
        public TIec61850ModelCDC_NodeDA subQ { get; set; }
        /// <summary>
        /// Метаописание - Идентификатор
        /// </summary>  
        public TIec61850ModelCDC_NodeDA subID { get; set; }
        /// <summary>
        /// Метаописание - Блокировка замещения   BOOLEAN
        /// </summary>   
        public TIec61850ModelCDC_NodeDA BlockEnabled { get; set; }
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
        public TIec61850ModelCDC_SPS_Settings(Encm3V5Model model)
        {
            //Значение    Boolean
            stVal = new TIec61850ModelCDC_NodeDA { Name = "stVal", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            //Качество
            Quality = new TIec61850ModelCDC_NodeDA { Name = "q" };
            //Метка времени
            Timestamp = new TIec61850ModelCDC_NodeDA { Name = "t" };
            //Замещение разрешено    BOOLEAN
            subEna = new TIec61850ModelCDC_NodeDA { Name = "subEna", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            //Замещающее значение    BOOLEAN
            subVal = new TIec61850ModelCDC_NodeDA { Name = "subVal", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            //Замещающее качество
            subQ = new TIec61850ModelCDC_NodeDA { Name = "subQ" };
            //Идентификатор
            subID = new TIec61850ModelCDC_NodeDA { Name = "subID", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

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

            //Блокировка замещения   BOOLEAN
            BlockEnabled = new TIec61850ModelCDC_NodeDA { Name = "blkEna", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };

            // A null standard is treated the same as edition 1.0, so a model with no standard set
            // gets the shorter attribute list without blkEna.
            if (model.Iec61850.Standart == null ||
                model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition_1)
            {
                // Nodes.Add order is the attribute order of this object, so the two branches must
                // keep the same sequence apart from the edition-specific entry.
                Nodes.Add(stVal);
                Nodes.Add(Quality);
                Nodes.Add(Timestamp);

                // The substitution attributes follow the status triple in both branches; keep them
                // grouped so index positions match between editions.
                Nodes.Add(subEna);
                Nodes.Add(subVal);
                Nodes.Add(subQ);
                Nodes.Add(subID);

                // The description and namespace attributes always close the list, after any
                // edition-dependent entry.
                Nodes.Add(Description);
                Nodes.Add(UnicodeDescription);
                Nodes.Add(CdcNamespace);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);

            }
            else
            {
                // This branch covers every edition other than 1.0 and differs from the first one
                // only by adding blkEna.
                Nodes.Add(stVal);
                Nodes.Add(Quality);
                Nodes.Add(Timestamp);

                Nodes.Add(subEna);
                Nodes.Add(subVal);
                Nodes.Add(subQ);
                Nodes.Add(subID);
                // blkEna is created in both cases but only listed here, so under edition 1.0 the
                // BlockEnabled property still exists yet never appears in Nodes.
                Nodes.Add(BlockEnabled);

                // This tail is identical to the edition 1.0 list, so a change to one tail must be
                // copied to the other.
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
