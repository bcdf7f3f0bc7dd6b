/*
 * Builds the settings subtree for an integer controllable status data object: the status value,
 * control and select-before-operate attributes, substitution fields, limits and descriptive text.
 * The constructor creates all 27 member objects up front and then picks a child list from the
 * model's IEC 61850 edition. The edition 1 layout appends 19 of them. The edition 2 layout appends
 * all 27, adding origin, opRcvd, opOk, tOpOk, blkEna, stepSize, operTimeout and units at fixed
 * positions. Members left out of Nodes are still reachable through their properties.
 */
namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// Класс настроек Integer controllable status.
    /// 
    /// INC = "Integer controllable status"
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public class TIec61850ModelCDC_INC_Settings : TIec61850ModelCDC_NodeDO
    {
        /// <summary>
        /// Composite originator settings built from the model; appended only in edition 2, where it
        /// is the first child.
        /// </summary>
        public TIec61850ModelCDC_Originator_Settings origin { get; set; }
        public TIec61850ModelCDC_NodeDA ctlNum { get; set; }
        /// <summary>
        /// stVal, subVal, minVal and maxVal all use INT32, so the substituted value and the limits
        /// carry the same type as the status value.
        /// </summary>
        public TIec61850ModelCDC_NodeDA stVal { get; set; }
        public TIec61850ModelCDC_NodeDA q { get; set; }
        public TIec61850ModelCDC_NodeDA t { get; set; }
        public TIec61850ModelCDC_NodeDA stSeld { get; set; }
        public TIec61850ModelCDC_NodeDA opRcvd { get; set; }
        public TIec61850ModelCDC_NodeDA opOk { get; set; }
        public TIec61850ModelCDC_NodeDA tOpOk { get; set; }
        public TIec61850ModelCDC_NodeDA subEna { get; set; }
        public TIec61850ModelCDC_NodeDA subVal { get; set; }
        public TIec61850ModelCDC_NodeDA subQ { get; set; }
        public TIec61850ModelCDC_NodeDA subID { get; set; }
        public TIec61850ModelCDC_NodeDA blkEna { get; set; }
        public TIec61850ModelCDC_NodeDA ctlModel { get; set; }
        public TIec61850ModelCDC_NodeDA sboTimeout { get; set; }
        public TIec61850ModelCDC_NodeDA sboClass { get; set; }
        public TIec61850ModelCDC_NodeDA minVal { get; set; }
        public TIec61850ModelCDC_NodeDA maxVal { get; set; }
        /// <summary>
        /// Declared and created alongside minVal and maxVal but attached only in the edition 2
        /// layout; its type is INT32U rather than INT32.
        /// </summary>
        public TIec61850ModelCDC_NodeDA stepSize { get; set; }
        public TIec61850ModelCDC_NodeDA operTimeout { get; set; }
        /// <summary>
        /// Unit settings built from the model; part of Nodes only in edition 2.
        /// </summary>
        public TIec61850ModelCDC_Unit_Settings units { get; set; }
        public TIec61850ModelCDC_NodeDA d { get; set; }
        public TIec61850ModelCDC_NodeDA dU { get; set; }
        public TIec61850ModelCDC_NodeDA cdcNs { get; set; }
        public TIec61850ModelCDC_NodeDA cdcName { get; set; }
        public TIec61850ModelCDC_NodeDA dataNs { get; set; }
        
        /// <summary>
        /// The constructor dereferences model.Iec61850 without a null check and passes model on to
        /// the origin and units composites. Unlike the harmonic classes it builds no indexed
        /// arrays, so it does not read the device version directly.
        /// </summary>
        public TIec61850ModelCDC_INC_Settings(Encs3mEXModel model)
        {
            // Built first even for edition 1, where it never enters Nodes.
            origin       = new TIec61850ModelCDC_Originator_Settings(model) {Name = "origin"    };
            ctlNum       = new TIec61850ModelCDC_NodeDA                     {Name = "ctlNum",      DataType = TIec61850ModelCDC_DataTypeEnum.INT8U        };
            stVal        = new TIec61850ModelCDC_NodeDA                     {Name = "stVal",       DataType = TIec61850ModelCDC_DataTypeEnum.INT32        };
            q            = new TIec61850ModelCDC_NodeDA                     {Name = "q"                                                                   };
            t            = new TIec61850ModelCDC_NodeDA                     {Name = "t"                                                                   };
            stSeld       = new TIec61850ModelCDC_NodeDA                     {Name = "stSeld",      DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN      };
            subEna       = new TIec61850ModelCDC_NodeDA                     {Name = "subEna",      DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN      };
            subVal       = new TIec61850ModelCDC_NodeDA                     {Name = "subVal",      DataType = TIec61850ModelCDC_DataTypeEnum.INT32        };
            subQ         = new TIec61850ModelCDC_NodeDA                     {Name = "subQ"                                                                };
            subID        = new TIec61850ModelCDC_NodeDA                     {Name = "subID",       DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING};
            ctlModel     = new TIec61850ModelCDC_NodeDA                     {Name = "ctlModel",    DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED   };
            sboTimeout   = new TIec61850ModelCDC_NodeDA                     {Name = "sboTimeout",  DataType = TIec61850ModelCDC_DataTypeEnum.INT32U       };
            sboClass     = new TIec61850ModelCDC_NodeDA                     {Name = "sboClass",    DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED   };
            minVal       = new TIec61850ModelCDC_NodeDA                     {Name = "minVal",      DataType = TIec61850ModelCDC_DataTypeEnum.INT32        };
            maxVal       = new TIec61850ModelCDC_NodeDA                     {Name = "maxVal",      DataType = TIec61850ModelCDC_DataTypeEnum.INT32        };
            stepSize     = new TIec61850ModelCDC_NodeDA                     {Name = "stepSize",    DataType = TIec61850ModelCDC_DataTypeEnum.INT32U       };
            d            = new TIec61850ModelCDC_NodeDA                     {Name = "d",           DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING};
            dU           = new TIec61850ModelCDC_NodeDA                     {Name = "dU",          DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING  };
            cdcNs        = new TIec61850ModelCDC_NodeDA                     {Name = "cdcNs",       DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING  };
            cdcName      = new TIec61850ModelCDC_NodeDA                     {Name = "cdcName",     DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING  };
            dataNs       = new TIec61850ModelCDC_NodeDA                     {Name = "dataNs",      DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING  };

            // These six members (opRcvd, opOk, tOpOk, blkEna, operTimeout, units) exist in Nodes
            // only for edition 2. In edition 1 they are still built and then left out.
            opRcvd       = new TIec61850ModelCDC_NodeDA                     {Name = "opRcvd",      DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN      };
            opOk         = new TIec61850ModelCDC_NodeDA                     {Name = "opOk",        DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN      };
            tOpOk        = new TIec61850ModelCDC_NodeDA                     {Name = "tOpOk"                                                               };
            blkEna       = new TIec61850ModelCDC_NodeDA                     {Name = "blkEna",      DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN      };
            operTimeout  = new TIec61850ModelCDC_NodeDA                     {Name = "operTimeout", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U       };
            units        = new TIec61850ModelCDC_Unit_Settings(model)       {Name = "units"                                                               };

            // A null Standart selects the edition 1 layout; any other edition selects the edition
            // 2 layout.
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition_1)
            {
                // Edition 1 order: control number and status first, then selection, substitution,
                // control model, SBO settings, limits and the text attributes. stepSize, origin
                // and the operation flags are skipped.
                Nodes.Add(ctlNum);
                Nodes.Add(stVal);
                Nodes.Add(q);
                Nodes.Add(t);
                Nodes.Add(stSeld);
                Nodes.Add(subEna);
                Nodes.Add(subVal);
                Nodes.Add(subQ);
                Nodes.Add(subID);
                Nodes.Add(ctlModel);
                Nodes.Add(sboTimeout);
                Nodes.Add(sboClass);
                Nodes.Add(minVal);
                Nodes.Add(maxVal);
                Nodes.Add(d);
                Nodes.Add(dU);
                Nodes.Add(cdcNs);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
            else
            {
                // Edition 2 order inserts the extra members at fixed points. origin comes first,
                // opRcvd, opOk and tOpOk follow stSeld, blkEna precedes ctlModel, stepSize and
                // operTimeout follow maxVal, and units sits just before d.
                Nodes.Add(origin);
                Nodes.Add(ctlNum);
                Nodes.Add(stVal);
                Nodes.Add(q);
                Nodes.Add(t);
                Nodes.Add(stSeld);
                Nodes.Add(opRcvd);
                Nodes.Add(opOk);
                Nodes.Add(tOpOk);
                Nodes.Add(subEna);
                Nodes.Add(subVal);
                Nodes.Add(subQ);
                Nodes.Add(subID);
                Nodes.Add(blkEna);
                Nodes.Add(ctlModel);
                Nodes.Add(sboTimeout);
                Nodes.Add(sboClass);
                Nodes.Add(minVal);
                Nodes.Add(maxVal);
                Nodes.Add(stepSize);
                Nodes.Add(operTimeout);
                Nodes.Add(units);
                Nodes.Add(d);
                Nodes.Add(dU);
                Nodes.Add(cdcNs);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
        }
    }
}
