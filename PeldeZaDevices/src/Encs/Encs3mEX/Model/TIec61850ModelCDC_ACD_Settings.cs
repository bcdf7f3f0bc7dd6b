/*
 * Builds the attribute list for a data object in which each boolean (general, phsA, phsB, phsC,
 * neut) is paired with an ENUMERATED direction attribute, followed by quality, timestamp and
 * description fields. The constructor creates one TIec61850ModelCDC_NodeDA per attribute and sets
 * its wire name and, for most of them, a data type. It then adds all seventeen to the inherited
 * Nodes collection in one fixed sequence. No branch depends on the model, so every instance gets
 * the same attribute set.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// Under [DataContract], only members marked [DataMember] are serialized, and none of the
    /// properties declared in this class carries that mark.
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_ACD_Settings : TIec61850ModelCDC_NodeDO
    {
        public TIec61850ModelCDC_NodeDA general
        { get; set; }

        public TIec61850ModelCDC_NodeDA dirGeneral
        { get; set; }

        /// <summary>
        /// The property name is only for C# access; the node carries its own Name string, so PhaseA
        /// holds "phsA" and Neutral holds "neut".
        /// </summary>
        public TIec61850ModelCDC_NodeDA PhaseA
        { get; set; }

        public TIec61850ModelCDC_NodeDA dirPhsA
        { get; set; }

        public TIec61850ModelCDC_NodeDA PhaseB
        { get; set; }

        public TIec61850ModelCDC_NodeDA dirPhsB
        { get; set; }

        public TIec61850ModelCDC_NodeDA PhaseC
        { get; set; }

        public TIec61850ModelCDC_NodeDA dirPhsC
        { get; set; }

        public TIec61850ModelCDC_NodeDA Neutral
        { get; set; }

        public TIec61850ModelCDC_NodeDA dirNeut
        { get; set; }

        public TIec61850ModelCDC_NodeDA Quality
        { get; set; }

        public TIec61850ModelCDC_NodeDA Timestamp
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
        /// Every property is assigned before the first Add, so Nodes holds the same instances the
        /// properties return; reassigning a property later through its setter leaves Nodes holding
        /// the original object.
        /// </summary>
        public TIec61850ModelCDC_ACD_Settings(Encs3mEXModel model)
        {
            general = new TIec61850ModelCDC_NodeDA() { Name = "general", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            dirGeneral = new TIec61850ModelCDC_NodeDA() { Name = "dirGeneral", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
            PhaseA = new TIec61850ModelCDC_NodeDA() { Name = "phsA", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            dirPhsA = new TIec61850ModelCDC_NodeDA() { Name = "dirPhsA", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
            PhaseB = new TIec61850ModelCDC_NodeDA() { Name = "phsB", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            dirPhsB = new TIec61850ModelCDC_NodeDA() { Name = "dirPhsB", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
            PhaseC = new TIec61850ModelCDC_NodeDA() { Name = "phsC", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            dirPhsC = new TIec61850ModelCDC_NodeDA() { Name = "dirPhsC", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
            Neutral = new TIec61850ModelCDC_NodeDA() { Name = "neut", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            dirNeut = new TIec61850ModelCDC_NodeDA() { Name = "dirNeut", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
            // Quality and Timestamp set only a Name, so their DataType stays at whatever a new
            // NodeDA starts with.
            Quality = new TIec61850ModelCDC_NodeDA() { Name = "q" };
            Timestamp = new TIec61850ModelCDC_NodeDA() { Name = "t" };
            Description = new TIec61850ModelCDC_NodeDA() { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            DisplayUnit = new TIec61850ModelCDC_NodeDA() { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
            CdcNamespace = new TIec61850ModelCDC_NodeDA() { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            cdcName = new TIec61850ModelCDC_NodeDA() { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dataNs = new TIec61850ModelCDC_NodeDA() { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

            // Only these Add calls put an attribute into Nodes; a new attribute must be both
            // created above and added here, in the position it should take in the sequence.
            Nodes.Add(general);
            Nodes.Add(dirGeneral);
            Nodes.Add(PhaseA);
            Nodes.Add(dirPhsA);
            Nodes.Add(PhaseB);
            Nodes.Add(dirPhsB);
            Nodes.Add(PhaseC);
            Nodes.Add(dirPhsC);
            Nodes.Add(Neutral);
            Nodes.Add(dirNeut);
            Nodes.Add(Quality);
            Nodes.Add(Timestamp);
            Nodes.Add(Description);
            Nodes.Add(DisplayUnit);
            Nodes.Add(CdcNamespace);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);
        }
    }
}
