/*
 * Builds the named attribute tree for one controllable data object whose value and substitute
 * value are ValWithTrans composites rather than plain attributes. Its limits are small integers:
 * INT8 for minVal and maxVal and INT8U for stepSize. The constructor creates the children, then
 * chooses between a first-edition set and a later-edition set based on the model's IEC 61850
 * Standart. The chosen children are added to the inherited Nodes collection, while every
 * constructed child also stays on its own property.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    /// <summary>
    /// Only [DataMember] members are written by DataContractSerializer, and none of the properties
    /// here are marked. They therefore serve the in-memory node tree, not serialization of this
    /// class.
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_ISC_Settings : TIec61850ModelCDC_NodeDO
    {
        public TIec61850ModelCDC_Originator_Settings origin { get; set; }
        public TIec61850ModelCDC_NodeDA ctlNum { get; set; }
        /// <summary>
        /// A composite built from the model and added in both edition branches, in the position a
        /// plain stVal would take.
        /// </summary>
        public TIec61850ModelCDC_ValWithTrans_Settings valWTr { get; set; }
        public TIec61850ModelCDC_NodeDA q { get; set; }
        public TIec61850ModelCDC_NodeDA t { get; set; }
        public TIec61850ModelCDC_NodeDA stSeld { get; set; }
        public TIec61850ModelCDC_NodeDA opRcvd { get; set; }
        public TIec61850ModelCDC_NodeDA opOk { get; set; }
        public TIec61850ModelCDC_NodeDA tOpOk { get; set; }
        public TIec61850ModelCDC_NodeDA subEna { get; set; }
        /// <summary>
        /// subVal shares the composite type of valWTr, so a substituted value has the same
        /// structure as the live one.
        /// </summary>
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
        /// model and model.Iec61850 must be non-null, because the edition test dereferences both. A
        /// null Standart is accepted.
        /// </summary>
        public TIec61850ModelCDC_ISC_Settings(Encm3V5Model model)
        {
            origin = new TIec61850ModelCDC_Originator_Settings(model) { Name = "origin" };
            ctlNum = new TIec61850ModelCDC_NodeDA() { Name = "ctlNum", DataType = TIec61850ModelCDC_DataTypeEnum.INT8U };
            // valWTr and subVal are separate instances, so changing one composite's contents does
            // not affect the other.
            valWTr = new TIec61850ModelCDC_ValWithTrans_Settings(model) { Name = "valWTr" };
            q = new TIec61850ModelCDC_NodeDA() { Name = "q" };
            t = new TIec61850ModelCDC_NodeDA() { Name = "t" };
            stSeld = new TIec61850ModelCDC_NodeDA() { Name = "stSeld", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            subEna = new TIec61850ModelCDC_NodeDA() { Name = "subEna", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            subVal = new TIec61850ModelCDC_ValWithTrans_Settings(model) { Name = "subVal" };
            subQ = new TIec61850ModelCDC_NodeDA() { Name = "subQ" };
            subID = new TIec61850ModelCDC_NodeDA() { Name = "subID", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            ctlModel = new TIec61850ModelCDC_NodeDA() { Name = "ctlModel", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
            sboTimeout = new TIec61850ModelCDC_NodeDA() { Name = "sboTimeout", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U };
            sboClass = new TIec61850ModelCDC_NodeDA() { Name = "sboClass", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
            // These limits are 8-bit, unlike the INT32 and INT32U limits of the other controllable
            // settings classes in this namespace.
            minVal = new TIec61850ModelCDC_NodeDA() { Name = "minVal", DataType = TIec61850ModelCDC_DataTypeEnum.INT8 };
            maxVal = new TIec61850ModelCDC_NodeDA() { Name = "maxVal", DataType = TIec61850ModelCDC_DataTypeEnum.INT8 };
            stepSize = new TIec61850ModelCDC_NodeDA() { Name = "stepSize", DataType = TIec61850ModelCDC_DataTypeEnum.INT8U };
            d = new TIec61850ModelCDC_NodeDA() { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dU = new TIec61850ModelCDC_NodeDA() { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
            cdcNs = new TIec61850ModelCDC_NodeDA() { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            cdcName = new TIec61850ModelCDC_NodeDA() { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dataNs = new TIec61850ModelCDC_NodeDA() { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            opRcvd = new TIec61850ModelCDC_NodeDA() { Name = "opRcvd", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            opOk = new TIec61850ModelCDC_NodeDA() { Name = "opOk", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            // tOpOk, q, t and subQ are left without a DataType and keep the NodeDA default.
            tOpOk = new TIec61850ModelCDC_NodeDA() { Name = "tOpOk" };
            blkEna = new TIec61850ModelCDC_NodeDA() { Name = "blkEna", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            operTimeout = new TIec61850ModelCDC_NodeDA() { Name = "operTimeout", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U };

            // Null Standart or Edition_1 selects the shorter set. Every other edition value falls
            // to the else branch.
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition_1)
            {
                // First-edition set of 20 children. origin, opRcvd, opOk, tOpOk, blkEna and
                // operTimeout are constructed above but are not added to Nodes in this branch.
                Nodes.Add(ctlNum);
                Nodes.Add(valWTr);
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
                Nodes.Add(stepSize);

                Nodes.Add(d);
                Nodes.Add(dU);
                Nodes.Add(cdcNs);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
            else
            {
                // Later-edition set of 25 children. It adds origin first, the operation flags
                // opRcvd, opOk and tOpOk after stSeld, and blkEna before ctlModel.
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

                Nodes.Add(ctlModel);
                Nodes.Add(sboTimeout);
                Nodes.Add(sboClass);

                Nodes.Add(minVal);
                Nodes.Add(maxVal);
                // operTimeout enters Nodes only in this branch, directly after maxVal.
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
