/*
 * Builds the attribute list for a status data object made of stVal with quality and timestamp,
 * substitution attributes (subEna, subVal, subQ, subID) and description fields. The constructor
 * creates thirteen NodeDA instances and then chooses an Add sequence by the model's IEC 61850
 * edition. A null Standart or Edition_2_0 adds 12 nodes; any other edition adds 13, with blkEna
 * inserted after subID.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// Only [DataMember] members are serialized under [DataContract], and the properties here have
    /// none.
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_DPS_Settings : TIec61850ModelCDC_NodeDO
    {
        public TIec61850ModelCDC_NodeDA stVal
        { get; set; }

        public TIec61850ModelCDC_NodeDA Quality
        { get; set; }

        public TIec61850ModelCDC_NodeDA Timestamp
        { get; set; }

        public TIec61850ModelCDC_NodeDA subEna
        { get; set; }

        public TIec61850ModelCDC_NodeDA subVal
        { get; set; }

        public TIec61850ModelCDC_NodeDA subQ
        { get; set; }

        public TIec61850ModelCDC_NodeDA subID
        { get; set; }

        public TIec61850ModelCDC_NodeDA BlockEnabled
        { get; set; }

        public TIec61850ModelCDC_NodeDA Description
        { get; set; }

        public TIec61850ModelCDC_NodeDA DisplayUnit
        { get; set; }

        public TIec61850ModelCDC_NodeDA CdcNamespace
        { get; set; }

        public TIec61850ModelCDC_NodeDA cdcName
        { get; set; }

        public TIec61850ModelCDC_NodeDA dataNs
        { get; set; }

        /// <summary>
        /// Reading model.Iec61850.Standart requires model and model.Iec61850 to be non-null; a null
        /// Standart is allowed and takes the Edition 2.0 branch.
        /// </summary>
        public TIec61850ModelCDC_DPS_Settings(Encs3mEXModel model)
        {
            // stVal, q, t, subVal and subQ set only a Name, so their DataType is whatever NodeDA
            // starts with; the remaining attributes fix theirs here.
            stVal = new TIec61850ModelCDC_NodeDA() { Name = "stVal" };
            Quality = new TIec61850ModelCDC_NodeDA() { Name = "q" };
            Timestamp = new TIec61850ModelCDC_NodeDA() { Name = "t" };

            subEna = new TIec61850ModelCDC_NodeDA() { Name = "subEna", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            subVal = new TIec61850ModelCDC_NodeDA() { Name = "subVal" };
            subQ = new TIec61850ModelCDC_NodeDA() { Name = "subQ" };

            subID = new TIec61850ModelCDC_NodeDA() { Name = "subID", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

            Description = new TIec61850ModelCDC_NodeDA() { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

            DisplayUnit = new TIec61850ModelCDC_NodeDA() { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };

            CdcNamespace = new TIec61850ModelCDC_NodeDA() { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            cdcName = new TIec61850ModelCDC_NodeDA() { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dataNs = new TIec61850ModelCDC_NodeDA() { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

            // BlockEnabled is built for every edition; with a null or 2.0 standard it is not
            // added, so anything reading Nodes will not find it even though the property still
            // returns it.
            BlockEnabled = new TIec61850ModelCDC_NodeDA() { Name = "blkEna", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition_2_0)
            {
                Nodes.Add(stVal);
                Nodes.Add(Quality);
                Nodes.Add(Timestamp);
                Nodes.Add(subEna);
                Nodes.Add(subVal);
                Nodes.Add(subQ);
                Nodes.Add(subID);
                Nodes.Add(Description);
                Nodes.Add(DisplayUnit);
                Nodes.Add(CdcNamespace);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
            else
            {
                // Mirrors the 2.0 list with blkEna between subID and d; a new attribute shared by
                // both editions must be added in both branches.
                Nodes.Add(stVal);
                Nodes.Add(Quality);
                Nodes.Add(Timestamp);
                Nodes.Add(subEna);
                Nodes.Add(subVal);
                Nodes.Add(subQ);
                Nodes.Add(subID);
                Nodes.Add(BlockEnabled);
                Nodes.Add(Description);
                Nodes.Add(DisplayUnit);
                Nodes.Add(CdcNamespace);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
        }
    }
}
