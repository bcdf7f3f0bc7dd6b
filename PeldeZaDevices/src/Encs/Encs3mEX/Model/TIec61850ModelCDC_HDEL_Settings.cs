/*
 * Builds the settings subtree for the harmonic values (delta) data object, which holds harmonic
 * arrays for the phase pairs AB, BC and CA. The constructor first creates every attribute object
 * and two versions of each array. One version holds TIec61850ModelCDC_Vector_Settings elements and
 * the other holds TIec61850ModelCDC_CMV_Settings elements, and both are sized by the HDEL harmonic
 * maximum for the model's ver_proshivka value. The model's IEC 61850 edition then decides which
 * layout is appended to Nodes; the edition 2 layout drops q, t and units. Objects that are not
 * appended stay reachable through their properties.
 */
using System;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// Класс настройки Harmonic values (delta)..
    /// 
    /// HDEL = "Harmonic values (delta)"
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public class TIec61850ModelCDC_HDEL_Settings : TIec61850ModelCDC_NodeDO
    {
        /// <summary>
        /// Quality and time stamp are created in every case, but they are appended to Nodes only in
        /// the edition 1 layout.
        /// </summary>
        public TIec61850ModelCDC_NodeDA q { get; set; }
        public TIec61850ModelCDC_NodeDA t { get; set; }
        /// <summary>
        /// Edition 1 harmonic arrays: each has one TIec61850ModelCDC_Vector_Settings child per
        /// harmonic index, named by that index in brackets.
        /// </summary>
        public TIec61850ModelCDC_NodeDO phsABHar { get; set; }
        public TIec61850ModelCDC_NodeDO phsBCHar { get; set; }
        public TIec61850ModelCDC_NodeDO phsCAHar { get; set; }
        public TIec61850ModelCDC_NodeDA numHar { get; set; }
        public TIec61850ModelCDC_NodeDA numCyc { get; set; }
        public TIec61850ModelCDC_NodeDA evalTm { get; set; }
        /// <summary>
        /// Unit settings are built from the same model but are left out of Nodes for any edition
        /// other than edition 1.
        /// </summary>
        public TIec61850ModelCDC_Unit_Settings units { get; set; }
        public TIec61850ModelCDC_NodeDA angRef { get; set; }
        public TIec61850ModelCDC_NodeDA smpRate { get; set; }
        public TIec61850ModelCDC_NodeDA frequency { get; set; }
        public TIec61850ModelCDC_NodeDA hvRef { get; set; }
        public TIec61850ModelCDC_NodeDA rmsCyc { get; set; }
        public TIec61850ModelCDC_NodeDA d { get; set; }
        public TIec61850ModelCDC_NodeDA dU { get; set; }
        public TIec61850ModelCDC_NodeDA cdcNs { get; set; }
        public TIec61850ModelCDC_NodeDA cdcName { get; set; }
        public TIec61850ModelCDC_NodeDA dataNs { get; set; }
        /// <summary>
        /// Edition 2 counterparts of the three arrays hold TIec61850ModelCDC_CMV_Settings elements.
        /// Their Name values match the edition 1 arrays, so each array appears under the same name
        /// whichever layout is chosen.
        /// </summary>
        public TIec61850ModelCDC_NodeDO phsABHar_ed2_0 { get; set; }
        public TIec61850ModelCDC_NodeDO phsBCHar_ed2_0 { get; set; }
        public TIec61850ModelCDC_NodeDO phsCAHar_ed2_0 { get; set; }
        
        /// <summary>
        /// The constructor dereferences model.deviceInfo.version and model.Iec61850 without checks.
        /// Every object is built before the edition test, so both layouts are always fully
        /// constructed even though only one is attached.
        /// </summary>
        public TIec61850ModelCDC_HDEL_Settings(Encs3mEXModel model)
        {
            q         = new TIec61850ModelCDC_NodeDA             {Name = "q"};
            t         = new TIec61850ModelCDC_NodeDA             {Name = "t"};
            
            phsABHar  = new TIec61850ModelCDC_NodeDO             {Name = "phsABHar"};
            phsBCHar  = new TIec61850ModelCDC_NodeDO             {Name = "phsBCHar"};
            phsCAHar  = new TIec61850ModelCDC_NodeDO             {Name = "phsCAHar"};
            // The count comes from the ver_proshivka value cast to Encs3mEXVersion, and
            // Enumerable.Range(0, n) yields 0 to n-1. With n = 3 each array gets children "[0]",
            // "[1]" and "[2]"; with n = 0 the arrays stay empty; a negative n throws
            // ArgumentOutOfRangeException.
            foreach (int i in Enumerable.Range(0, Encs3mEXConstants.IEC61850_MODEL_CDC_HDEL_MAX_HARMONIC((Encs3mEXVersion)model.deviceInfo.version.ver_proshivka)))
            {
                // All three phase pairs get the same index in a single pass, so the three arrays
                // always have equal length.
                phsABHar.Nodes.Add(new TIec61850ModelCDC_Vector_Settings(model) {Name = String.Format("[{0}]", i)});
                phsBCHar.Nodes.Add(new TIec61850ModelCDC_Vector_Settings(model) {Name = String.Format("[{0}]", i)});
                phsCAHar.Nodes.Add(new TIec61850ModelCDC_Vector_Settings(model) {Name = String.Format("[{0}]", i)});
            }
            numHar        = new TIec61850ModelCDC_NodeDA         {Name = "numHar",    DataType = TIec61850ModelCDC_DataTypeEnum.INT16U      };
            numCyc        = new TIec61850ModelCDC_NodeDA         {Name = "numCyc",    DataType = TIec61850ModelCDC_DataTypeEnum.INT16U      };
            evalTm        = new TIec61850ModelCDC_NodeDA         {Name = "evalTm",    DataType = TIec61850ModelCDC_DataTypeEnum.INT16U      };
            units         = new TIec61850ModelCDC_Unit_Settings(model) {Name = "units"                                                          };
            angRef        = new TIec61850ModelCDC_NodeDA         {Name = "angRef",    DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED  };
            smpRate       = new TIec61850ModelCDC_NodeDA         {Name = "smpRate",   DataType = TIec61850ModelCDC_DataTypeEnum.INT32U      };
            frequency     = new TIec61850ModelCDC_NodeDA         {Name = "frequency", DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32     };
            hvRef         = new TIec61850ModelCDC_NodeDA         {Name = "hvRef",     DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED  };
            rmsCyc        = new TIec61850ModelCDC_NodeDA         {Name = "rmsCyc",    DataType = TIec61850ModelCDC_DataTypeEnum.INT16U      };
            d             = new TIec61850ModelCDC_NodeDA         {Name = "d",         DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING};
            dU            = new TIec61850ModelCDC_NodeDA         {Name = "dU",        DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING};
            cdcNs         = new TIec61850ModelCDC_NodeDA         {Name = "cdcNs",     DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            cdcName       = new TIec61850ModelCDC_NodeDA         {Name = "cdcName",   DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dataNs        = new TIec61850ModelCDC_NodeDA         {Name = "dataNs",    DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            
            phsABHar_ed2_0  = new TIec61850ModelCDC_NodeDO       {Name = "phsABHar"};
            phsBCHar_ed2_0  = new TIec61850ModelCDC_NodeDO       {Name = "phsBCHar"};
            phsCAHar_ed2_0  = new TIec61850ModelCDC_NodeDO       {Name = "phsCAHar"};
            // The same HDEL maximum is looked up again for the edition 2 arrays, and their
            // elements follow the same bracketed index naming as the first loop.
            foreach (int i in Enumerable.Range(0, Encs3mEXConstants.IEC61850_MODEL_CDC_HDEL_MAX_HARMONIC((Encs3mEXVersion)model.deviceInfo.version.ver_proshivka)))
            {
                phsABHar_ed2_0.Nodes.Add(new TIec61850ModelCDC_CMV_Settings(model) {Name = String.Format("[{0}]", i)});
                phsBCHar_ed2_0.Nodes.Add(new TIec61850ModelCDC_CMV_Settings(model) {Name = String.Format("[{0}]", i)});
                phsCAHar_ed2_0.Nodes.Add(new TIec61850ModelCDC_CMV_Settings(model) {Name = String.Format("[{0}]", i)});
            }

            // A null Standart counts as edition 1; every other edition value takes the else
            // branch.
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition_1)
            {
                Nodes.Add(q);
                Nodes.Add(t);    
                Nodes.Add(phsABHar);    
                Nodes.Add(phsBCHar);    
                Nodes.Add(phsCAHar);    
                Nodes.Add(numHar);      
                Nodes.Add(numCyc);      
                Nodes.Add(evalTm);      
                Nodes.Add(units);       
                Nodes.Add(angRef);      
                Nodes.Add(smpRate);     
                Nodes.Add(frequency);   
                Nodes.Add(hvRef);       
                Nodes.Add(rmsCyc);      
                Nodes.Add(d);           
                Nodes.Add(dU);          
                Nodes.Add(cdcNs);       
                Nodes.Add(cdcName);     
                Nodes.Add(dataNs);
            }
            else
            {
                // Edition 2 layout: the harmonic arrays come first, and q, t and units are not
                // appended.
                Nodes.Add(phsABHar_ed2_0);
                Nodes.Add(phsBCHar_ed2_0);
                Nodes.Add(phsCAHar_ed2_0);
                Nodes.Add(numHar);
                Nodes.Add(numCyc);
                Nodes.Add(evalTm);
                Nodes.Add(angRef);
                Nodes.Add(smpRate);
                Nodes.Add(frequency);
                Nodes.Add(hvRef);
                Nodes.Add(rmsCyc);
                Nodes.Add(d);
                Nodes.Add(dU);
                Nodes.Add(cdcNs);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
        }
    }
}
