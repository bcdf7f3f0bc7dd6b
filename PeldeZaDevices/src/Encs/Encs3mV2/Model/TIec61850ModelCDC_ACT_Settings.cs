/*
 * Builds a data object whose child list depends on the edition reported by the model. Every
 * attribute is created up front, then one of two fixed sequences is appended to the inherited
 * Nodes list. A null Standart, or an edition equal to a2003_version1, yields 13 entries with a
 * single operTm. Any other edition yields 16 entries: operTm is dropped and originSrc and
 * operTmPhsA/B/C take its place. originSrc is the only child built from another settings class,
 * TIec61850ModelCDC_Originator_Settings, which receives the same model.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    [DataContract]
    public class TIec61850ModelCDC_ACT_Settings : TIec61850ModelCDC_NodeDO
    {
        public TIec61850ModelCDC_NodeDA general { get; set; }
        public TIec61850ModelCDC_NodeDA phsA { get; set; }
        public TIec61850ModelCDC_NodeDA phsB { get; set; }
        public TIec61850ModelCDC_NodeDA phsC { get; set; }
        public TIec61850ModelCDC_NodeDA neut { get; set; }
        public TIec61850ModelCDC_NodeDA q { get; set; }
        public TIec61850ModelCDC_NodeDA t { get; set; }
        /// <summary>
        /// Holds an object for every edition. It joins Nodes only when Standart is non-null and the
        /// edition is not a2003_version1.
        /// </summary>
        public TIec61850ModelCDC_Originator_Settings originSrc { get; set; }
        public TIec61850ModelCDC_NodeDA operTmPhsA { get; set; }
        public TIec61850ModelCDC_NodeDA operTmPhsB { get; set; }
        public TIec61850ModelCDC_NodeDA operTmPhsC { get; set; }
        public TIec61850ModelCDC_NodeDA operTm { get; set; }
        public TIec61850ModelCDC_NodeDA d { get; set; }
        public TIec61850ModelCDC_NodeDA dU { get; set; }
        public TIec61850ModelCDC_NodeDA cdcNs { get; set; }
        public TIec61850ModelCDC_NodeDA cdcName { get; set; }
        public TIec61850ModelCDC_NodeDA dataNs { get; set; }

        public TIec61850ModelCDC_ACT_Settings(Encs3mV2Model model) : base()
        {
            general = new TIec61850ModelCDC_NodeDA() { Name = "general", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            phsA = new TIec61850ModelCDC_NodeDA() { Name = "phsA", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            phsB = new TIec61850ModelCDC_NodeDA() { Name = "phsB", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            phsC = new TIec61850ModelCDC_NodeDA() { Name = "phsC", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            neut = new TIec61850ModelCDC_NodeDA() { Name = "neut", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            q = new TIec61850ModelCDC_NodeDA() { Name = "q" };
            t = new TIec61850ModelCDC_NodeDA() { Name = "t" };
            // operTm and the three per-phase operTm leaves created below get no DataType, so like
            // q and t they keep the NodeDA default.
            operTm = new TIec61850ModelCDC_NodeDA() { Name = "operTm" };
            d = new TIec61850ModelCDC_NodeDA() { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dU = new TIec61850ModelCDC_NodeDA() { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
            cdcNs = new TIec61850ModelCDC_NodeDA() { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            cdcName = new TIec61850ModelCDC_NodeDA() { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dataNs = new TIec61850ModelCDC_NodeDA() { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

            // originSrc is constructed with the model even when the edition check below leaves it
            // out of Nodes, so its constructor runs on every path.
            originSrc = new TIec61850ModelCDC_Originator_Settings(model) { Name = "originSrc" };
            operTmPhsA = new TIec61850ModelCDC_NodeDA() { Name = "operTmPhsA" };
            operTmPhsB = new TIec61850ModelCDC_NodeDA() { Name = "operTmPhsB" };
            operTmPhsC = new TIec61850ModelCDC_NodeDA() { Name = "operTmPhsC" };

            // A missing Standart is handled the same as a2003_version1. Example: with Standart
            // null, this branch runs and gives 13 nodes with operTm between t and d. With any
            // other edition, the else branch gives 16 nodes. The || short-circuits, so Edition is
            // read only when Standart is non-null.
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == TIec61850ModelSupported_IEC_61850_Edition_Enum.a2003_version1)
            {
                Nodes.Add(general);
                Nodes.Add(phsA);
                Nodes.Add(phsB);
                Nodes.Add(phsC);
                Nodes.Add(neut);
                Nodes.Add(q);
                Nodes.Add(t);
                Nodes.Add(operTm);
                Nodes.Add(d);
                Nodes.Add(dU);
                Nodes.Add(cdcNs);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
            else
            {
                // The first seven entries are the same as in the other branch. originSrc and
                // operTmPhsA/B/C replace operTm between t and d, and the trailing text leaves are
                // unchanged.
                Nodes.Add(general);
                Nodes.Add(phsA);
                Nodes.Add(phsB);
                Nodes.Add(phsC);
                Nodes.Add(neut);
                Nodes.Add(q);
                Nodes.Add(t);
                Nodes.Add(originSrc);
                Nodes.Add(operTmPhsA);
                Nodes.Add(operTmPhsB);
                Nodes.Add(operTmPhsC);
                Nodes.Add(d);
                Nodes.Add(dU);
                Nodes.Add(cdcNs);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
        }
    }
}
