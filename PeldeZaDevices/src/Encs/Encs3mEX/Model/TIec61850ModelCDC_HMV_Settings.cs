/*
 * Builds the settings subtree for the harmonics and interharmonics data object, whose core is a
 * single har array of per-harmonic entries. Two versions of that array are made: one with
 * TIec61850ModelCDC_Vector_Settings elements and one with TIec61850ModelCDC_CMV_Settings elements.
 * Both are sized by the HMV harmonic maximum for the model's ver_proshivka value. The model's IEC
 * 61850 edition then decides which layout is appended to Nodes, and the edition 2 layout leaves
 * out q, t and units. Those members remain reachable only through their properties.
 */
using System;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// Класс настройки гармоник.
    /// 
    /// HMV = "Harmonics and interharmonics"
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public class TIec61850ModelCDC_HMV_Settings : TIec61850ModelCDC_NodeDO
    {
        public TIec61850ModelCDC_NodeDA q { get; set; }
        public TIec61850ModelCDC_NodeDA t { get; set; }
        /// <summary>
        /// Edition 1 array; each element is named by its zero-based index in brackets.
        /// </summary>
        public TIec61850ModelCDC_NodeDO har { get; set; }
        public TIec61850ModelCDC_NodeDA numHar { get; set; }
        public TIec61850ModelCDC_NodeDA numCyc { get; set; }
        public TIec61850ModelCDC_NodeDA evalTm { get; set; }
        /// <summary>
        /// Unit settings are appended to Nodes only in the edition 1 layout.
        /// </summary>
        public TIec61850ModelCDC_Unit_Settings units { get; set; }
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
        /// Edition 2 array with CMV elements. It gets the same Name "har" as the edition 1 array,
        /// so it is found under one name in either layout.
        /// </summary>
        public TIec61850ModelCDC_NodeDO har_ed2_0 { get; set; }
        
        /// <summary>
        /// The constructor dereferences model.deviceInfo.version and model.Iec61850 unchecked.
        /// Every member is built before the edition check, so both arrays exist whichever layout is
        /// chosen.
        /// </summary>
        public TIec61850ModelCDC_HMV_Settings(Encs3mEXModel model)
        {
            q         = new TIec61850ModelCDC_NodeDA             {Name = "q"};
            t         = new TIec61850ModelCDC_NodeDA             {Name = "t"};
                                                                 
            har       = new TIec61850ModelCDC_NodeDO             {Name = "har"                    };
            // The count uses the HMV maximum, not the HDEL one. For a maximum of 2 the children
            // are "[0]" and "[1]", and a maximum of 0 leaves har empty.
            foreach (int i in Enumerable.Range(0, Encs3mEXConstants.IEC61850_MODEL_CDC_HMV_MAX_HARMONIC((Encs3mEXVersion)model.deviceInfo.version.ver_proshivka)))
            {
                har.Nodes.Add(new TIec61850ModelCDC_Vector_Settings(model) {Name = String.Format("[{0}]", i)});
            }
            numHar    = new TIec61850ModelCDC_NodeDA             {Name = "numHar",    DataType = TIec61850ModelCDC_DataTypeEnum.INT16U      };
            numCyc    = new TIec61850ModelCDC_NodeDA             {Name = "numCyc",    DataType = TIec61850ModelCDC_DataTypeEnum.INT16U      };
            evalTm    = new TIec61850ModelCDC_NodeDA             {Name = "evalTm",    DataType = TIec61850ModelCDC_DataTypeEnum.INT16U      };
            units     = new TIec61850ModelCDC_Unit_Settings(model) {Name = "units"                                                          };
            smpRate   = new TIec61850ModelCDC_NodeDA             {Name = "smpRate",   DataType = TIec61850ModelCDC_DataTypeEnum.INT32U      };
            frequency = new TIec61850ModelCDC_NodeDA             {Name = "frequency", DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32     };
            hvRef     = new TIec61850ModelCDC_NodeDA             {Name = "hvRef",     DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED  };
            rmsCyc    = new TIec61850ModelCDC_NodeDA             {Name = "rmsCyc",    DataType = TIec61850ModelCDC_DataTypeEnum.INT16U      };
            d         = new TIec61850ModelCDC_NodeDA             {Name = "d",         DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING};
            dU        = new TIec61850ModelCDC_NodeDA             {Name = "dU",        DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING};
            cdcNs     = new TIec61850ModelCDC_NodeDA             {Name = "cdcNs",     DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            cdcName   = new TIec61850ModelCDC_NodeDA             {Name = "cdcName",   DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dataNs    = new TIec61850ModelCDC_NodeDA             {Name = "dataNs",    DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            
            har_ed2_0 = new TIec61850ModelCDC_NodeDO             {Name = "har"};
            // The same HMV maximum is computed again, so har_ed2_0 gets the same index names as
            // har.
            foreach (int i in Enumerable.Range(0, Encs3mEXConstants.IEC61850_MODEL_CDC_HMV_MAX_HARMONIC((Encs3mEXVersion)model.deviceInfo.version.ver_proshivka)))
            {
                har_ed2_0.Nodes.Add(new TIec61850ModelCDC_CMV_Settings(model) {Name = String.Format("[{0}]", i)});
            }

            // A null Standart is treated as edition 1; every other edition value falls to the else
            // branch.
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition_1)
            {
                Nodes.Add(q);
                Nodes.Add(t);
                Nodes.Add(har);
                Nodes.Add(numHar);
                Nodes.Add(numCyc);
                Nodes.Add(evalTm);
                Nodes.Add(units);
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
                // Edition 2 layout: har_ed2_0 replaces har and comes first, and q, t and units are
                // omitted.
                Nodes.Add(har_ed2_0);
                Nodes.Add(numHar);
                Nodes.Add(numCyc);
                Nodes.Add(evalTm);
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
