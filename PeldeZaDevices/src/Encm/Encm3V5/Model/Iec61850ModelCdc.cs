/*
 * Builds the attribute trees for six common data classes (BCR, DPS, ENS, HST, INS and SEC). Each
 * class derives from TIec61850ModelCDC_NodeDO and, in its constructor, creates one node per
 * attribute, exposes it through a typed property and appends it to the inherited Nodes collection.
 * The order of those Add calls sets the child order, so callers can reach an attribute either by
 * property or by walking Nodes. DPS and INS read model.Iec61850.Standart to choose between two
 * attribute sets, while the others add a fixed set. Nested subtrees come from
 * TIec61850ModelCDC_Unit_Settings and TIec61850ModelCDC_Cell_Settings, which are built from the
 * same model.
 */
using System.Linq.Expressions;
using System.Runtime.Serialization;
using System.Windows;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    #region BCR_Settings

    /// <summary>
    /// Adds the same 16 children whatever the model's edition; the model is only handed on to the
    /// nested units subtree.
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_BCR_Settings : TIec61850ModelCDC_NodeDO
    {

        /// <summary>
        /// Each property and the matching entry in Nodes refer to the same node instance, so
        /// editing a node through the property also changes the child in Nodes. Assigning a new
        /// node to the property after construction does not replace the entry in Nodes.
        /// </summary>
        public TIec61850ModelCDC_NodeDA actVal { get; set; }
        public TIec61850ModelCDC_NodeDA frVal { get; set; }
        public TIec61850ModelCDC_NodeDA frTm { get; set; }
        public TIec61850ModelCDC_NodeDA q { get; set; }
        public TIec61850ModelCDC_NodeDA t { get; set; }
        /// <summary>
        /// units is a whole subtree rather than a single attribute, which is why it has its own
        /// settings type and needs the model.
        /// </summary>
        public TIec61850ModelCDC_Unit_Settings units { get; set; }
        public TIec61850ModelCDC_NodeDA pulsQty { get; set; }
        public TIec61850ModelCDC_NodeDA frEna { get; set; }
        public TIec61850ModelCDC_NodeDA strTm { get; set; }
        public TIec61850ModelCDC_NodeDA frPd { get; set; }
        public TIec61850ModelCDC_NodeDA frRs { get; set; }
        public TIec61850ModelCDC_NodeDA d { get; set; }
        public TIec61850ModelCDC_NodeDA dU { get; set; }

        /// <summary>
        /// cdcNs, cdcName and dataNs close every class in this file and are always VISIBLE_STRING.
        /// </summary>
        public TIec61850ModelCDC_NodeDA cdcNs { get; set; }
        public TIec61850ModelCDC_NodeDA cdcName { get; set; }
        public TIec61850ModelCDC_NodeDA dataNs { get; set; }


        /// <summary>
        /// Adding to Nodes here requires the base constructor to have already provided the
        /// collection.
        /// </summary>
        public TIec61850ModelCDC_BCR_Settings(Encm3V5Model model) : base()
        {
            actVal = new TIec61850ModelCDC_NodeDA() { Name = "actVal", DataType = TIec61850ModelCDC_DataTypeEnum.INT64 };
            frVal = new TIec61850ModelCDC_NodeDA() { Name = "frVal", DataType = TIec61850ModelCDC_DataTypeEnum.INT64 };
            // frTm, q, t and strTm get no DataType in their initializers, so they keep whatever
            // value the TIec61850ModelCDC_NodeDA constructor leaves.
            frTm = new TIec61850ModelCDC_NodeDA() { Name = "frTm" };
            q = new TIec61850ModelCDC_NodeDA() { Name = "q" };
            t = new TIec61850ModelCDC_NodeDA() { Name = "t" };
            units = new TIec61850ModelCDC_Unit_Settings(model) { Name = "units" };
            pulsQty = new TIec61850ModelCDC_NodeDA() { Name = "pulsQty", DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32 };
            frEna = new TIec61850ModelCDC_NodeDA() { Name = "frEna", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            strTm = new TIec61850ModelCDC_NodeDA() { Name = "strTm" };
            frPd = new TIec61850ModelCDC_NodeDA() { Name = "frPd", DataType = TIec61850ModelCDC_DataTypeEnum.INT32 };
            frRs = new TIec61850ModelCDC_NodeDA() { Name = "frRs", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            d = new TIec61850ModelCDC_NodeDA() { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dU = new TIec61850ModelCDC_NodeDA() { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
            cdcNs = new TIec61850ModelCDC_NodeDA() { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            cdcName = new TIec61850ModelCDC_NodeDA() { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dataNs = new TIec61850ModelCDC_NodeDA() { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

            // The order of these Adds is the child order in Nodes; moving a line reorders the tree
            // for anything that walks it by position.
            Nodes.Add(actVal);
            Nodes.Add(frVal);
            Nodes.Add(frTm);
            Nodes.Add(q);
            Nodes.Add(t);
            Nodes.Add(units);
            Nodes.Add(pulsQty);
            Nodes.Add(frEna);
            Nodes.Add(strTm);
            Nodes.Add(frPd);
            Nodes.Add(frRs);
            Nodes.Add(d);
            Nodes.Add(dU);
            Nodes.Add(cdcNs);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);
        }

    }
    #endregion

    #region DPS_Settings


    /// <summary>
    /// Only one attribute differs between the two editions handled in the constructor: blkEna.
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_DPS_Settings : TIec61850ModelCDC_NodeDO
    {

        public TIec61850ModelCDC_NodeDA stVal { get; set; }

        public TIec61850ModelCDC_NodeDA q { get; set; }
        public TIec61850ModelCDC_NodeDA t { get; set; }
        public TIec61850ModelCDC_NodeDA subEna { get; set; }
        public TIec61850ModelCDC_NodeDA subVal { get; set; }
        public TIec61850ModelCDC_NodeDA subQ { get; set; }
        public TIec61850ModelCDC_NodeDA subID { get; set; }
        public TIec61850ModelCDC_NodeDA blkEna { get; set; }
        public TIec61850ModelCDC_NodeDA d { get; set; }
        public TIec61850ModelCDC_NodeDA dU { get; set; }

        public TIec61850ModelCDC_NodeDA cdcNs { get; set; }
        public TIec61850ModelCDC_NodeDA cdcName { get; set; }
        public TIec61850ModelCDC_NodeDA dataNs { get; set; }


        /// <summary>
        /// model and model.Iec61850 must be non-null, since the edition check below dereferences
        /// both.
        /// </summary>
        public TIec61850ModelCDC_DPS_Settings(Encm3V5Model model) : base()
        {
            // stVal has no explicit DataType, just like q, t, subVal and subQ.
            stVal = new TIec61850ModelCDC_NodeDA() { Name = "stVal" };

            q = new TIec61850ModelCDC_NodeDA() { Name = "q" };
            t = new TIec61850ModelCDC_NodeDA() { Name = "t" };
            subEna = new TIec61850ModelCDC_NodeDA() { Name = "subEna", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            subVal = new TIec61850ModelCDC_NodeDA() { Name = "subVal" };
            subQ = new TIec61850ModelCDC_NodeDA() { Name = "subQ" };
            subID = new TIec61850ModelCDC_NodeDA() { Name = "subID", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            d = new TIec61850ModelCDC_NodeDA() { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dU = new TIec61850ModelCDC_NodeDA() { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
            cdcNs = new TIec61850ModelCDC_NodeDA() { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            cdcName = new TIec61850ModelCDC_NodeDA() { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dataNs = new TIec61850ModelCDC_NodeDA() { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            // blkEna is created on every path so the property is never null, but it joins Nodes
            // only outside Edition 1.
            blkEna = new TIec61850ModelCDC_NodeDA() { Name = "blkEna", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };

            // A missing Standart counts as Edition 1. Example: with Standart null this branch adds
            // 12 children and leaves out blkEna, while an edition other than Edition_1 takes the
            // else branch and adds 13 children, with blkEna right after subID.
            if ((model.Iec61850.Standart == null) || (model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition_1))
            {
                Nodes.Add(stVal);

                Nodes.Add(q);
                Nodes.Add(t);
                Nodes.Add(subEna);
                Nodes.Add(subVal);
                Nodes.Add(subQ);
                Nodes.Add(subID);

                Nodes.Add(d);
                Nodes.Add(dU);
                Nodes.Add(cdcNs);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
            else
            {
                // Any edition value other than Edition_1 ends up here, so a new enum member would
                // get the blkEna layout as well.
                Nodes.Add(stVal);

                Nodes.Add(q);
                Nodes.Add(t);
                Nodes.Add(subEna);
                Nodes.Add(subVal);
                Nodes.Add(subQ);
                Nodes.Add(subID);
                Nodes.Add(blkEna);

                Nodes.Add(d);
                Nodes.Add(dU);
                Nodes.Add(cdcNs);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }

        }

    }
    #endregion DPS_Settings

    #region ENS_Settings
    /// <summary>
    /// Unlike DPS, this class has no edition check, so blkEna is always part of the tree.
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_ENS_Settings : TIec61850ModelCDC_NodeDO
    {

        public TIec61850ModelCDC_NodeDA stVal { get; set; }
        public TIec61850ModelCDC_NodeDA q { get; set; }
        public TIec61850ModelCDC_NodeDA t { get; set; }
        public TIec61850ModelCDC_NodeDA subEna { get; set; }
        public TIec61850ModelCDC_NodeDA subVal { get; set; }
        public TIec61850ModelCDC_NodeDA subQ { get; set; }
        public TIec61850ModelCDC_NodeDA subID { get; set; }
        public TIec61850ModelCDC_NodeDA blkEna { get; set; }
        public TIec61850ModelCDC_NodeDA d { get; set; }
        public TIec61850ModelCDC_NodeDA dU { get; set; }
        public TIec61850ModelCDC_NodeDA cdcNs { get; set; }
        public TIec61850ModelCDC_NodeDA cdcName { get; set; }
        public TIec61850ModelCDC_NodeDA dataNs { get; set; }


        public TIec61850ModelCDC_ENS_Settings(Encm3V5Model model) : base()
        {
            // stVal and subVal are both ENUMERATED, which sets this class apart from INS, where
            // the same two attributes are INT32.
            stVal = new TIec61850ModelCDC_NodeDA() { Name = "stVal", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
            q = new TIec61850ModelCDC_NodeDA() { Name = "q" };
            t = new TIec61850ModelCDC_NodeDA() { Name = "t" };
            subEna = new TIec61850ModelCDC_NodeDA() { Name = "subEna", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            subVal = new TIec61850ModelCDC_NodeDA() { Name = "subVal", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
            subQ = new TIec61850ModelCDC_NodeDA() { Name = "subQ" };
            subID = new TIec61850ModelCDC_NodeDA() { Name = "subID", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            blkEna = new TIec61850ModelCDC_NodeDA() { Name = "blkEna", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            d = new TIec61850ModelCDC_NodeDA() { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dU = new TIec61850ModelCDC_NodeDA() { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
            cdcNs = new TIec61850ModelCDC_NodeDA() { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            cdcName = new TIec61850ModelCDC_NodeDA() { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dataNs = new TIec61850ModelCDC_NodeDA() { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

            // Always 13 children in this fixed order.
            Nodes.Add(stVal);
            Nodes.Add(q);
            Nodes.Add(t);
            Nodes.Add(subEna);
            Nodes.Add(subVal);
            Nodes.Add(subQ);
            Nodes.Add(subID);
            Nodes.Add(blkEna);
            Nodes.Add(d);
            Nodes.Add(dU);
            Nodes.Add(cdcNs);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);
        }
    }
    #endregion

    #region HST_Settings
    /// <summary>
    /// Holds two indexed containers, hstVal and hstRangeC, whose elements are child nodes named by
    /// their index.
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_HST_Settings : TIec61850ModelCDC_NodeDO
    {

        /// <summary>
        /// hstVal is typed as a NodeDO rather than a NodeDA because it only contains element nodes,
        /// not a value of its own.
        /// </summary>
        public TIec61850ModelCDC_NodeDO hstVal { get; set; }
        public TIec61850ModelCDC_NodeDA q { get; set; }
        public TIec61850ModelCDC_NodeDA t { get; set; }
        public TIec61850ModelCDC_NodeDA numPts { get; set; }

        /// <summary>
        /// hstRangeC is also a container; each of its elements is a Cell_Settings subtree.
        /// </summary>
        public TIec61850ModelCDC_NodeDO hstRangeC { get; set; }
        public TIec61850ModelCDC_Unit_Settings xUnits { get; set; }
        public TIec61850ModelCDC_Unit_Settings yUnits { get; set; }
        public TIec61850ModelCDC_Unit_Settings units { get; set; }

        public TIec61850ModelCDC_NodeDA maxPts { get; set; }
        public TIec61850ModelCDC_NodeDA xd { get; set; }
        public TIec61850ModelCDC_NodeDA xdU { get; set; }
        public TIec61850ModelCDC_NodeDA yd { get; set; }
        public TIec61850ModelCDC_NodeDA ydU { get; set; }
        public TIec61850ModelCDC_NodeDA d { get; set; }
        public TIec61850ModelCDC_NodeDA dU { get; set; }
        public TIec61850ModelCDC_NodeDA cdcNs { get; set; }
        public TIec61850ModelCDC_NodeDA cdcName { get; set; }
        public TIec61850ModelCDC_NodeDA dataNs { get; set; }


        public TIec61850ModelCDC_HST_Settings(Encm3V5Model model) : base()
        {
            hstVal = new TIec61850ModelCDC_NodeDO() { Name = "hstVal" };
            // The loop bound is 1, so it runs once with i = 0 and adds a single INT32 element
            // named string.Format("[{0}]", 0) = "[0]". A bound of N would add "[0]" through
            // "[N-1]".
            for (int i = 0; i < 1; i++)
            {
                hstVal.Nodes.Add(
                    new TIec61850ModelCDC_NodeDA()
                    {
                        Name = string.Format("[{0}]", i),
                        DataType = TIec61850ModelCDC_DataTypeEnum.INT32
                    }
                );
            }

            q = new TIec61850ModelCDC_NodeDA() { Name = "q" };
            t = new TIec61850ModelCDC_NodeDA() { Name = "t" };
            numPts = new TIec61850ModelCDC_NodeDA() { Name = "numPts", DataType = TIec61850ModelCDC_DataTypeEnum.INT16U };
            // hstRangeC starts empty here and is filled by the loop that follows.
            hstRangeC = new TIec61850ModelCDC_NodeDO() { Name = "hstRangeC" };
            for (int i = 0; i < 1; i++)
            {
                // Each element gets its own Cell_Settings built from the model, named "[0]" by the
                // same index format as hstVal.
                hstRangeC.Nodes.Add(
                    new TIec61850ModelCDC_Cell_Settings(model)
                    {
                        Name = string.Format("[{0}]", i)
                    }
                );
            }
            // xUnits, yUnits and units are three separate Unit_Settings instances, each with its
            // own subtree, so changing one does not affect the others.
            xUnits = new TIec61850ModelCDC_Unit_Settings(model) { Name = "xUnits" };
            yUnits = new TIec61850ModelCDC_Unit_Settings(model) { Name = "yUnits" };
            units = new TIec61850ModelCDC_Unit_Settings(model) { Name = "units" };
            // maxPts uses the same INT16U type as numPts.
            maxPts = new TIec61850ModelCDC_NodeDA() { Name = "maxPts", DataType = TIec61850ModelCDC_DataTypeEnum.INT16U };
            xd = new TIec61850ModelCDC_NodeDA() { Name = "xd", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            xdU = new TIec61850ModelCDC_NodeDA() { Name = "xdU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
            yd = new TIec61850ModelCDC_NodeDA() { Name = "yd", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            ydU = new TIec61850ModelCDC_NodeDA() { Name = "ydU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
            d = new TIec61850ModelCDC_NodeDA() { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dU = new TIec61850ModelCDC_NodeDA() { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
            cdcNs = new TIec61850ModelCDC_NodeDA() { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            cdcName = new TIec61850ModelCDC_NodeDA() { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dataNs = new TIec61850ModelCDC_NodeDA() { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

            // Always 18 children, with the two containers at positions 1 and 5 of the list.
            Nodes.Add(hstVal);
            Nodes.Add(q);
            Nodes.Add(t);
            Nodes.Add(numPts);
            Nodes.Add(hstRangeC);
            Nodes.Add(xUnits);
            Nodes.Add(yUnits);
            Nodes.Add(units);
            Nodes.Add(maxPts);
            Nodes.Add(xd);
            Nodes.Add(xdU);
            Nodes.Add(yd);
            Nodes.Add(ydU);
            Nodes.Add(d);
            Nodes.Add(dU);
            Nodes.Add(cdcNs);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);
        }
    }
    #endregion HST_Settings

    #region INS_Settings

    /// <summary>
    /// The edition check controls two attributes here: blkEna and units.
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_INS_Settings : TIec61850ModelCDC_NodeDO
    {

        public TIec61850ModelCDC_NodeDA stVal { get; set; }
        public TIec61850ModelCDC_NodeDA q { get; set; }
        public TIec61850ModelCDC_NodeDA t { get; set; }
        public TIec61850ModelCDC_NodeDA subEna { get; set; }
        public TIec61850ModelCDC_NodeDA subVal { get; set; }
        public TIec61850ModelCDC_NodeDA subQ { get; set; }
        public TIec61850ModelCDC_NodeDA subID { get; set; }
        public TIec61850ModelCDC_NodeDA blkEna { get; set; }

        public TIec61850ModelCDC_Unit_Settings units { get; set; }

        public TIec61850ModelCDC_NodeDA d { get; set; }
        public TIec61850ModelCDC_NodeDA dU { get; set; }

        public TIec61850ModelCDC_NodeDA cdcNs { get; set; }
        public TIec61850ModelCDC_NodeDA cdcName { get; set; }
        public TIec61850ModelCDC_NodeDA dataNs { get; set; }


        /// <summary>
        /// Same precondition as DPS: model.Iec61850 is read below, so model and model.Iec61850
        /// cannot be null.
        /// </summary>
        public TIec61850ModelCDC_INS_Settings(Encm3V5Model model) : base()
        {
            // stVal and subVal are INT32.
            stVal = new TIec61850ModelCDC_NodeDA() { Name = "stVal", DataType = TIec61850ModelCDC_DataTypeEnum.INT32 };

            q = new TIec61850ModelCDC_NodeDA() { Name = "q" };
            t = new TIec61850ModelCDC_NodeDA() { Name = "t" };
            subEna = new TIec61850ModelCDC_NodeDA() { Name = "subEna", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            subVal = new TIec61850ModelCDC_NodeDA() { Name = "subVal", DataType = TIec61850ModelCDC_DataTypeEnum.INT32 };
            subQ = new TIec61850ModelCDC_NodeDA() { Name = "subQ" };
            subID = new TIec61850ModelCDC_NodeDA() { Name = "subID", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            d = new TIec61850ModelCDC_NodeDA() { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dU = new TIec61850ModelCDC_NodeDA() { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
            cdcNs = new TIec61850ModelCDC_NodeDA() { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            cdcName = new TIec61850ModelCDC_NodeDA() { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dataNs = new TIec61850ModelCDC_NodeDA() { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            blkEna = new TIec61850ModelCDC_NodeDA() { Name = "blkEna", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            // units is built even on the Edition 1 path, where it is not added. That means a
            // Unit_Settings is constructed from the model in every case.
            units = new TIec61850ModelCDC_Unit_Settings(model) { Name = "units" };

            // A null Standart counts as Edition 1. Example: Standart null gives 12 children; any
            // other edition gives 14, with blkEna after subID and units placed before d.
            if ((model.Iec61850.Standart == null) || (model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition_1))
            {
                Nodes.Add(stVal);

                Nodes.Add(q);
                Nodes.Add(t);
                Nodes.Add(subEna);
                Nodes.Add(subVal);
                Nodes.Add(subQ);
                Nodes.Add(subID);

                Nodes.Add(d);
                Nodes.Add(dU);
                Nodes.Add(cdcNs);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
            else
            {
                // Apart from the extra blkEna and units, the children come in the same order as in
                // the Edition 1 branch, so their relative positions stay the same across editions.
                Nodes.Add(stVal);

                Nodes.Add(q);
                Nodes.Add(t);
                Nodes.Add(subEna);
                Nodes.Add(subVal);
                Nodes.Add(subQ);
                Nodes.Add(subID);
                Nodes.Add(blkEna);

                Nodes.Add(units);
                Nodes.Add(d);
                Nodes.Add(dU);
                Nodes.Add(cdcNs);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }

        }

    }
    #endregion INS_Settings

    #region SEC_Settings
    /// <summary>
    /// The only class in this file whose constructor takes no model, so its tree does not depend on
    /// edition or other model state.
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_SEC_Settings : TIec61850ModelCDC_NodeDO
    {

        public TIec61850ModelCDC_NodeDA cnt { get; set; }
        public TIec61850ModelCDC_NodeDA sev { get; set; }
        public TIec61850ModelCDC_NodeDA t { get; set; }
        public TIec61850ModelCDC_NodeDA addr { get; set; }
        public TIec61850ModelCDC_NodeDA addInfo { get; set; }

        public TIec61850ModelCDC_NodeDA d { get; set; }
        public TIec61850ModelCDC_NodeDA dU { get; set; }

        public TIec61850ModelCDC_NodeDA cdcNs { get; set; }
        public TIec61850ModelCDC_NodeDA cdcName { get; set; }
        public TIec61850ModelCDC_NodeDA dataNs { get; set; }


        /// <summary>
        /// Always adds the same 10 children: cnt, sev, t, addr, addInfo, then the description and
        /// namespace attributes.
        /// </summary>
        public TIec61850ModelCDC_SEC_Settings() : base()
        {
            cnt = new TIec61850ModelCDC_NodeDA() { Name = "cnt", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U };
            sev = new TIec61850ModelCDC_NodeDA() { Name = "sev", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
            t = new TIec61850ModelCDC_NodeDA() { Name = "t" };
            // addr is the only OCTET_STRING attribute in this file.
            addr = new TIec61850ModelCDC_NodeDA() { Name = "addr", DataType = TIec61850ModelCDC_DataTypeEnum.OCTET_STRING };
            addInfo = new TIec61850ModelCDC_NodeDA() { Name = "addInfo", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            d = new TIec61850ModelCDC_NodeDA() { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dU = new TIec61850ModelCDC_NodeDA() { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
            cdcNs = new TIec61850ModelCDC_NodeDA() { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            cdcName = new TIec61850ModelCDC_NodeDA() { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dataNs = new TIec61850ModelCDC_NodeDA() { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

            // Same ordering rule as the other classes: the position in Nodes follows the order of
            // these Adds.
            Nodes.Add(cnt);
            Nodes.Add(sev);
            Nodes.Add(t);
            Nodes.Add(addr);
            Nodes.Add(addInfo);
            Nodes.Add(d);
            Nodes.Add(dU);
            Nodes.Add(cdcNs);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);
        }
    }
    #endregion
}
