/*
 * Builds the child data-attribute tree for a BSC data object. Every child is constructed up front
 * with its Name and, for most, a DataType; the children added to Nodes then depend on the model's
 * standard edition. A null Standart or Edition_1 adds 21 of the 27 children. Any other edition
 * adds 26: it gains origin, the operation flags, blkEna and operTimeout, but drops stepSize.
 * Unadded children stay reachable through their properties. None of these properties carries
 * DataMember, so DataContract serialization of the class does not write them.
 */
namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [System.Runtime.Serialization.DataContractAttribute()]
    public class TIec61850ModelCDC_BSC_Settings : TIec61850ModelCDC_NodeDO
    {
        public TIec61850ModelCDC_Originator_Settings origin { get; set; }
        public TIec61850ModelCDC_NodeDA ctlNum { get; set; }
        public TIec61850ModelCDC_ValWithTrans_Settings valWTr { get; set; }
        public TIec61850ModelCDC_NodeDA q { get; set; }
        public TIec61850ModelCDC_NodeDA t { get; set; }
        public TIec61850ModelCDC_NodeDA stSeld { get; set; }
        public TIec61850ModelCDC_NodeDA opRcvd { get; set; }
        public TIec61850ModelCDC_NodeDA opOk { get; set; }
        public TIec61850ModelCDC_NodeDA tOpOk { get; set; }
        public TIec61850ModelCDC_NodeDA subEna { get; set; }
        public TIec61850ModelCDC_ValWithTrans_Settings subVal { get; set; }
        public TIec61850ModelCDC_NodeDA subQ { get; set; }
        public TIec61850ModelCDC_NodeDA subID { get; set; }
        public TIec61850ModelCDC_NodeDA blkEna { get; set; }
        public TIec61850ModelCDC_NodeDA persistent { get; set; }
        public TIec61850ModelCDC_NodeDA ctlModel { get; set; }
        public TIec61850ModelCDC_NodeDA sboTimeout { get; set; }
        public TIec61850ModelCDC_NodeDA sboClass { get; set; }
        public TIec61850ModelCDC_NodeDA minVal { get; set; }
        public TIec61850ModelCDC_NodeDA maxVal { get; set; }
        public TIec61850ModelCDC_NodeDA stepSize { get; set; }
        public TIec61850ModelCDC_NodeDA operTimeout { get; set; }
        public TIec61850ModelCDC_NodeDA d { get; set; }
        public TIec61850ModelCDC_NodeDA dU { get; set; }
        public TIec61850ModelCDC_NodeDA cdcNs { get; set; }
        public TIec61850ModelCDC_NodeDA cdcName { get; set; }
        public TIec61850ModelCDC_NodeDA dataNs { get; set; }

        /// <summary>
        /// The edition check dereferences model.Iec61850, so both model and its Iec61850 must be
        /// non-null. model is also handed to the origin, valWTr and subVal constructors.
        /// </summary>
        public TIec61850ModelCDC_BSC_Settings(Encs3mEXModel model)
        {
            origin = new TIec61850ModelCDC_Originator_Settings(model) { Name = "origin" };
            // Unlike the APC children, ctlModel and sboClass are given ENUMERATED here, and ctlNum
            // is INT8U.
            ctlNum = new TIec61850ModelCDC_NodeDA() { Name = "ctlNum", DataType = TIec61850ModelCDC_DataTypeEnum.INT8U };
            valWTr = new TIec61850ModelCDC_ValWithTrans_Settings(model) { Name = "valWTr" };
            q = new TIec61850ModelCDC_NodeDA() { Name = "q" };
            t = new TIec61850ModelCDC_NodeDA() { Name = "t" };
            stSeld = new TIec61850ModelCDC_NodeDA() { Name = "stSeld", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            subEna = new TIec61850ModelCDC_NodeDA() { Name = "subEna", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            subVal = new TIec61850ModelCDC_ValWithTrans_Settings(model) { Name = "subVal" };
            subQ = new TIec61850ModelCDC_NodeDA() { Name = "subQ" };
            subID = new TIec61850ModelCDC_NodeDA() { Name = "subID", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            persistent = new TIec61850ModelCDC_NodeDA() { Name = "persistent", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            ctlModel = new TIec61850ModelCDC_NodeDA() { Name = "ctlModel", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
            sboTimeout = new TIec61850ModelCDC_NodeDA() { Name = "sboTimeout", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U };
            sboClass = new TIec61850ModelCDC_NodeDA() { Name = "sboClass", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
            // minVal and maxVal are typed INT8, while stepSize is left without a DataType.
            minVal = new TIec61850ModelCDC_NodeDA() { Name = "minVal", DataType = TIec61850ModelCDC_DataTypeEnum.INT8 };
            maxVal = new TIec61850ModelCDC_NodeDA() { Name = "maxVal", DataType = TIec61850ModelCDC_DataTypeEnum.INT8 };
            stepSize = new TIec61850ModelCDC_NodeDA() { Name = "stepSize" };
            d = new TIec61850ModelCDC_NodeDA() { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dU = new TIec61850ModelCDC_NodeDA() { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
            cdcNs = new TIec61850ModelCDC_NodeDA() { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            cdcName = new TIec61850ModelCDC_NodeDA() { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dataNs = new TIec61850ModelCDC_NodeDA() { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            // The five children created last are exactly the ones that only the later-edition list
            // adds. Creation order does not affect Nodes; only the Add sequence below does.
            opRcvd = new TIec61850ModelCDC_NodeDA() { Name = "opRcvd", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            opOk = new TIec61850ModelCDC_NodeDA() { Name = "opOk", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            tOpOk = new TIec61850ModelCDC_NodeDA() { Name = "tOpOk" };
            blkEna = new TIec61850ModelCDC_NodeDA() { Name = "blkEna", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            operTimeout = new TIec61850ModelCDC_NodeDA() { Name = "operTimeout", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U };

            // A missing standard is treated as Edition_1. Every other Edition value takes the else
            // branch.
            if ((model.Iec61850.Standart == null) || (model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition_1))
            {
                // The Edition 1 layout leaves out origin, opRcvd, opOk, tOpOk, blkEna and
                // operTimeout. It is the only layout that includes stepSize.
                Nodes.Add(ctlNum);
                Nodes.Add(valWTr);
                Nodes.Add(q);
                Nodes.Add(t);

                Nodes.Add(stSeld);
                Nodes.Add(subEna);
                Nodes.Add(subVal);
                Nodes.Add(subQ);
                Nodes.Add(subID);
                Nodes.Add(persistent);
                Nodes.Add(ctlModel);
                Nodes.Add(sboTimeout);
                Nodes.Add(sboClass);
                Nodes.Add(minVal);
                Nodes.Add(maxVal);
                Nodes.Add(stepSize);

                Nodes.Add(d);
                Nodes.Add(dU);
                Nodes.Add(cdcNs);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
            else
            {
                // origin is prepended here. opRcvd, opOk and tOpOk follow stSeld, blkEna follows
                // subID, and operTimeout follows maxVal.
                Nodes.Add(origin);
                Nodes.Add(ctlNum);
                Nodes.Add(valWTr);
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
                Nodes.Add(persistent);
                Nodes.Add(ctlModel);
                Nodes.Add(sboTimeout);
                Nodes.Add(sboClass);
                Nodes.Add(minVal);
                Nodes.Add(maxVal);
                // stepSize is not added in this branch. It still exists as a property but is
                // absent from Nodes for every edition other than Edition_1.
                Nodes.Add(operTimeout);


                Nodes.Add(d);
                Nodes.Add(dU);
                Nodes.Add(cdcNs);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
        }
    }
}
