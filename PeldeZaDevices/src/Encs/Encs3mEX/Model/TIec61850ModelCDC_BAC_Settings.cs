/*
 * Builds a fixed tree of 30 named child nodes that describe control settings. The constructor
 * creates each child, sets its Name and, for most leaves, a DataType, then appends every child to
 * the inherited Nodes collection. Eight children are subtrees whose constructors receive the same
 * model object. The other 22 are NodeDA leaves built without it. Each child is reachable both
 * through its own property and through Nodes, and only the constructor links the two. No value is
 * checked here; the class fixes only names, types and child order.
 */
using PeldeZa.Devices.Encs.Encs3mEX.Model;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// Settings tree for a binary step control. Four members are full AnalogueValue_Settings
    /// subtrees and one is a ScaledValueConfig_Settings subtree, so this node nests deeper than the
    /// ENC settings.
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_BAC_Settings : TIec61850ModelCDC_NodeDO
    {
        /// <summary>
        /// Each property holds the node that the constructor also adds to Nodes. Assigning a
        /// property later only replaces the stored reference, so Nodes keeps the node from
        /// construction and the two then disagree.
        /// </summary>
        public TIec61850ModelCDC_Originator_Settings origin { get; set; }

        public TIec61850ModelCDC_NodeDA ctlNum { get; set; }

        /// <summary>
        /// mxVal is one of five AnalogueValue_Settings members, together with subVal, minVal,
        /// maxVal and stepSize. Each is a separate instance built from the same model.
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

        /// <summary>
        /// persistent is a BOOLEAN leaf placed between blkEna and ctlModel. The ENC settings have
        /// no such member, so child positions after blkEna differ between the two classes.
        /// </summary>
        public TIec61850ModelCDC_NodeDA persistent { get; set; }

        public TIec61850ModelCDC_NodeDA ctlModel { get; set; }

        public TIec61850ModelCDC_NodeDA sboTimeout { get; set; }

        public TIec61850ModelCDC_NodeDA sboClass { get; set; }

        public TIec61850ModelCDC_Unit_Settings units { get; set; }

        public TIec61850ModelCDC_NodeDA dB { get; set; }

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
        /// Every member is built first and then added to Nodes in one block. That order becomes the
        /// child order.
        /// </summary>
        public TIec61850ModelCDC_BAC_Settings(Encs3mEXModel model)
        {
            // The model is not kept by this class. It is handed only to the constructors of
            // origin, mxVal, subVal, units, sVC, minVal, maxVal and stepSize.
            origin = new TIec61850ModelCDC_Originator_Settings(model)
            {
                Name = "origin"
            };
            // INT8U holds 256 values, 0 through 255.
            ctlNum = new TIec61850ModelCDC_NodeDA()
            {
                Name = "ctlNum",
                DataType = TIec61850ModelCDC_DataTypeEnum.INT8U
            };
            // Object initializer assignments run after the constructor returns. So
            // AnalogueValue_Settings(model) runs before Name becomes mxVal, and likewise before
            // stepSize later gets its INT32U DataType.
            mxVal = new TIec61850ModelCDC_AnalogueValue_Settings(model)
            {
                Name = "mxVal"
            };
            // q, t, tOpOk and subQ are created with only a Name and no DataType. They
            // keep whatever DataType the NodeDA type gives by default.
            q = new TIec61850ModelCDC_NodeDA()
            {
                Name = "q"
            };
            t = new TIec61850ModelCDC_NodeDA()
            {
                Name = "t"
            };
            // Six leaves are BOOLEAN: stSeld, opRcvd, opOk, subEna, blkEna and persistent.
            stSeld = new TIec61850ModelCDC_NodeDA()
            {
                Name = "stSeld",
                DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN
            };
            opRcvd = new TIec61850ModelCDC_NodeDA()
            {
                Name = "opRcvd",
                DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN
            };
            opOk = new TIec61850ModelCDC_NodeDA()
            {
                Name = "opOk",
                DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN
            };
            tOpOk = new TIec61850ModelCDC_NodeDA()
            {
                Name = "tOpOk"
            };
            subEna = new TIec61850ModelCDC_NodeDA()
            {
                Name = "subEna",
                DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN
            };
            // subVal is an analogue value subtree here, while in the ENC settings it is a plain
            // ENUMERATED leaf.
            subVal = new TIec61850ModelCDC_AnalogueValue_Settings(model)
            {
                Name = "subVal"
            };
            subQ = new TIec61850ModelCDC_NodeDA()
            {
                Name = "subQ"
            };
            // subID and the trailing leaves d, cdcNs, cdcName and dataNs use VISIBLE_STRING. Only
            // dU uses UNICODE_STRING.
            subID = new TIec61850ModelCDC_NodeDA()
            {
                Name = "subID",
                DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING
            };
            blkEna = new TIec61850ModelCDC_NodeDA()
            {
                Name = "blkEna",
                DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN
            };
            persistent = new TIec61850ModelCDC_NodeDA()
            {
                Name = "persistent",
                DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN
            };
            // ctlModel and sboClass are the only ENUMERATED leaves in this class. No status or
            // substitution member here is ENUMERATED.
            ctlModel = new TIec61850ModelCDC_NodeDA()
            {
                Name = "ctlModel",
                DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED
            };
            // sboTimeout and dB are INT32U, so they range from 0 to 4294967295.
            sboTimeout = new TIec61850ModelCDC_NodeDA()
            {
                Name = "sboTimeout",
                DataType = TIec61850ModelCDC_DataTypeEnum.INT32U
            };
            sboClass = new TIec61850ModelCDC_NodeDA()
            {
                Name = "sboClass",
                DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED
            };
            // units and sVC are built from the model, like the analogue subtrees. Each is the only
            // member of its type in this class.
            units = new TIec61850ModelCDC_Unit_Settings(model)
            {
                Name = "units"
            };
            dB = new TIec61850ModelCDC_NodeDA()
            {
                Name = "dB",
                DataType = TIec61850ModelCDC_DataTypeEnum.INT32U
            };
            sVC = new TIec61850ModelCDC_ScaledValueConfig_Settings(model)
            {
                Name = "sVC"
            };
            minVal = new TIec61850ModelCDC_AnalogueValue_Settings(model)
            {
                Name = "minVal"
            };
            maxVal = new TIec61850ModelCDC_AnalogueValue_Settings(model)
            {
                Name = "maxVal"
            };
            // stepSize is the only AnalogueValue_Settings node whose DataType is also set, to
            // INT32U. The other analogue subtrees keep their default type.
            stepSize = new TIec61850ModelCDC_AnalogueValue_Settings(model)
            {
                Name = "stepSize",
                DataType = TIec61850ModelCDC_DataTypeEnum.INT32U
            };
            // As in the ENC settings, operTimeout is INT32U.
            operTimeout = new TIec61850ModelCDC_NodeDA()
            {
                Name = "operTimeout",
                DataType = TIec61850ModelCDC_DataTypeEnum.INT32U
            };
            // Every Name string equals its property name, and all 30 differ, so each child in
            // Nodes carries the name of the property that refers to it. Renaming one side without
            // the other breaks that match.
            d = new TIec61850ModelCDC_NodeDA()
            {
                Name = "d",
                DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING
            };
            dU = new TIec61850ModelCDC_NodeDA()
            {
                Name = "dU",
                DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING
            };
            cdcNs = new TIec61850ModelCDC_NodeDA()
            {
                Name = "cdcNs",
                DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING
            };
            cdcName = new TIec61850ModelCDC_NodeDA()
            {
                Name = "cdcName",
                DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING
            };
            dataNs = new TIec61850ModelCDC_NodeDA()
            {
                Name = "dataNs",
                DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING
            };

            // There are 30 children. The last five are d, dU, cdcNs, cdcName and dataNs, in the
            // same order as in the other settings classes.
            this.Nodes.Add(origin);
            // One Add per property, in declaration order. A new member needs a property, a
            // creation step and an Add at the matching place to keep Nodes in that order.
            this.Nodes.Add(ctlNum);
            this.Nodes.Add(mxVal);
            this.Nodes.Add(q);
            this.Nodes.Add(t);
            this.Nodes.Add(stSeld);
            this.Nodes.Add(opRcvd);
            this.Nodes.Add(opOk);
            this.Nodes.Add(tOpOk);
            this.Nodes.Add(subEna);
            // subVal goes in at the eleventh position, the same position subVal takes in the ENC
            // settings.
            this.Nodes.Add(subVal);
            this.Nodes.Add(subQ);
            this.Nodes.Add(subID);
            this.Nodes.Add(blkEna);
            this.Nodes.Add(persistent);
            this.Nodes.Add(ctlModel);
            this.Nodes.Add(sboTimeout);
            this.Nodes.Add(sboClass);
            this.Nodes.Add(units);
            // dB sits between units and sVC. Both neighbours are subtrees, while dB itself is a
            // plain INT32U leaf.
            this.Nodes.Add(dB);
            this.Nodes.Add(sVC);
            this.Nodes.Add(minVal);
            this.Nodes.Add(maxVal);
            this.Nodes.Add(stepSize);
            this.Nodes.Add(operTimeout);
            this.Nodes.Add(d);
            this.Nodes.Add(dU);
            this.Nodes.Add(cdcNs);
            this.Nodes.Add(cdcName);
            // dataNs is appended last. Nothing else in this class adds to Nodes, so the child list
            // is complete when the constructor returns.
            this.Nodes.Add(dataNs);
        }
    }
}
