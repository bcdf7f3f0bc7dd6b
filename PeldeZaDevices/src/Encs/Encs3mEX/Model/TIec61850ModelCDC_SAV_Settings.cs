/*
 * Builds the settings subtree for a sampled value data object. Unlike the edition-dependent
 * classes beside it, this constructor never looks at the IEC 61850 edition. It creates twelve
 * members and appends all of them to Nodes in one fixed order, so the subtree has the same shape
 * for every model.
 */
namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// Класс настройки "Sampled value".
    /// 
    /// SAV = "Sampled value"
    /// instMag (AnalogueValue)
    /// q (Quality)
    /// t (Timestamp)
    /// units (Unit)
    /// sVC (ScaledValueConfig)
    /// min (AnalogueValue)
    /// max (AnalogueValue)
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public class TIec61850ModelCDC_SAV_Settings : TIec61850ModelCDC_NodeDO
    {
        /// <summary>
        /// instMag, min and max share the TIec61850ModelCDC_AnalogueValue_Settings type, but each
        /// is a separate instance built from the model.
        /// </summary>
        public TIec61850ModelCDC_AnalogueValue_Settings instMag { get; set; }
        public TIec61850ModelCDC_NodeDA q { get; set; }
        public TIec61850ModelCDC_NodeDA t { get; set; }
        public TIec61850ModelCDC_Unit_Settings units { get; set; }
        public TIec61850ModelCDC_ScaledValueConfig_Settings sVC { get; set; }
        public TIec61850ModelCDC_AnalogueValue_Settings min { get; set; }
        public TIec61850ModelCDC_AnalogueValue_Settings max { get; set; }
        public TIec61850ModelCDC_NodeDA d { get; set; }
        public TIec61850ModelCDC_NodeDA dU { get; set; }
        public TIec61850ModelCDC_NodeDA cdcNs { get; set; }
        public TIec61850ModelCDC_NodeDA cdcName { get; set; }
        public TIec61850ModelCDC_NodeDA dataNs { get; set; }
        
        /// <summary>
        /// The constructor passes model on to the five composite members (instMag, units, sVC, min,
        /// max) and reads nothing from it directly. As a result, neither the device version nor the
        /// edition affects the shape of this subtree.
        /// </summary>
        public TIec61850ModelCDC_SAV_Settings(Encs3mEXModel model)
        {
            instMag   = new TIec61850ModelCDC_AnalogueValue_Settings(model) {Name = "instMag"};
            q         = new TIec61850ModelCDC_NodeDA             {Name = "q"     };
            t         = new TIec61850ModelCDC_NodeDA             {Name = "t"     };
            units     = new TIec61850ModelCDC_Unit_Settings(model) {Name = "units" };
            sVC       = new TIec61850ModelCDC_ScaledValueConfig_Settings(model) {Name = "sVC"   };
            min       = new TIec61850ModelCDC_AnalogueValue_Settings(model) {Name = "min"   };
            max       = new TIec61850ModelCDC_AnalogueValue_Settings(model) {Name = "max"   };
            d         = new TIec61850ModelCDC_NodeDA             { Name = "d",     DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING};
            dU        = new TIec61850ModelCDC_NodeDA             { Name = "dU",    DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING};
            cdcNs     = new TIec61850ModelCDC_NodeDA             { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING};
            cdcName   = new TIec61850ModelCDC_NodeDA             { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING  };
            dataNs    = new TIec61850ModelCDC_NodeDA             { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            
            // Children are appended in the same order as the properties are declared, with the
            // descriptive text attributes last.
            Nodes.Add(instMag);    
            Nodes.Add(q);    
            Nodes.Add(t);    
            Nodes.Add(units);    
            Nodes.Add(sVC);    
            Nodes.Add(min);    
            Nodes.Add(max);    
            Nodes.Add(d);    
            Nodes.Add(dU);    
            Nodes.Add(cdcNs);    
            Nodes.Add(cdcName);    
            Nodes.Add(dataNs);    
        }
    }
}
