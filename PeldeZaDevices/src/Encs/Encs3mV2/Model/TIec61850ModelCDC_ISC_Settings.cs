/*
 * Builds the settings tree for a data object whose value and substitution value are not plain
 * attributes. Both are nested sub-objects of the ValWithTrans settings type, built from the model,
 * and the limits and step use 8-bit types. The constructor creates every descriptor and sub-object
 * first. It then checks the model's IEC 61850 edition and appends either the edition 1 selection
 * or the later-edition selection to the inherited Nodes collection, in a fixed sequence. Only that
 * edition test decides which children appear.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    using System.Runtime.Serialization;

    /// <summary>
    /// No property declared here is marked [DataMember], so DataContractSerializer leaves all of
    /// them out. Mark any new property that must survive serialization.
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_ISC_Settings : TIec61850ModelCDC_NodeDO
    {
        /// <summary>
        /// Originator sub-object built from the model. It is present in Nodes only when Standart is
        /// set and its edition is not Ed1.
        /// </summary>
        public TIec61850ModelCDC_Originator_Settings origin { get; set; }

        public TIec61850ModelCDC_NodeDA ctlNum { get; set; }

        /// <summary>
        /// Holds the state in place of a plain stVal attribute. It is a composite built from the
        /// model and is appended right after ctlNum in both selections.
        /// </summary>
        public TIec61850ModelCDC_ValWithTrans_Settings valWTr { get; set; }

        /// <summary>
        /// Named q. It is created without a DataType, as are t, subQ and tOpOk.
        /// </summary>
        public TIec61850ModelCDC_NodeDA Quality { get; set; }

        public TIec61850ModelCDC_NodeDA Timestamp { get; set; }

        public TIec61850ModelCDC_NodeDA stSeld { get; set; }

        public TIec61850ModelCDC_NodeDA OperationReceived { get; set; }

        public TIec61850ModelCDC_NodeDA OperationOk { get; set; }

        public TIec61850ModelCDC_NodeDA OperationOkTimestamp { get; set; }

        public TIec61850ModelCDC_NodeDA subEna { get; set; }

        /// <summary>
        /// Uses the same composite type as valWTr, so a substituted value has the same shape as the
        /// state it replaces. It is appended after subEna in both selections.
        /// </summary>
        public TIec61850ModelCDC_ValWithTrans_Settings subVal { get; set; }

        public TIec61850ModelCDC_NodeDA subQ { get; set; }

        public TIec61850ModelCDC_NodeDA subID { get; set; }

        public TIec61850ModelCDC_NodeDA BlockEnabled { get; set; }

        public TIec61850ModelCDC_NodeDA persistent { get; set; }

        public TIec61850ModelCDC_NodeDA ctlModel { get; set; }

        public TIec61850ModelCDC_NodeDA sboTimeout { get; set; }

        public TIec61850ModelCDC_NodeDA sboClass { get; set; }

        public TIec61850ModelCDC_NodeDA minVal { get; set; }

        public TIec61850ModelCDC_NodeDA maxVal { get; set; }

        public TIec61850ModelCDC_NodeDA stepSize { get; set; }

        public TIec61850ModelCDC_NodeDA operTimeout { get; set; }

        public TIec61850ModelCDC_NodeDA Description { get; set; }

        public TIec61850ModelCDC_NodeDA DescriptionUnicode { get; set; }

        public TIec61850ModelCDC_NodeDA CdcNamespace { get; set; }

        public TIec61850ModelCDC_NodeDA cdcName { get; set; }

        public TIec61850ModelCDC_NodeDA dataNs { get; set; }

        /// <summary>
        /// All descriptors and sub-objects are created before the edition test. The edition
        /// therefore decides only which of them go into Nodes, not which properties get set.
        /// </summary>
        public TIec61850ModelCDC_ISC_Settings(Encs3mV2Model model)
        {
            origin = new TIec61850ModelCDC_Originator_Settings(model) { Name = "origin" };

            ctlNum = new TIec61850ModelCDC_NodeDA() { Name = "ctlNum", DataType = TIec61850ModelCDC_DataTypeEnum.INT8U };

            valWTr = new TIec61850ModelCDC_ValWithTrans_Settings(model){ Name = "valWTr" };

            Quality = new TIec61850ModelCDC_NodeDA() { Name = "q" };

            Timestamp = new TIec61850ModelCDC_NodeDA() { Name = "t" };

            stSeld = new TIec61850ModelCDC_NodeDA() { Name = "stSeld", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };

            subEna = new TIec61850ModelCDC_NodeDA() { Name = "subEna", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };

            subVal = new TIec61850ModelCDC_ValWithTrans_Settings(model) { Name = "subVal" };

            subQ = new TIec61850ModelCDC_NodeDA() { Name = "subQ" };

            subID = new TIec61850ModelCDC_NodeDA() { Name = "subID", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

            ctlModel = new TIec61850ModelCDC_NodeDA() { Name = "ctlModel", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };

            sboTimeout = new TIec61850ModelCDC_NodeDA() { Name = "sboTimeout", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U };

            sboClass = new TIec61850ModelCDC_NodeDA() { Name = "sboClass", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };

            // minVal and maxVal are signed INT8 here and stepSize is unsigned INT8U. These are
            // narrower than the 32-bit types the integer-state settings use for the same
            // attributes.
            minVal = new TIec61850ModelCDC_NodeDA() { Name = "minVal", DataType = TIec61850ModelCDC_DataTypeEnum.INT8 };

            maxVal = new TIec61850ModelCDC_NodeDA() { Name = "maxVal", DataType = TIec61850ModelCDC_DataTypeEnum.INT8 };

            stepSize = new TIec61850ModelCDC_NodeDA() { Name = "stepSize", DataType = TIec61850ModelCDC_DataTypeEnum.INT8U };


            Description = new TIec61850ModelCDC_NodeDA() { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

            DescriptionUnicode = new TIec61850ModelCDC_NodeDA() { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };

            CdcNamespace = new TIec61850ModelCDC_NodeDA() { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

            cdcName = new TIec61850ModelCDC_NodeDA() { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

            dataNs = new TIec61850ModelCDC_NodeDA() { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

            OperationReceived = new TIec61850ModelCDC_NodeDA() { Name = "opRcvd", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };

            OperationOk = new TIec61850ModelCDC_NodeDA() { Name = "opOk", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };

            OperationOkTimestamp = new TIec61850ModelCDC_NodeDA() { Name = "tOpOk" };

            BlockEnabled = new TIec61850ModelCDC_NodeDA() { Name = "blkEna", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };

            operTimeout = new TIec61850ModelCDC_NodeDA() { Name = "operTimeout", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U };

            // A null Standart counts as Ed1, and model.Iec61850 must be non-null at this point
            // because it is dereferenced. For example, Edition Ed1 gives 20 children and any other
            // edition gives 25.
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == TIec61850ModelCDC_Edition.Ed1)
            {
                // The edition 1 selection has no origin, operation attributes, blkEna or
                // operTimeout.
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
                // In the later-edition selection, origin comes first and opRcvd, opOk and tOpOk
                // follow stSeld. blkEna follows subID, and operTimeout follows maxVal.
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
