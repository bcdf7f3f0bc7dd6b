/*
 * Builds a fixed tree of 23 named child nodes that describe control settings. Each child is
 * created with its Name and, for most leaves, a DataType, and all of them are then appended to the
 * inherited Nodes collection. Only origin is a subtree. The other 22 are NodeDA leaves, so the
 * structure stays flat apart from that one branch. Each child is reachable both through its
 * property and through Nodes, and only the constructor links the two.
 */
using PeldeZa.Devices.Encs.Encs3mEX.Model;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// Settings tree for an enumerated control. Its layout is the same as the BAC settings, except
    /// that stVal and subVal are ENUMERATED leaves. It has no analogue, units, scaling, range or
    /// persistent members.
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_ENC_Settings : TIec61850ModelCDC_NodeDO
    {
        /// <summary>
        /// The properties refer to the same nodes as Nodes only as the constructor left them.
        /// Replacing a property afterwards leaves the old node in Nodes.
        /// </summary>
        public TIec61850ModelCDC_Originator_Settings origin { get; set; }

        public TIec61850ModelCDC_NodeDA ctlNum { get; set; }

        /// <summary>
        /// stVal is an ENUMERATED leaf. The BAC settings put an analogue subtree, mxVal, at this
        /// third position.
        /// </summary>
        public TIec61850ModelCDC_NodeDA stVal { get; set; }

        public TIec61850ModelCDC_NodeDA q { get; set; }

        public TIec61850ModelCDC_NodeDA t { get; set; }

        public TIec61850ModelCDC_NodeDA stSeld { get; set; }

        public TIec61850ModelCDC_NodeDA opRcvd { get; set; }

        public TIec61850ModelCDC_NodeDA opOk { get; set; }

        public TIec61850ModelCDC_NodeDA tOpOk { get; set; }

        public TIec61850ModelCDC_NodeDA subEna { get; set; }

        public TIec61850ModelCDC_NodeDA subVal { get; set; }

        public TIec61850ModelCDC_NodeDA subQ { get; set; }

        public TIec61850ModelCDC_NodeDA subID { get; set; }

        /// <summary>
        /// The first fourteen children, up to blkEna, match the BAC settings position for position,
        /// apart from the third. After blkEna the BAC settings insert persistent and further
        /// members, so indexes no longer line up.
        /// </summary>
        public TIec61850ModelCDC_NodeDA blkEna { get; set; }

        public TIec61850ModelCDC_NodeDA ctlModel { get; set; }

        public TIec61850ModelCDC_NodeDA sboTimeout { get; set; }

        public TIec61850ModelCDC_NodeDA sboClass { get; set; }

        public TIec61850ModelCDC_NodeDA operTimeout { get; set; }

        public TIec61850ModelCDC_NodeDA d { get; set; }

        public TIec61850ModelCDC_NodeDA dU { get; set; }

        public TIec61850ModelCDC_NodeDA cdcNs { get; set; }

        public TIec61850ModelCDC_NodeDA cdcName { get; set; }

        public TIec61850ModelCDC_NodeDA dataNs { get; set; }

        /// <summary>
        /// The model is only passed on to the Originator_Settings constructor.
        /// </summary>
        public TIec61850ModelCDC_ENC_Settings(Encs3mEXModel model)
        {
            // Every Name string equals its property name and all 23 differ. Renaming a property
            // without its Name leaves Nodes showing the old name.
            origin = new TIec61850ModelCDC_Originator_Settings(model)
            {
                Name = "origin"
            };
            // ctlNum is INT8U, so it wraps within 0 to 255.
            ctlNum = new TIec61850ModelCDC_NodeDA()
            {
                Name = "ctlNum",
                DataType = TIec61850ModelCDC_DataTypeEnum.INT8U
            };
            // stVal, subVal, ctlModel and sboClass are the four ENUMERATED leaves.
            stVal = new TIec61850ModelCDC_NodeDA()
            {
                Name = "stVal",
                DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED
            };
            // q, t, tOpOk and subQ are given no DataType and keep the default of NodeDA.
            q = new TIec61850ModelCDC_NodeDA()
            {
                Name = "q"
            };
            t = new TIec61850ModelCDC_NodeDA()
            {
                Name = "t"
            };
            // There are five BOOLEAN leaves: stSeld, opRcvd, opOk, subEna and blkEna.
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
            // subVal is ENUMERATED to match stVal, so a substituted value uses the same type as
            // the status it replaces.
            subVal = new TIec61850ModelCDC_NodeDA()
            {
                Name = "subVal",
                DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED
            };
            subQ = new TIec61850ModelCDC_NodeDA()
            {
                Name = "subQ"
            };
            // subID is a VISIBLE_STRING leaf, unlike subVal and subQ before it.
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
            ctlModel = new TIec61850ModelCDC_NodeDA()
            {
                Name = "ctlModel",
                DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED
            };
            // sboTimeout and operTimeout are the only INT32U leaves in this class, each ranging
            // from 0 to 4294967295.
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
            // operTimeout is INT32U here, as in the BAC settings.
            operTimeout = new TIec61850ModelCDC_NodeDA()
            {
                Name = "operTimeout",
                DataType = TIec61850ModelCDC_DataTypeEnum.INT32U
            };
            // d, cdcNs, cdcName and dataNs are VISIBLE_STRING, and dU alone is UNICODE_STRING.
            // These five trailing leaves have the same types as in the BAC settings.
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

            // There are 23 children, added in the same order as the properties are declared.
            this.Nodes.Add(origin);
            // Adding a member means creating it and adding it at the matching place, or Nodes and
            // the property order drift apart.
            this.Nodes.Add(ctlNum);
            this.Nodes.Add(stVal);
            this.Nodes.Add(q);
            this.Nodes.Add(t);
            this.Nodes.Add(stSeld);
            this.Nodes.Add(opRcvd);
            this.Nodes.Add(opOk);
            this.Nodes.Add(tOpOk);
            this.Nodes.Add(subEna);
            // subVal is added directly after subEna, the same position it holds in the BAC
            // settings.
            this.Nodes.Add(subVal);
            this.Nodes.Add(subQ);
            this.Nodes.Add(subID);
            this.Nodes.Add(blkEna);
            this.Nodes.Add(ctlModel);
            this.Nodes.Add(sboTimeout);
            this.Nodes.Add(sboClass);
            this.Nodes.Add(operTimeout);
            this.Nodes.Add(d);
            this.Nodes.Add(dU);
            this.Nodes.Add(cdcNs);
            this.Nodes.Add(cdcName);
            // dataNs is appended last. Nothing else in this class adds to Nodes, so the 23 entries
            // are fixed once the constructor returns.
            this.Nodes.Add(dataNs);
        }
    }
}
