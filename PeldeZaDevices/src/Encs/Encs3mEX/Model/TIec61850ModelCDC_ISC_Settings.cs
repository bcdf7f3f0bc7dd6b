using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// Status and control for a single point with transient state indication Class
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_ISC_Settings : TIec61850ModelCDC_NodeDO
    {

        #region Data Atributes
        public TIec61850ModelCDC_Originator_Settings origin { get; set; }    //0..1 Originator
        public TIec61850ModelCDC_NodeDA ctlNum { get; set; }  //1 INT8U    Sequence number 0-255
        public TIec61850ModelCDC_ValWithTrans_Settings valWTr { get; set; }  //1 Optional behaviour for Val
        public TIec61850ModelCDC_NodeDA Quality { get; set; }  //1 Q
        public TIec61850ModelCDC_NodeDA Timestamp { get; set; }  //1 Timestamp    Marks the time when a command has been issued
        public TIec61850ModelCDC_NodeDA stSeld { get; set; }  //1 BOOLEAN    Optional: Select state
        public TIec61850ModelCDC_NodeDA OperationReceived { get; set; }  //O BOOLEAN Optional functionality: Command received state
        public TIec61850ModelCDC_NodeDA OperationOk { get; set; }  //O BOOLEAN Optional functionality: Command succeeded state
        public TIec61850ModelCDC_NodeDA OperationOkTimestamp { get; set; }  //O Optional functionality:    Timestamp of command
        public TIec61850ModelCDC_NodeDA subEna { get; set; }  //O BOOLEAN    Substitution Boolean
        public TIec61850ModelCDC_ValWithTrans_Settings subVal { get; set; }  //O Optional Optional functionality: Substitution Value
        public TIec61850ModelCDC_NodeDA subQ { get; set; }  //O Optional Substitution quality information
        public TIec61850ModelCDC_NodeDA subID { get; set; }  //O VISIBLE STRING Substitution originator identification
        public TIec61850ModelCDC_NodeDA BlockEnabled { get; set; }  //O BOOLEAN    Block For DO-Operate 
        /// <summary>
        /// This property is never assigned in the constructor, so it stays null unless set
        /// elsewhere.
        /// </summary>
        public TIec61850ModelCDC_NodeDA persistent { get; set; }

      
        #endregion
        #region Others Atributes
        public TIec61850ModelCDC_NodeDA ctlModel { get; set; }  //1 CtlModels[1] control mode
        public TIec61850ModelCDC_NodeDA sboTimeout {get;set;}
        public TIec61850ModelCDC_NodeDA sboClass { get; set; }
        public TIec61850ModelCDC_NodeDA minVal { get; set; } // Note 4    INT8    Minimum Value
        public TIec61850ModelCDC_NodeDA maxVal { get; set; } // Note 4    INT8    Maximum Value
        public TIec61850ModelCDC_NodeDA stepSize { get; set; } // Note 4    INT8U    Step size
        public TIec61850ModelCDC_NodeDA operTimeout { get; set; } // O    INT32U    Operation timeout

        public TIec61850ModelCDC_NodeDA Description { get; set; }      //0..1 VISIBLE STRING255 Description
        public TIec61850ModelCDC_NodeDA DescriptionUnicode { get; set; }     //0..1 UNICODE STRING255 Description Un
        public TIec61850ModelCDC_NodeDA CdcNamespace { get; set; }  //0..1 VISIBLE STRING255 CDC specific namespace tag
        public TIec61850ModelCDC_NodeDA cdcName { get; set; }//0..1 VISIBLE STRING255 Inherited from CDC definition
        public TIec61850ModelCDC_NodeDA dataNs { get; set; } //0..1 VISIBLE STRING255 Data Namespace tag used for private extension
        #endregion

        /// <summary>
        /// Builds every attribute object, then lists a subset in Nodes according to the selected
        /// standard edition. The model must have Iec61850 set, because its Standart property is
        /// read without a null check on Iec61850.
        /// </summary>
        public TIec61850ModelCDC_ISC_Settings(Encs3mEXModel model)
            : base()
        {
            // origin, valWTr and subVal are composite attributes built from the model, not plain
            // leaves like the NodeDA entries.
            origin = new TIec61850ModelCDC_Originator_Settings(model) { Name="origin"};    //0..1 Originator
            ctlNum = new TIec61850ModelCDC_NodeDA() { Name = "ctlNum", DataType = TIec61850ModelCDC_DataTypeEnum.INT8U };  //1 INT8U    Sequence number 0-255
            valWTr = new TIec61850ModelCDC_ValWithTrans_Settings(model) { Name = "valWTr" };  //1 Optional behaviour for Val
            // The short names q and t are the names the attributes carry in Nodes, while the
            // property names stay long.
            Quality = new TIec61850ModelCDC_NodeDA() { Name = "q" };  //1 Q
            Timestamp = new TIec61850ModelCDC_NodeDA()  { Name = "t" };  //1 Timestamp    Marks the time when a command has been issued
            stSeld = new TIec61850ModelCDC_NodeDA() { Name = "stSeld", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };  //1 BOOLEAN    Optional: Select state
            subEna = new TIec61850ModelCDC_NodeDA() { Name = "subEna", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };  //O BOOLEAN    Substitution Boolean
            subVal = new TIec61850ModelCDC_ValWithTrans_Settings(model) { Name = "subVal" };  //O Optional Optional functionality: Substitution Value
            subQ = new TIec61850ModelCDC_NodeDA() { Name = "subQ" };  //O Optional Substitution quality information
            subID = new TIec61850ModelCDC_NodeDA() { Name = "subID", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };  //O VISIBLE STRING Substitution originator identification

            ctlModel = new TIec61850ModelCDC_NodeDA() { Name = "ctlModel", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };  //1 CtlModels[1] control mode
            sboTimeout = new TIec61850ModelCDC_NodeDA() { Name = "sboTimeout", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U };
            sboClass = new TIec61850ModelCDC_NodeDA() { Name = "sboClass", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
            minVal = new TIec61850ModelCDC_NodeDA() { Name = "minVal", DataType = TIec61850ModelCDC_DataTypeEnum.INT8  }; // Note 4    INT8    Minimum Value
            maxVal = new TIec61850ModelCDC_NodeDA() { Name = "maxVal", DataType = TIec61850ModelCDC_DataTypeEnum.INT8  }; // Note 4    INT8    Maximum Value
            stepSize = new TIec61850ModelCDC_NodeDA() { Name = "stepSize", DataType = TIec61850ModelCDC_DataTypeEnum.INT8U  }; // Note 4    INT8U    Step size

            Description = new TIec61850ModelCDC_NodeDA() { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };      //0..1 VISIBLE STRING255 Description
            DescriptionUnicode = new TIec61850ModelCDC_NodeDA() { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };     //0..1 UNICODE STRING255 Description Un
            CdcNamespace = new TIec61850ModelCDC_NodeDA() { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };  //0..1 VISIBLE STRING255 CDC specific namespace tag
            cdcName = new TIec61850ModelCDC_NodeDA() { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };//0..1 VISIBLE STRING255 Inherited from CDC definition
            dataNs = new TIec61850ModelCDC_NodeDA() { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING }; //0..1 VISIBLE STRING255 Data Namespace tag used for private extension
            
            OperationReceived=new TIec61850ModelCDC_NodeDA(){Name = "opRcvd", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN};
            OperationOk =new TIec61850ModelCDC_NodeDA(){Name = "opOk", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN};
            // No DataType is set here, unlike the boolean flags beside it.
            OperationOkTimestamp=new TIec61850ModelCDC_NodeDA(){Name = "tOpOk"};
            
            BlockEnabled =new TIec61850ModelCDC_NodeDA(){Name = "blkEna", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN};

            operTimeout =new TIec61850ModelCDC_NodeDA(){Name = "operTimeout", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U};

            // A missing standard selection is treated like Edition 1, so both branches must
            // stay in step with that default. Every attribute is always created above; only this
            // branch decides which ones join Nodes, and the order of the Add calls is the order
            // the attributes take in the data object.
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition_1)
            {
                // This edition leaves out origin, opRcvd, opOk, tOpOk, blkEna and operTimeout, and
                // it keeps stepSize. Those objects still exist on the properties but are never
                // listed in Nodes.
                Nodes.Add(ctlNum);
                Nodes.Add(valWTr);
                Nodes.Add(Quality);
                Nodes.Add(Timestamp);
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
                Nodes.Add(stepSize);
                Nodes.Add(Description);
                Nodes.Add(DescriptionUnicode);
                Nodes.Add(CdcNamespace);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
            else
            {
                // The other edition puts origin first, inserts the operation feedback attributes
                // after stSeld and blkEna after subID, and lists operTimeout where stepSize stood.
                // So the two lists differ in length as well as in order, 20 against 25 entries.
                Nodes.Add(origin);
                Nodes.Add(ctlNum);
                Nodes.Add(valWTr);
                Nodes.Add(Quality);
                Nodes.Add(Timestamp);
                Nodes.Add(stSeld);
                Nodes.Add(OperationReceived);
                Nodes.Add(OperationOk);
                Nodes.Add(OperationOkTimestamp);
                Nodes.Add(subEna);
                Nodes.Add(subVal);
                Nodes.Add(subQ);
                Nodes.Add(subID);
                Nodes.Add(BlockEnabled);
                Nodes.Add(ctlModel);
                Nodes.Add(sboTimeout);
                Nodes.Add(sboClass);
                Nodes.Add(minVal);
                Nodes.Add(maxVal);
                Nodes.Add(operTimeout);
                Nodes.Add(Description);
                Nodes.Add(DescriptionUnicode);
                Nodes.Add(CdcNamespace);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
        }
    }
}
