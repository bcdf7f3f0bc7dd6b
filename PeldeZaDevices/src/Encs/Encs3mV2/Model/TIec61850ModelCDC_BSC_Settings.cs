/*
 * Builds the child attribute tree for a BSC control object of the Encs3mV2 IEC 61850 model. All
 * candidate children are created first with their names and, for most plain nodes, an explicit
 * data type; the originator and value-with-transient composites also receive the shared model. The
 * model's standard edition then chooses which children go into the inherited Nodes collection and
 * in what order, with a missing standard handled as Edition 1.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    /// <summary>
    /// With [DataContract], only [DataMember] members are serialized by a data-contract serializer,
    /// and this class declares none of its own.
    /// </summary>
    [DataContract()]
    public class TIec61850ModelCDC_BSC_Settings : TIec61850ModelCDC_NodeDO
    {
        #region CDC Settings
        /// <summary>
        /// origin is built for both editions but added to Nodes only in the Edition 2 branch, so
        /// the Ed1 layout begins at ctlNum with no originator child.
        /// </summary>
        public TIec61850ModelCDC_Originator_Settings origin { get; set; }
        public TIec61850ModelCDC_NodeDA ctlNum { get; set; }
        /// <summary>
        /// valWTr and subVal share the same composite type and both take the model. Both are added
        /// in either edition.
        /// </summary>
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
        /// <summary>
        /// persistent appears in both layouts. It comes after subID in Ed1, and after blkEna in
        /// Edition 2.
        /// </summary>
        public TIec61850ModelCDC_NodeDA persistent { get; set; }

        public TIec61850ModelCDC_NodeDA ctlModel { get; set; }

        public TIec61850ModelCDC_NodeDA sboTimeout { get; set; }

        public TIec61850ModelCDC_NodeDA sboClass { get; set; }

        /// <summary>
        /// minVal and maxVal are typed INT8, a signed byte range of -128 to 127, while stepSize
        /// gets no DataType. stepSize is added only in Ed1, and operTimeout only in Edition 2.
        /// </summary>
        public TIec61850ModelCDC_NodeDA minVal { get; set; }
        public TIec61850ModelCDC_NodeDA maxVal { get; set; }
        public TIec61850ModelCDC_NodeDA stepSize { get; set; }
        public TIec61850ModelCDC_NodeDA operTimeout { get; set; }
        public TIec61850ModelCDC_NodeDA d { get; set; }

        public TIec61850ModelCDC_NodeDA dU { get; set; }

        public TIec61850ModelCDC_NodeDA cdcNs { get; set; }

        public TIec61850ModelCDC_NodeDA cdcName { get; set; }

        public TIec61850ModelCDC_NodeDA dataNs { get; set; }
        #endregion

        /// <summary>
        /// model and model.Iec61850 must be non-null for the edition check. Every property is
        /// assigned first, so all are non-null after construction, including those the chosen
        /// layout leaves out of Nodes.
        /// </summary>
        public TIec61850ModelCDC_BSC_Settings(Encs3mV2Model model)
        {
            origin = new TIec61850ModelCDC_Originator_Settings(model) { Name = "origin" };
            ctlNum = new TIec61850ModelCDC_NodeDA { Name = "ctlNum", DataType = TIec61850ModelCDC_DataTypeEnum.INT8U };
            valWTr = new TIec61850ModelCDC_ValWithTrans_Settings(model) { Name = "valWTr" };
            q = new TIec61850ModelCDC_NodeDA { Name = "q" };
            t = new TIec61850ModelCDC_NodeDA { Name = "t" };
            stSeld = new TIec61850ModelCDC_NodeDA { Name = "stSeld", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            subEna = new TIec61850ModelCDC_NodeDA { Name = "subEna", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            subVal = new TIec61850ModelCDC_ValWithTrans_Settings(model) { Name = "subVal" };
            subQ = new TIec61850ModelCDC_NodeDA { Name = "subQ" };
            subID = new TIec61850ModelCDC_NodeDA { Name = "subID", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            persistent = new TIec61850ModelCDC_NodeDA { Name = "persistent", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            ctlModel = new TIec61850ModelCDC_NodeDA { Name = "ctlModel", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
            sboTimeout = new TIec61850ModelCDC_NodeDA { Name = "sboTimeout", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U };
            sboClass = new TIec61850ModelCDC_NodeDA { Name = "sboClass", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
            minVal = new TIec61850ModelCDC_NodeDA { Name = "minVal", DataType = TIec61850ModelCDC_DataTypeEnum.INT8 };
            maxVal = new TIec61850ModelCDC_NodeDA { Name = "maxVal", DataType = TIec61850ModelCDC_DataTypeEnum.INT8 };
            stepSize = new TIec61850ModelCDC_NodeDA { Name = "stepSize" };
            d = new TIec61850ModelCDC_NodeDA { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dU = new TIec61850ModelCDC_NodeDA { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
            cdcNs = new TIec61850ModelCDC_NodeDA { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            cdcName = new TIec61850ModelCDC_NodeDA { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dataNs = new TIec61850ModelCDC_NodeDA { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            // opRcvd, opOk, tOpOk, blkEna and operTimeout are created after the shared children
            // and, together with origin, are used only by the Edition 2 branch.
            opRcvd = new TIec61850ModelCDC_NodeDA { Name = "opRcvd", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            opOk = new TIec61850ModelCDC_NodeDA { Name = "opOk", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            tOpOk = new TIec61850ModelCDC_NodeDA { Name = "tOpOk" };
            blkEna = new TIec61850ModelCDC_NodeDA { Name = "blkEna", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            operTimeout = new TIec61850ModelCDC_NodeDA { Name = "operTimeout", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U };
            // A null Standart or Ed1 selects the 21-child layout. Any other edition gives the
            // 26-child layout.
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == E61850EditionEnum.Ed1)
            {
                // Ed1 order: ctlNum and valWTr lead, persistent sits between subID and ctlModel,
                // and stepSize follows maxVal.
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
                // Edition 2 puts origin first, inserts opRcvd, opOk and tOpOk after stSeld, and
                // places blkEna just before persistent.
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
                // operTimeout takes the position stepSize holds in Ed1, between maxVal and the
                // descriptive strings d, dU, cdcNs, cdcName and dataNs.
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
