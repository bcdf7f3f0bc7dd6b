/*
 * Builds the attribute tree for a binary controlled step position data object. The constructor
 * first creates every child attribute, each with its protocol short name and, for most of them, a
 * data type. It then appends a subset of those children to the inherited Nodes collection. The
 * subset and its order depend on the IEC 61850 edition recorded in the passed model: a missing
 * standard or Edition 1 gives the shorter first-edition layout, and any other edition gives a
 * longer layout with originator, operate-status, blocking and operate-timeout attributes. The
 * composite children origin, valWTr and subVal are constructed with the same model.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    /// <summary>
    /// Binary controlled step position (BSC) settings
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_BSC_Settings : TIec61850ModelCDC_NodeDO
    {
        /// <summary>
        /// None of these properties has [DataMember], so a data-contract serializer does not write
        /// them. The constructor assigns each one, so none is null after construction, even when
        /// the chosen edition leaves it out of Nodes.
        /// </summary>
        public TIec61850ModelCDC_Originator_Settings   origin        { get; set; }
        public TIec61850ModelCDC_NodeDA   ctlNum       { get; set; }
        public TIec61850ModelCDC_ValWithTrans_Settings valWTr        { get; set; }
        public TIec61850ModelCDC_NodeDA   Quality      { get; set; }
        public TIec61850ModelCDC_NodeDA   Timestamp    { get; set; }
        public TIec61850ModelCDC_NodeDA   stSeld       { get; set; }
        public TIec61850ModelCDC_NodeDA   OperateReceived { get; set; }
        public TIec61850ModelCDC_NodeDA   OperateOk    { get; set; }
        public TIec61850ModelCDC_NodeDA   OperateOkTimestamp { get; set; }
        public TIec61850ModelCDC_NodeDA   subEna       { get; set; }
        public TIec61850ModelCDC_ValWithTrans_Settings subVal       { get; set; }
        public TIec61850ModelCDC_NodeDA   subQ         { get; set; }
        public TIec61850ModelCDC_NodeDA   subID        { get; set; }
        public TIec61850ModelCDC_NodeDA   BlockingEnabled { get; set; }
        public TIec61850ModelCDC_NodeDA   persistent   { get; set; }
        public TIec61850ModelCDC_NodeDA   ctlModel     { get; set; }
        public TIec61850ModelCDC_NodeDA   sboTimeout   { get; set; }
        public TIec61850ModelCDC_NodeDA   sboClass     { get; set; }
        public TIec61850ModelCDC_NodeDA   minVal       { get; set; }
        public TIec61850ModelCDC_NodeDA   maxVal       { get; set; }
        public TIec61850ModelCDC_NodeDA   stepSize     { get; set; }
        public TIec61850ModelCDC_NodeDA   operTimeout  { get; set; }
        public TIec61850ModelCDC_NodeDA   Description  { get; set; }
        public TIec61850ModelCDC_NodeDA   DescriptionUnicode { get; set; }
        public TIec61850ModelCDC_NodeDA   CdcNamespace { get; set; }
        public TIec61850ModelCDC_NodeDA   cdcName      { get; set; }
        public TIec61850ModelCDC_NodeDA   dataNs       { get; set; }

        /// <summary>
        /// The model is read for its IEC 61850 standard and is passed to the composite children.
        /// Both model and model.Iec61850 are dereferenced without a check, so they must be
        /// non-null.
        /// </summary>
        public TIec61850ModelCDC_BSC_Settings(Encm3V5Model model)
        {
            // Name is set in an object initializer, which runs after the child's constructor, so
            // it replaces any name that constructor assigns.
            origin      = new TIec61850ModelCDC_Originator_Settings(model) { Name = "origin"       };
            ctlNum      = new TIec61850ModelCDC_NodeDA()     { Name = "ctlNum",   DataType   = TIec61850ModelCDC_DataTypeEnum.INT8U         };
            valWTr      = new TIec61850ModelCDC_ValWithTrans_Settings(model)      { Name = "valWTr"    };
            // q and t get only a Name here. No DataType is set for them, unlike most of their
            // siblings.
            Quality     = new TIec61850ModelCDC_NodeDA()     { Name = "q"         };
            Timestamp   = new TIec61850ModelCDC_NodeDA()     { Name = "t"         };
            stSeld      = new TIec61850ModelCDC_NodeDA()     { Name = "stSeld",   DataType   = TIec61850ModelCDC_DataTypeEnum.BOOLEAN       };
            subEna      = new TIec61850ModelCDC_NodeDA()     { Name = "subEna",   DataType   = TIec61850ModelCDC_DataTypeEnum.BOOLEAN       };
            subVal      = new TIec61850ModelCDC_ValWithTrans_Settings(model)      { Name = "subVal"    };
            subQ        = new TIec61850ModelCDC_NodeDA()     { Name = "subQ"      };
            subID       = new TIec61850ModelCDC_NodeDA()     { Name = "subID",    DataType   = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            persistent  = new TIec61850ModelCDC_NodeDA()     { Name = "persistent",   DataType   = TIec61850ModelCDC_DataTypeEnum.BOOLEAN   };
            ctlModel    = new TIec61850ModelCDC_NodeDA()     { Name = "ctlModel",     DataType   = TIec61850ModelCDC_DataTypeEnum.ENUMERATED   };
            sboTimeout  = new TIec61850ModelCDC_NodeDA()     { Name = "sboTimeout",   DataType   = TIec61850ModelCDC_DataTypeEnum.INT32U       };
            sboClass    = new TIec61850ModelCDC_NodeDA()     { Name = "sboClass",     DataType   = TIec61850ModelCDC_DataTypeEnum.ENUMERATED   };
            minVal      = new TIec61850ModelCDC_NodeDA()     { Name = "minVal",       DataType   = TIec61850ModelCDC_DataTypeEnum.INT8         };
            maxVal      = new TIec61850ModelCDC_NodeDA()     { Name = "maxVal",       DataType   = TIec61850ModelCDC_DataTypeEnum.INT8         };
            // stepSize, like tOpOk further down, also gets only a Name.
            stepSize    = new TIec61850ModelCDC_NodeDA()     { Name = "stepSize",         };
            Description = new TIec61850ModelCDC_NodeDA()     { Name = "d",        DataType   = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING    };
            DescriptionUnicode = new TIec61850ModelCDC_NodeDA() { Name = "dU",    DataType   = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING    };
            CdcNamespace = new TIec61850ModelCDC_NodeDA()    { Name = "cdcNs",    DataType   = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING    };
            cdcName     = new TIec61850ModelCDC_NodeDA()     { Name = "cdcName",  DataType   = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING   };
            dataNs      = new TIec61850ModelCDC_NodeDA()     { Name = "dataNs",   DataType   = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING   };
            OperateReceived = new TIec61850ModelCDC_NodeDA() { Name = "opRcvd",    DataType   = TIec61850ModelCDC_DataTypeEnum.BOOLEAN      };
            OperateOk   = new TIec61850ModelCDC_NodeDA()     { Name = "opOk",      DataType   = TIec61850ModelCDC_DataTypeEnum.BOOLEAN      };
            OperateOkTimestamp = new TIec61850ModelCDC_NodeDA() { Name = "tOpOk",          };
            BlockingEnabled = new TIec61850ModelCDC_NodeDA() { Name = "blkEna",   DataType   = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            operTimeout = new TIec61850ModelCDC_NodeDA()     { Name = "operTimeout", DataType   = TIec61850ModelCDC_DataTypeEnum.INT32U};

            // The || short-circuits, so Edition is read only when Standart is present, and a null
            // standard is handled as Edition 1. For example, Edition_1 produces 21 children
            // starting at ctlNum, while any other edition value produces 26 children starting at
            // origin.
            if( model.Iec61850.Standart == null || model.Iec61850.Standart.Edition.Equals( Iec61850EditionEnum.Edition_1 ) )
            {
                // First-edition layout. The origin, opRcvd, opOk, tOpOk, blkEna and operTimeout
                // objects still exist as properties but are not added to the tree.
                this.Nodes.Add(ctlNum);
                this.Nodes.Add(valWTr);
                this.Nodes.Add(Quality);
                this.Nodes.Add(Timestamp);
                this.Nodes.Add(stSeld);

                this.Nodes.Add(subEna);
                this.Nodes.Add(subVal);
                this.Nodes.Add(subQ);
                this.Nodes.Add(subID);

                this.Nodes.Add(persistent);
                this.Nodes.Add(ctlModel);
                this.Nodes.Add(sboTimeout);
                this.Nodes.Add(sboClass);
                this.Nodes.Add(minVal);
                this.Nodes.Add(maxVal);
                // stepSize is added only in this branch. The later-edition list goes from maxVal
                // straight to operTimeout.
                this.Nodes.Add(stepSize);
                this.Nodes.Add(Description);
                this.Nodes.Add(DescriptionUnicode);
                this.Nodes.Add(CdcNamespace);
                this.Nodes.Add(cdcName);
                this.Nodes.Add(dataNs);
            }
            else
            {
                // Later-edition layout. Because origin comes first here, every shared child shifts
                // by one position. For example, stSeld is the sixth child here but the fifth under
                // Edition 1, so code that indexes Nodes by position gets different results per
                // edition.
                this.Nodes.Add(origin);
                this.Nodes.Add(ctlNum);
                this.Nodes.Add(valWTr);
                this.Nodes.Add(Quality);
                this.Nodes.Add(Timestamp);
                this.Nodes.Add(stSeld);
                this.Nodes.Add(OperateReceived);
                this.Nodes.Add(OperateOk);
                this.Nodes.Add(OperateOkTimestamp);

                this.Nodes.Add(subEna);
                this.Nodes.Add(subVal);
                this.Nodes.Add(subQ);
                this.Nodes.Add(subID);

                // blkEna sits between the substitution group and persistent, and it appears only
                // in this layout.
                this.Nodes.Add(BlockingEnabled);
                this.Nodes.Add(persistent);
                this.Nodes.Add(ctlModel);
                this.Nodes.Add(sboTimeout);
                this.Nodes.Add(sboClass);
                this.Nodes.Add(minVal);
                this.Nodes.Add(maxVal);
                this.Nodes.Add(operTimeout);
                this.Nodes.Add(Description);
                this.Nodes.Add(DescriptionUnicode);
                this.Nodes.Add(CdcNamespace);
                this.Nodes.Add(cdcName);
                this.Nodes.Add(dataNs);
            }
        }
    }
}
