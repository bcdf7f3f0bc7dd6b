/*
 * Builds the child data-attribute tree for an APC data object: the constructor creates every child
 * with its Name and, for some, a fixed DataType, then adds to the inherited Nodes collection only
 * the subset for the model's standard edition. A null Standart or Edition_1 selects the first list
 * of 18 children; any other edition selects the second list of 29. Children left out of the chosen
 * list are still built and reachable through their properties, so every property is non-null right
 * after construction. The class carries DataContract, but none of these properties is marked as a
 * data member, so DataContract serialization does not write them.
 */
namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [System.Runtime.Serialization.DataContractAttribute()]
    public class TIec61850ModelCDC_APC_Settings : TIec61850ModelCDC_NodeDO
    {
        /// <summary>
        /// The SP_ and MX_ pairs are separate instances whose Name is the same ("setMag" or
        /// "origin"). The prefix exists only in the property name, so code matching children on
        /// Name alone sees two of each in the Edition 1 list.
        /// </summary>
        public TIec61850ModelCDC_AnalogueValue_Settings SP_setMag { get; set; }
        public TIec61850ModelCDC_Originator_Settings SP_origin { get; set; }
        public TIec61850ModelCDC_NodeDA SP_operTm { get; set; }
        public TIec61850ModelCDC_AnalogueValue_Settings MX_setMag { get; set; }
        public TIec61850ModelCDC_Originator_Settings MX_origin { get; set; }
        public TIec61850ModelCDC_NodeDA ctlNum { get; set; }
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

        /// <summary>
        /// model and its Iec61850 must be non-null, because the edition check dereferences both.
        /// model is also passed to each composite child's constructor: the analogue-value,
        /// originator, unit and scaled-value settings.
        /// </summary>
        public TIec61850ModelCDC_APC_Settings(Encs3mEXModel model)
        {
            // Every child is created before any is added, so both edition branches pick from the
            // same set of instances.
            SP_setMag = new TIec61850ModelCDC_AnalogueValue_Settings(model) { Name = "setMag" };
            SP_origin = new TIec61850ModelCDC_Originator_Settings(model) { Name = "origin" };
            SP_operTm = new TIec61850ModelCDC_NodeDA() { Name = "operTm" };

            MX_setMag = new TIec61850ModelCDC_AnalogueValue_Settings(model) { Name = "setMag" };
            MX_origin = new TIec61850ModelCDC_Originator_Settings(model) { Name = "origin" };
            q = new TIec61850ModelCDC_NodeDA() { Name = "q" };
            t = new TIec61850ModelCDC_NodeDA() { Name = "t" };

            ctlModel = new TIec61850ModelCDC_NodeDA() { Name = "ctlModel" };
            units = new TIec61850ModelCDC_Unit_Settings(model) { Name = "units" };
            sVC = new TIec61850ModelCDC_ScaledValueConfig_Settings(model) { Name = "sVC" };
            minVal = new TIec61850ModelCDC_AnalogueValue_Settings(model) { Name = "minVal" };
            maxVal = new TIec61850ModelCDC_AnalogueValue_Settings(model) { Name = "maxVal" };
            stepSize = new TIec61850ModelCDC_AnalogueValue_Settings(model) { Name = "stepSize" };

            // The description and namespace strings get explicit string types. Both lists end with
            // these five in the same order.
            d = new TIec61850ModelCDC_NodeDA() { Name = "d",DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dU = new TIec61850ModelCDC_NodeDA() { Name = "dU",DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
            cdcNs = new TIec61850ModelCDC_NodeDA() { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            cdcName = new TIec61850ModelCDC_NodeDA() { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dataNs = new TIec61850ModelCDC_NodeDA() { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

            // Every child created from here to the end of this block is added only by the
            // later-edition branch. The Edition 1 list never references any of them.
            ctlNum = new TIec61850ModelCDC_NodeDA() { Name = "ctlNum", DataType = TIec61850ModelCDC_DataTypeEnum.INT8U };
            mxVal = new TIec61850ModelCDC_AnalogueValue_Settings(model) { Name = "mxVal" };
            stSeld = new TIec61850ModelCDC_NodeDA() { Name = "stSeld", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            opRcvd = new TIec61850ModelCDC_NodeDA() { Name = "opRcvd", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            opOk = new TIec61850ModelCDC_NodeDA() { Name = "opOk", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            // tOpOk, subQ, sboClass and db, like q, t, SP_operTm and ctlModel above, get no
            // DataType here and keep whatever NodeDA defaults to.
            tOpOk = new TIec61850ModelCDC_NodeDA() { Name = "tOpOk" };
            subEna = new TIec61850ModelCDC_NodeDA() { Name = "subEna", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            subVal = new TIec61850ModelCDC_AnalogueValue_Settings(model) { Name = "subVal" };
            subQ = new TIec61850ModelCDC_NodeDA() { Name = "subQ" };
            subID = new TIec61850ModelCDC_NodeDA() { Name = "subID", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            blkEna = new TIec61850ModelCDC_NodeDA() { Name = "blkEna", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            sboTimeout = new TIec61850ModelCDC_NodeDA() { Name = "sboTimeout", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U };
            sboClass = new TIec61850ModelCDC_NodeDA() { Name = "sboClass" };
            db = new TIec61850ModelCDC_NodeDA() { Name = "db" };
            operTimeout = new TIec61850ModelCDC_NodeDA() { Name = "operTimeout", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U };

            // A missing standard is handled exactly like Edition_1. Any Edition value other than
            // Edition_1 falls through to the else branch, not only one particular later edition.
            if ((model.Iec61850.Standart == null) || (model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition_1))
            {
                // The Edition 1 layout is: both setMag/origin pairs plus SP_operTm, then q and t,
                // then ctlModel, units, sVC and the min/max/step values, then the strings. The
                // order of these Add calls is the order of the children in Nodes.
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
                // This layout adds every child except SP_setMag, SP_origin, SP_operTm and
                // MX_setMag. MX_origin leads and mxVal takes the value slot. The status,
                // substitution and blocking attributes are inserted before ctlModel. units moves
                // from right after ctlModel to between sboClass and db.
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
