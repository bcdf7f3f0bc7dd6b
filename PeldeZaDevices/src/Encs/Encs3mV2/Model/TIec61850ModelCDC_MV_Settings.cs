/*
 * Builds a data object that mixes plain NodeDA leaves with composite children built from the
 * model: AnalogueValue, Unit, ScaledValueConfig and RangeConfig settings. All of them are then
 * appended to the inherited Nodes list in one of two orders. The only difference between the
 * orders is blkEna. It is added after subID when Standart is non-null and its edition is not
 * a2003_version1, and left out otherwise, giving 21 or 20 entries. The test is the negation of the
 * one in the ACT and WYE settings, so the branches look swapped while picking the same editions.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    [DataContract]
    public class TIec61850ModelCDC_MV_Settings : TIec61850ModelCDC_NodeDO
    {
        /// <summary>
        /// instMag, mag and subMag are three separate TIec61850ModelCDC_AnalogueValue_Settings
        /// instances built from the same model, differing only by Name.
        /// </summary>
        public TIec61850ModelCDC_AnalogueValue_Settings instMag { get; set; }
        public TIec61850ModelCDC_AnalogueValue_Settings mag { get; set; }
        public TIec61850ModelCDC_NodeDA range { get; set; }
        public TIec61850ModelCDC_NodeDA q { get; set; }
        public TIec61850ModelCDC_NodeDA t { get; set; }
        public TIec61850ModelCDC_NodeDA subEna { get; set; }
        public TIec61850ModelCDC_AnalogueValue_Settings subMag { get; set; }
        public TIec61850ModelCDC_NodeDA subQ { get; set; }
        public TIec61850ModelCDC_NodeDA subID { get; set; }
        public TIec61850ModelCDC_NodeDA blkEna { get; set; }
        public TIec61850ModelCDC_Unit_Settings units { get; set; }
        /// <summary>
        /// db and zeroDb are INT32U leaves. This class sets only their name and type, never a
        /// value.
        /// </summary>
        public TIec61850ModelCDC_NodeDA db { get; set; }
        public TIec61850ModelCDC_NodeDA zeroDb { get; set; }

        public TIec61850ModelCDC_ScaledValueConfig_Settings sVC { get; set; }
        public TIec61850ModelCDC_RangeConfig_Settings rangeC { get; set; }
        public TIec61850ModelCDC_NodeDA smpRate { get; set; }
        public TIec61850ModelCDC_NodeDA d { get; set; }
        public TIec61850ModelCDC_NodeDA dU { get; set; }
        public TIec61850ModelCDC_NodeDA cdcNs { get; set; }
        public TIec61850ModelCDC_NodeDA cdcName { get; set; }
        public TIec61850ModelCDC_NodeDA dataNs { get; set; }

        public TIec61850ModelCDC_MV_Settings(Encs3mV2Model model) : base()
        {
            instMag = new TIec61850ModelCDC_AnalogueValue_Settings(model) { Name = "instMag" };
            mag = new TIec61850ModelCDC_AnalogueValue_Settings(model) { Name = "mag" };
            range = new TIec61850ModelCDC_NodeDA() { Name = "range", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
            // q, t and subQ get only a Name, so their DataType stays at the NodeDA default.
            q = new TIec61850ModelCDC_NodeDA() { Name = "q" };
            t = new TIec61850ModelCDC_NodeDA() { Name = "t" };
            subEna = new TIec61850ModelCDC_NodeDA() { Name = "subEna", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            subMag = new TIec61850ModelCDC_AnalogueValue_Settings(model) { Name = "subMag" };
            subQ = new TIec61850ModelCDC_NodeDA() { Name = "subQ" };
            subID = new TIec61850ModelCDC_NodeDA() { Name = "subID", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            units = new TIec61850ModelCDC_Unit_Settings(model) { Name = "units" };
            db = new TIec61850ModelCDC_NodeDA() { Name = "db", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U };
            zeroDb = new TIec61850ModelCDC_NodeDA() { Name = "zeroDb", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U };
            sVC = new TIec61850ModelCDC_ScaledValueConfig_Settings(model) { Name = "sVC" };
            rangeC = new TIec61850ModelCDC_RangeConfig_Settings(model) { Name = "rangeC" };
            smpRate = new TIec61850ModelCDC_NodeDA() { Name = "smpRate", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U };
            d = new TIec61850ModelCDC_NodeDA() { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dU = new TIec61850ModelCDC_NodeDA() { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
            cdcNs = new TIec61850ModelCDC_NodeDA() { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            cdcName = new TIec61850ModelCDC_NodeDA() { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dataNs = new TIec61850ModelCDC_NodeDA() { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

            // blkEna is created on every path. Only the branch below, taken when Standart is
            // non-null and the edition is not a2003_version1, adds it to Nodes.
            blkEna = new TIec61850ModelCDC_NodeDA() { Name = "blkEna", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };

            // Example: with Standart null, the else branch runs (20 nodes, no blkEna). Standart
            // set with edition a2003_version1 also takes the else branch. Any other edition takes
            // this branch, with blkEna between subID and units. The && short-circuits, so Edition
            // is read only when Standart is non-null.
            if (model.Iec61850.Standart != null && model.Iec61850.Standart.Edition != TIec61850ModelSupported_IEC_61850_Edition_Enum.a2003_version1)
            {
                Nodes.Add(instMag);
                Nodes.Add(mag);
                Nodes.Add(range);
                Nodes.Add(q);
                Nodes.Add(t);
                Nodes.Add(subEna);
                Nodes.Add(subMag);
                Nodes.Add(subQ);
                Nodes.Add(subID);
                Nodes.Add(blkEna);
                Nodes.Add(units);
                Nodes.Add(db);
                Nodes.Add(zeroDb);
                Nodes.Add(sVC);
                Nodes.Add(rangeC);
                Nodes.Add(smpRate);
                Nodes.Add(d);
                Nodes.Add(dU);
                Nodes.Add(cdcNs);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
            else
            {
                // This list is identical to the one above minus blkEna, so units follows subID
                // directly. Both lists must be kept in step when attributes are added or
                // reordered.
                Nodes.Add(instMag);
                Nodes.Add(mag);
                Nodes.Add(range);
                Nodes.Add(q);
                Nodes.Add(t);
                Nodes.Add(subEna);
                Nodes.Add(subMag);
                Nodes.Add(subQ);
                Nodes.Add(subID);
                Nodes.Add(units);
                Nodes.Add(db);
                Nodes.Add(zeroDb);
                Nodes.Add(sVC);
                Nodes.Add(rangeC);
                Nodes.Add(smpRate);
                Nodes.Add(d);
                Nodes.Add(dU);
                Nodes.Add(cdcNs);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
        }
    }
}
