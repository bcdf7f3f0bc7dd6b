/*
 * Builds the attribute tree for an enumerated controllable status data object. The constructor
 * creates every child attribute with its short name and, for most of them, a data type. It then
 * appends all of them to the inherited Nodes collection in one fixed order. Unlike similar
 * constructors, it never checks the IEC 61850 edition. Because of that, origin, the operate-status
 * attributes, blkEna and operTimeout are always part of the tree. The passed model is used only to
 * construct the originator child.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    /// <summary>
    /// Enumerated controllable status (ENC) settings
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_ENC_Settings : TIec61850ModelCDC_NodeDO
    {

        /// <summary>
        /// None of these properties has [DataMember], so a data-contract serializer does not write
        /// them. Each one is assigned exactly once by the constructor.
        /// </summary>
        public TIec61850ModelCDC_Originator_Settings   origin        { get; set; }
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
        /// The model's standard and edition are never read here. The model only needs to be usable
        /// by the originator child's constructor.
        /// </summary>
        public TIec61850ModelCDC_ENC_Settings( Encm3V5Model model )
        {
            // The initializer Name runs after the originator's constructor and replaces any name
            // that constructor set.
            origin      = new TIec61850ModelCDC_Originator_Settings(model) { Name = "origin"     };
            ctlNum      = new TIec61850ModelCDC_NodeDA()     { Name = "ctlNum",   DataType   = TIec61850ModelCDC_DataTypeEnum.INT8U   };
            // stVal and its substitute subVal are both typed ENUMERATED. This matches the
            // enumerated status this data object carries.
            stVal       = new TIec61850ModelCDC_NodeDA()     { Name = "stVal",    DataType   = TIec61850ModelCDC_DataTypeEnum.ENUMERATED  };
            Quality     = new TIec61850ModelCDC_NodeDA()     { Name = "q"         };
            Timestamp   = new TIec61850ModelCDC_NodeDA()     { Name = "t"         };
            stSeld      = new TIec61850ModelCDC_NodeDA()     { Name = "stSeld",   DataType   = TIec61850ModelCDC_DataTypeEnum.BOOLEAN       };
            OperateReceived = new TIec61850ModelCDC_NodeDA() { Name = "opRcvd",   DataType   = TIec61850ModelCDC_DataTypeEnum.BOOLEAN       };
            OperateOk   = new TIec61850ModelCDC_NodeDA()     { Name = "opOk",     DataType   = TIec61850ModelCDC_DataTypeEnum.BOOLEAN       };
            // tOpOk, like q, t and subQ, gets only a Name and no DataType here.
            OperateOkTimestamp = new TIec61850ModelCDC_NodeDA() { Name = "tOpOk"  };
            subEna      = new TIec61850ModelCDC_NodeDA()     { Name = "subEna",   DataType   = TIec61850ModelCDC_DataTypeEnum.BOOLEAN       };
            subVal      = new TIec61850ModelCDC_NodeDA()     { Name = "subVal",   DataType   = TIec61850ModelCDC_DataTypeEnum.ENUMERATED     };
            subQ        = new TIec61850ModelCDC_NodeDA()     { Name = "subQ"      };
            subID       = new TIec61850ModelCDC_NodeDA()     { Name = "subID",    DataType   = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            BlockingEnabled = new TIec61850ModelCDC_NodeDA() { Name = "blkEna",   DataType   = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            ctlModel    = new TIec61850ModelCDC_NodeDA()     { Name = "ctlModel", DataType   = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
            sboTimeout  = new TIec61850ModelCDC_NodeDA()     { Name = "sboTimeout", DataType   = TIec61850ModelCDC_DataTypeEnum.INT32U};
            sboClass    = new TIec61850ModelCDC_NodeDA()     { Name = "sboClass", DataType   = TIec61850ModelCDC_DataTypeEnum.ENUMERATED   };
            operTimeout = new TIec61850ModelCDC_NodeDA()     { Name = "operTimeout", DataType   = TIec61850ModelCDC_DataTypeEnum.INT32U};
            Description = new TIec61850ModelCDC_NodeDA()     { Name = "d",        DataType   = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING    };
            DescriptionUnicode = new TIec61850ModelCDC_NodeDA() { Name = "dU",    DataType   = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING    };
            CdcNamespace = new TIec61850ModelCDC_NodeDA()    { Name = "cdcNs",    DataType   = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING    };
            cdcName     = new TIec61850ModelCDC_NodeDA()     { Name = "cdcName",  DataType   = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING  };
            dataNs      = new TIec61850ModelCDC_NodeDA()     { Name = "dataNs",   DataType   = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING   };

            // There is a fixed order of 23 children, starting with origin. Every property created
            // above is added exactly once, so a position in Nodes always maps to the same
            // attribute whatever edition the model declares.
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

            // blkEna follows the substitution group and comes before the control-configuration
            // attributes ctlModel, sboTimeout, sboClass and operTimeout.
            this.Nodes.Add(BlockingEnabled);
            this.Nodes.Add(ctlModel);
            this.Nodes.Add(sboTimeout);
            this.Nodes.Add(sboClass);
            this.Nodes.Add(operTimeout);
            this.Nodes.Add(Description);
            this.Nodes.Add(DescriptionUnicode);
            this.Nodes.Add(CdcNamespace);
            this.Nodes.Add(cdcName);
            this.Nodes.Add(dataNs);
        }
    }
}
