/*
 * Builds the settings tree for a data object whose state value stVal is a signed 32-bit integer.
 * The constructor creates one descriptor per attribute, each holding the short attribute name and,
 * for most, a data type. It also builds nested originator and unit sub-objects from the same
 * model. It then reads the IEC 61850 edition from the model and appends to the inherited Nodes
 * collection either the edition 1 selection or the larger later-edition selection, in a fixed
 * sequence.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    using System.Runtime.Serialization;

    /// <summary>
    /// DataContractSerializer writes only members marked [DataMember], and none of the properties
    /// declared in this class carry it. A new property added here therefore stays out of the
    /// serialized form unless it is marked as well.
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_INC_Settings : TIec61850ModelCDC_NodeDO
    {
        /// <summary>
        /// Originator sub-object built from the model. It is created for every edition, but only
        /// the later-edition branch appends it to Nodes.
        /// </summary>
        public TIec61850ModelCDC_Originator_Settings origin { get; set; }

        public TIec61850ModelCDC_NodeDA ctlNum { get; set; }

        public TIec61850ModelCDC_NodeDA stVal { get; set; }

        /// <summary>
        /// Exposed under the short name q. Like t, subQ and tOpOk, it is created without a
        /// DataType, so it keeps whatever default the NodeDA constructor leaves.
        /// </summary>
        public TIec61850ModelCDC_NodeDA Quality { get; set; }

        public TIec61850ModelCDC_NodeDA Timestamp { get; set; }

        public TIec61850ModelCDC_NodeDA stSeld { get; set; }

        public TIec61850ModelCDC_NodeDA OperationReceived { get; set; }

        public TIec61850ModelCDC_NodeDA OperationOk { get; set; }

        public TIec61850ModelCDC_NodeDA OperationOkTimestamp { get; set; }

        public TIec61850ModelCDC_NodeDA subEna { get; set; }

        public TIec61850ModelCDC_NodeDA subVal { get; set; }

        public TIec61850ModelCDC_NodeDA subQ { get; set; }

        public TIec61850ModelCDC_NodeDA subID { get; set; }

        public TIec61850ModelCDC_NodeDA BlockEnabled { get; set; }

        public TIec61850ModelCDC_NodeDA ctlModel { get; set; }

        public TIec61850ModelCDC_NodeDA sboTimeout { get; set; }

        public TIec61850ModelCDC_NodeDA sboClass { get; set; }

        /// <summary>
        /// minVal and maxVal use the same signed INT32 type as stVal, while stepSize and
        /// operTimeout are unsigned INT32U, so a limit can be negative but a step cannot.
        /// </summary>
        public TIec61850ModelCDC_NodeDA minVal { get; set; }

        public TIec61850ModelCDC_NodeDA maxVal { get; set; }
        
        public TIec61850ModelCDC_NodeDA stepSize { get; set; }

        public TIec61850ModelCDC_NodeDA operTimeout { get; set; }

        /// <summary>
        /// Unit sub-object built from the model. Only the later-edition branch appends it, between
        /// operTimeout and d.
        /// </summary>
        public TIec61850ModelCDC_Unit_Settings units { get; set; }

        public TIec61850ModelCDC_NodeDA Description { get; set; }

        public TIec61850ModelCDC_NodeDA DescriptionUnicode { get; set; }

        public TIec61850ModelCDC_NodeDA CdcNamespace { get; set; }

        public TIec61850ModelCDC_NodeDA cdcName { get; set; }

        public TIec61850ModelCDC_NodeDA dataNs { get; set; }

        /// <summary>
        /// Every property is assigned before the edition test, so all of them are non-null after
        /// construction whatever the edition. Nodes receives only the subset chosen below, so code
        /// that walks Nodes rather than the properties will not see the later-edition attributes
        /// under Ed1.
        /// </summary>
        public TIec61850ModelCDC_INC_Settings(Encs3mV2Model model)
        {
            origin = new TIec61850ModelCDC_Originator_Settings(model) { Name = "origin" };

            ctlNum = new TIec61850ModelCDC_NodeDA() { Name = "ctlNum", DataType = TIec61850ModelCDC_DataTypeEnum.INT8U };

            stVal = new TIec61850ModelCDC_NodeDA() { Name = "stVal", DataType = TIec61850ModelCDC_DataTypeEnum.INT32 };

            Quality = new TIec61850ModelCDC_NodeDA() { Name = "q" };

            Timestamp = new TIec61850ModelCDC_NodeDA() { Name = "t" };

            stSeld = new TIec61850ModelCDC_NodeDA() { Name = "stSeld", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };

            subEna = new TIec61850ModelCDC_NodeDA() { Name = "subEna", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };

            subVal = new TIec61850ModelCDC_NodeDA() { Name = "subVal", DataType = TIec61850ModelCDC_DataTypeEnum.INT32 };

            subQ = new TIec61850ModelCDC_NodeDA() { Name = "subQ" };

            subID = new TIec61850ModelCDC_NodeDA() { Name = "subID", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

            ctlModel = new TIec61850ModelCDC_NodeDA() { Name = "ctlModel", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };

            sboTimeout = new TIec61850ModelCDC_NodeDA() { Name = "sboTimeout", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U };

            sboClass = new TIec61850ModelCDC_NodeDA() { Name = "sboClass", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };

            minVal = new TIec61850ModelCDC_NodeDA() { Name = "minVal", DataType = TIec61850ModelCDC_DataTypeEnum.INT32 };

            maxVal = new TIec61850ModelCDC_NodeDA() { Name = "maxVal", DataType = TIec61850ModelCDC_DataTypeEnum.INT32 };

            stepSize = new TIec61850ModelCDC_NodeDA() { Name = "stepSize", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U };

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

            units = new TIec61850ModelCDC_Unit_Settings(model) { Name = "units" };

            // A missing Standart is treated as Ed1, so a model without edition information gets
            // the smaller set. model and model.Iec61850 are dereferenced here and must not be
            // null. For example, Edition Ed1 yields 19 children and any other edition yields 27.
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == TIec61850ModelCDC_Edition.Ed1)
            {
                // The edition 1 selection leaves out origin, opRcvd, opOk, tOpOk, blkEna,
                // stepSize, operTimeout and units.
                Nodes.Add(ctlNum);
                Nodes.Add(stVal);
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
                Nodes.Add(Description);
                Nodes.Add(DescriptionUnicode);
                Nodes.Add(CdcNamespace);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
            else
            {
                // In the later-edition selection, origin comes first, the three operation
                // attributes follow stSeld and blkEna follows subID. stepSize, operTimeout and
                // units sit between maxVal and d.
                Nodes.Add(origin);
                Nodes.Add(ctlNum);
                Nodes.Add(stVal);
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
                Nodes.Add(stepSize);
                Nodes.Add(operTimeout);
                Nodes.Add(units);
                Nodes.Add(Description);
                Nodes.Add(DescriptionUnicode);
                Nodes.Add(CdcNamespace);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
        }
    }
}
