/*
 * Builds the attribute tree for a double-point controllable data object and also holds five
 * serializable configuration values. The constructor creates every child attribute with its short
 * name and, for some of them, a data type. It then appends a subset to the inherited Nodes
 * collection, chosen by the IEC 61850 edition in the passed model. A missing standard or Edition 1
 * selects the shorter list. Any other edition adds origin, the operate-status attributes, blkEna
 * and operTimeout. The composite children origin and pulseConfig are constructed with the same
 * model.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    /// <summary>
    /// Double-Point Controllable status settings
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_DPC_Settings : TIec61850ModelCDC_NodeDO
    {
        /// <summary>
        /// These five settings are the only members of the class marked [DataMember]. The
        /// constructor never sets them, so a new instance has null strings and zero numbers until a
        /// caller or a deserializer fills them in. ValueIndex and Value2Index each hold 0 to 65535,
        /// and TimeConfirmed holds 0 to 4294967295.
        /// </summary>
        [DataMember]
        public string   InterlockingLnName      { get; set; }
        [DataMember]
        public string   SwitchingLnName         { get; set; }
        [DataMember]
        public ushort   ValueIndex              { get; set; }
        [DataMember]
        public ushort   Value2Index             { get; set; }
        [DataMember]
        public uint     TimeConfirmed           { get; set; }

        /// <summary>
        /// The child attribute properties below have no [DataMember], so a data-contract serializer
        /// skips them. The constructor assigns every one of them, whether or not it ends up in
        /// Nodes.
        /// </summary>
        public TIec61850ModelCDC_Originator_Settings  origin        { get; set; }
        public TIec61850ModelCDC_NodeDA   ctlNum       { get; set; }
        public TIec61850ModelCDC_NodeDA   stVal        { get; set; }
        public TIec61850ModelCDC_NodeDA   Quality      { get; set; }
        public TIec61850ModelCDC_NodeDA   Timestamp    { get; set; }
        public TIec61850ModelCDC_NodeDA   stSeld       { get; set; }
        public TIec61850ModelCDC_NodeDA   OperateReceived { get; set; }
        public TIec61850ModelCDC_NodeDA   OperateOk    { get; set; }
        public TIec61850ModelCDC_NodeDA   OperateOkTimestamp { get; set; }
        public TIec61850ModelCDC_NodeDA   subEna       { get; set; }
        public TIec61850ModelCDC_NodeDA   subVal       { get; set; }
        public TIec61850ModelCDC_NodeDA   subQ         { get; set; }
        public TIec61850ModelCDC_NodeDA   subID        { get; set; }
        public TIec61850ModelCDC_NodeDA   BlockingEnabled { get; set; }
        public TIec61850ModelCDC_PulseConfig_Settings   pulseConfig              { get; set; }
        public TIec61850ModelCDC_NodeDA   ctlModel     { get; set; }
        public TIec61850ModelCDC_NodeDA   sboTimeout   { get; set; }
        public TIec61850ModelCDC_NodeDA   sboClass     { get; set; }
        public TIec61850ModelCDC_NodeDA   operTimeout  { get; set; }
        public TIec61850ModelCDC_NodeDA   Description  { get; set; }
        public TIec61850ModelCDC_NodeDA   DescriptionUnicode { get; set; }
        public TIec61850ModelCDC_NodeDA   CdcNamespace { get; set; }
        public TIec61850ModelCDC_NodeDA   cdcName      { get; set; }
        public TIec61850ModelCDC_NodeDA   dataNs       { get; set; }

        /// <summary>
        /// model and model.Iec61850 are dereferenced without a check, so both must be non-null.
        /// </summary>
        public TIec61850ModelCDC_DPC_Settings( Encm3V5Model model )
        {
            origin          = new TIec61850ModelCDC_Originator_Settings(model)  { Name = "origin"           };
            ctlNum          = new TIec61850ModelCDC_NodeDA() { Name = "ctlNum",   DataType   = TIec61850ModelCDC_DataTypeEnum.INT8U };
            // stVal, q, t, subVal, subQ and subID get only a Name, with no DataType set here.
            stVal           = new TIec61850ModelCDC_NodeDA() { Name = "stVal"             };
            Quality         = new TIec61850ModelCDC_NodeDA() { Name = "q"                 };
            Timestamp       = new TIec61850ModelCDC_NodeDA() { Name = "t"                 };
            stSeld          = new TIec61850ModelCDC_NodeDA() { Name = "stSeld",   DataType   = TIec61850ModelCDC_DataTypeEnum.BOOLEAN      };
            subEna          = new TIec61850ModelCDC_NodeDA() { Name = "subEna",   DataType   = TIec61850ModelCDC_DataTypeEnum.BOOLEAN      };
            subVal          = new TIec61850ModelCDC_NodeDA() { Name = "subVal"            };
            subQ            = new TIec61850ModelCDC_NodeDA() { Name = "subQ"              };
            subID           = new TIec61850ModelCDC_NodeDA() { Name = "subID"             };
            // pulseConfig is a composite child built with the model. Its initializer Name runs
            // after its constructor and so overrides any name set there.
            pulseConfig     = new TIec61850ModelCDC_PulseConfig_Settings( model )  { Name = "pulseConfig"       };
            ctlModel        = new TIec61850ModelCDC_NodeDA() { Name = "ctlModel", DataType   = TIec61850ModelCDC_DataTypeEnum.ENUMERATED   };
            sboTimeout      = new TIec61850ModelCDC_NodeDA() { Name = "sboTimeout",   DataType   = TIec61850ModelCDC_DataTypeEnum.INT32U       };
            sboClass        = new TIec61850ModelCDC_NodeDA() { Name = "sboClass",     DataType   = TIec61850ModelCDC_DataTypeEnum.ENUMERATED   };
            Description     = new TIec61850ModelCDC_NodeDA() { Name = "d",        DataType   = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING    };
            DescriptionUnicode = new TIec61850ModelCDC_NodeDA() { Name = "dU",    DataType   = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING    };
            CdcNamespace    = new TIec61850ModelCDC_NodeDA() { Name = "cdcNs",    DataType   = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING    };
            cdcName         = new TIec61850ModelCDC_NodeDA() { Name = "cdcName",  DataType   = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING  };
            dataNs          = new TIec61850ModelCDC_NodeDA() { Name = "dataNs",   DataType   = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING  };
            OperateReceived = new TIec61850ModelCDC_NodeDA() { Name = "opRcvd",    DataType   = TIec61850ModelCDC_DataTypeEnum.BOOLEAN      };
            OperateOk       = new TIec61850ModelCDC_NodeDA() { Name = "opOk",      DataType   = TIec61850ModelCDC_DataTypeEnum.BOOLEAN      };
            OperateOkTimestamp = new TIec61850ModelCDC_NodeDA() { Name = "tOpOk",         };
            BlockingEnabled = new TIec61850ModelCDC_NodeDA() { Name = "blkEna",   DataType   = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            operTimeout     = new TIec61850ModelCDC_NodeDA() { Name = "operTimeout", DataType   = TIec61850ModelCDC_DataTypeEnum.INT32U};

            // A null standard is handled as Edition 1, and Edition is read only when Standart
            // exists. For example, Edition_1 yields 18 children starting at ctlNum, while any
            // other edition yields 24 children starting at origin.
            if( model.Iec61850.Standart == null || model.Iec61850.Standart.Edition.Equals( Iec61850EditionEnum.Edition_1 ) )
            {
                // First-edition layout. origin, opRcvd, opOk, tOpOk, blkEna and operTimeout are
                // created above but are not added.
                this.Nodes.Add(ctlNum);
                this.Nodes.Add(stVal);
                this.Nodes.Add(Quality);
                this.Nodes.Add(Timestamp);
                this.Nodes.Add(stSeld);
                this.Nodes.Add(subEna);
                this.Nodes.Add(subVal);
                this.Nodes.Add(subQ);
                this.Nodes.Add(subID);
                // pulseConfig is in both layouts. Here it follows the substitution group directly,
                // while in the later layout blkEna comes before it.
                this.Nodes.Add(pulseConfig);
                this.Nodes.Add(ctlModel);
                this.Nodes.Add(sboTimeout);
                this.Nodes.Add(sboClass);
                this.Nodes.Add(Description);
                this.Nodes.Add(DescriptionUnicode);
                this.Nodes.Add(CdcNamespace);
                this.Nodes.Add(cdcName);
                this.Nodes.Add(dataNs);
            }
            else
            {
                // Later-edition layout. The leading origin shifts each shared child one position
                // later than in the Edition 1 list.
                this.Nodes.Add(origin);
                this.Nodes.Add(ctlNum);
                this.Nodes.Add(stVal);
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

                this.Nodes.Add(BlockingEnabled);

                this.Nodes.Add(pulseConfig);
                this.Nodes.Add(ctlModel);
                this.Nodes.Add(sboTimeout);
                this.Nodes.Add(sboClass);
                // operTimeout appears only in this branch, between sboClass and d.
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
