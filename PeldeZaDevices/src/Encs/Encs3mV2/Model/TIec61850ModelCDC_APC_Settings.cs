/*
 * Builds the child data-attribute tree for an APC control object in an Encs3mV2 IEC 61850 model.
 * The constructor first creates every candidate child, each carrying its attribute name and, for
 * some plain nodes, an explicit data type; composite children also receive the shared model. It
 * then reads the model's standard edition and adds only that edition's subset to the inherited
 * Nodes collection, in a fixed order. A missing standard counts as Edition 1, so the Ed1 layout is
 * the fallback.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    /// <summary>
    /// With [DataContract], only members marked [DataMember] take part in data-contract
    /// serialization, and none of the properties declared here carry that mark, so they are not
    /// written under their own names.
    /// </summary>
    [DataContract()]
    public class TIec61850ModelCDC_APC_Settings : TIec61850ModelCDC_NodeDO
    {
        #region CDC Settings
        /// <summary>
        /// The SP_ and MX_ prefixes exist only on the property names. The Name each child receives
        /// is the bare attribute name, so the Ed1 layout holds two children named setMag and two
        /// named origin, told apart only by position: the SP pair comes first, then the MX pair.
        /// </summary>
        public TIec61850ModelCDC_AnalogueValue_Settings SP_setMag { get; set; }
        public TIec61850ModelCDC_Originator_Settings SP_origin { get; set; }

        /// <summary>
        /// SP_setMag, SP_origin and this operTm node are added only in the Ed1 branch. In Edition 2
        /// they are still constructed and reachable through their properties, but they are not
        /// children in Nodes.
        /// </summary>
        public TIec61850ModelCDC_NodeDA SP_operTm { get; set; }

        public TIec61850ModelCDC_AnalogueValue_Settings MX_setMag { get; set; }
        public TIec61850ModelCDC_Originator_Settings MX_origin { get; set; }
        /// <summary>
        /// ctlNum, mxVal, stSeld, opRcvd, opOk, tOpOk, subEna, subVal, subQ, subID, blkEna,
        /// sboTimeout, sboClass, db and operTimeout appear only in the Edition 2 layout. MX_origin
        /// is the one originator both layouts share.
        /// </summary>
        public TIec61850ModelCDC_NodeDA ctlNum { get; set; }

        /// <summary>
        /// mxVal is the analogue-value child used in the Edition 2 layout, while MX_setMag is added
        /// only in Ed1.
        /// </summary>
        public TIec61850ModelCDC_AnalogueValue_Settings mxVal { get; set; }

        public TIec61850ModelCDC_NodeDA q { get; set; }

        public TIec61850ModelCDC_NodeDA t { get; set; }

        public TIec61850ModelCDC_NodeDA stSeld { get; set; }

        public TIec61850ModelCDC_NodeDA opRcvd { get; set; }

        public TIec61850ModelCDC_NodeDA opOk { get; set; }

        public TIec61850ModelCDC_NodeDA tOpOk { get; set; }

        public TIec61850ModelCDC_NodeDA subEna { get; set; }

        public TIec61850ModelCDC_AnalogueValue_Settings subVal { get; set; }

        public TIec61850ModelCDC_NodeDA subQ { get; set; }

        public TIec61850ModelCDC_NodeDA subID { get; set; }

        public TIec61850ModelCDC_NodeDA blkEna { get; set; }

        public TIec61850ModelCDC_NodeDA ctlModel { get; set; }

        public TIec61850ModelCDC_NodeDA sboTimeout { get; set; }

        public TIec61850ModelCDC_NodeDA sboClass { get; set; }
        public TIec61850ModelCDC_Unit_Settings units { get; set; }

        public TIec61850ModelCDC_NodeDA db { get; set; }

        public TIec61850ModelCDC_ScaledValueConfig_Settings sVC { get; set; }

        public TIec61850ModelCDC_AnalogueValue_Settings minVal { get; set; }

        public TIec61850ModelCDC_AnalogueValue_Settings maxVal { get; set; }

        public TIec61850ModelCDC_AnalogueValue_Settings stepSize { get; set; }

        public TIec61850ModelCDC_NodeDA operTimeout { get; set; }

        public TIec61850ModelCDC_NodeDA d { get; set; }

        public TIec61850ModelCDC_NodeDA dU { get; set; }

        public TIec61850ModelCDC_NodeDA cdcNs { get; set; }

        public TIec61850ModelCDC_NodeDA cdcName { get; set; }

        public TIec61850ModelCDC_NodeDA dataNs { get; set; }
        #endregion

        /// <summary>
        /// model and model.Iec61850 must be non-null, because the edition test dereferences both.
        /// Every property is assigned before the branch, so each one is non-null afterwards,
        /// whichever edition is chosen.
        /// </summary>
        public TIec61850ModelCDC_APC_Settings(Encs3mV2Model model)
        {
            // Composite children (analogue value, originator, unit, scaled-value config) take the
            // model, while plain NodeDA children are built without it. A plain child given no
            // DataType keeps whatever NodeDA sets by default.
            SP_setMag = new TIec61850ModelCDC_AnalogueValue_Settings(model) { Name = "setMag" };
            SP_origin = new TIec61850ModelCDC_Originator_Settings(model) { Name = "origin" };
            SP_operTm = new TIec61850ModelCDC_NodeDA { Name = "operTm" };

            MX_setMag = new TIec61850ModelCDC_AnalogueValue_Settings(model) { Name = "setMag" };
            MX_origin = new TIec61850ModelCDC_Originator_Settings(model) { Name = "origin" };
            // Only some plain children get an explicit DataType: ctlNum as INT8U, the boolean
            // flags, the INT32U timeouts and the string descriptors. q, t, tOpOk, subQ, ctlModel,
            // sboClass and db are left untyped here.
            ctlNum = new TIec61850ModelCDC_NodeDA { Name = "ctlNum", DataType = TIec61850ModelCDC_DataTypeEnum.INT8U };
            mxVal = new TIec61850ModelCDC_AnalogueValue_Settings(model) { Name = "mxVal" };
            q = new TIec61850ModelCDC_NodeDA { Name = "q" };
            t = new TIec61850ModelCDC_NodeDA { Name = "t" };
            stSeld = new TIec61850ModelCDC_NodeDA { Name = "stSeld", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            opRcvd = new TIec61850ModelCDC_NodeDA { Name = "opRcvd", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            opOk = new TIec61850ModelCDC_NodeDA { Name = "opOk", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            tOpOk = new TIec61850ModelCDC_NodeDA { Name = "tOpOk" };
            subEna = new TIec61850ModelCDC_NodeDA { Name = "subEna", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            subVal = new TIec61850ModelCDC_AnalogueValue_Settings(model) { Name = "subVal" };
            subQ = new TIec61850ModelCDC_NodeDA { Name = "subQ" };
            subID = new TIec61850ModelCDC_NodeDA { Name = "subID", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            blkEna = new TIec61850ModelCDC_NodeDA { Name = "blkEna", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            ctlModel = new TIec61850ModelCDC_NodeDA { Name = "ctlModel" };
            sboTimeout = new TIec61850ModelCDC_NodeDA { Name = "sboTimeout", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U };
            sboClass = new TIec61850ModelCDC_NodeDA { Name = "sboClass" };
            units = new TIec61850ModelCDC_Unit_Settings(model) { Name = "units" };
            db = new TIec61850ModelCDC_NodeDA { Name = "db" };
            sVC = new TIec61850ModelCDC_ScaledValueConfig_Settings(model) { Name = "sVC" };
            minVal = new TIec61850ModelCDC_AnalogueValue_Settings(model) { Name = "minVal" };
            maxVal = new TIec61850ModelCDC_AnalogueValue_Settings(model) { Name = "maxVal" };
            stepSize = new TIec61850ModelCDC_AnalogueValue_Settings(model) { Name = "stepSize" };
            operTimeout = new TIec61850ModelCDC_NodeDA { Name = "operTimeout", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U };
            d = new TIec61850ModelCDC_NodeDA { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dU = new TIec61850ModelCDC_NodeDA { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
            cdcNs = new TIec61850ModelCDC_NodeDA { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            cdcName = new TIec61850ModelCDC_NodeDA { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dataNs = new TIec61850ModelCDC_NodeDA { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            // A null Standart falls into this branch, so a model with no standard produces the
            // 18-child Edition 1 layout. Any edition value other than Ed1 produces the 29-child
            // layout in the else branch.
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == E61850EditionEnum.Ed1)
            {
                // The order of these Add calls is the order the children enter Nodes, so
                // reordering them changes the child order.
                Nodes.Add(SP_setMag);
                Nodes.Add(SP_origin);
                Nodes.Add(SP_operTm);
                Nodes.Add(MX_setMag);
                Nodes.Add(MX_origin);
                Nodes.Add(q);
                Nodes.Add(t);
                Nodes.Add(ctlModel);
                Nodes.Add(units);
                Nodes.Add(sVC);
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
                // The Edition 2 layout starts at MX_origin and leaves out every SP_ child and
                // MX_setMag.
                Nodes.Add(MX_origin);
                Nodes.Add(ctlNum);
                Nodes.Add(mxVal);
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
                Nodes.Add(units);
                Nodes.Add(db);
                Nodes.Add(sVC);
                Nodes.Add(minVal);
                Nodes.Add(maxVal);
                Nodes.Add(stepSize);
                // operTimeout follows stepSize. The descriptive attributes d, dU, cdcNs, cdcName
                // and dataNs close both layouts in the same order.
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
