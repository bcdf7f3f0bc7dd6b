/*
 * Builds the attribute list for a measured-value data object whose magnitude parts (instMag, mag,
 * subMag) are analogue-value child objects, alongside units, scaled-value and range-configuration
 * children. The constructor builds every member first, passing the same model to the composite
 * children. It then selects one of two Add sequences from the model's IEC 61850 edition. A null
 * Standart or Edition_2_0 adds 20 nodes; any other edition adds 21, the extra one being blkEna
 * right after subID.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// [DataContract] serializes only members marked [DataMember], and none of the properties below
    /// is marked.
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_MV_Settings : TIec61850ModelCDC_NodeDO
    {
        public TIec61850ModelCDC_AnalogueValue_Settings instMag
        { get; set; }

        public TIec61850ModelCDC_AnalogueValue_Settings Magnitude
        { get; set; }

        public TIec61850ModelCDC_NodeDA range
        { get; set; }

        public TIec61850ModelCDC_NodeDA Quality
        { get; set; }

        public TIec61850ModelCDC_NodeDA Timestamp
        { get; set; }

        public TIec61850ModelCDC_NodeDA subEna
        { get; set; }

        public TIec61850ModelCDC_AnalogueValue_Settings subMag
        { get; set; }

        public TIec61850ModelCDC_NodeDA subQ
        { get; set; }

        public TIec61850ModelCDC_NodeDA subID
        { get; set; }

        /// <summary>
        /// Exists in every edition but is placed in Nodes only for a non-2.0 edition.
        /// </summary>
        public TIec61850ModelCDC_NodeDA BlockEnabled
        { get; set; }


        public TIec61850ModelCDC_Unit_Settings units
        { get; set; }

        public TIec61850ModelCDC_NodeDA Deadband
        { get; set; }

        public TIec61850ModelCDC_NodeDA zeroDb
        { get; set; }

        public TIec61850ModelCDC_ScaledValueConfig_Settings ScaleConfig
        { get; set; }

        public TIec61850ModelCDC_RangeConfig_Settings rangeC
        { get; set; }

        public TIec61850ModelCDC_NodeDA smpRate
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
        /// model and model.Iec61850 must be non-null because the branch dereferences both; Standart
        /// may be null and then follows the Edition 2.0 path.
        /// </summary>
        public TIec61850ModelCDC_MV_Settings(Encs3mEXModel model)
        {
            // instMag, mag and subMag are composite analogue-value children whose inner attributes
            // come from their own constructor with this model.
            instMag = new TIec61850ModelCDC_AnalogueValue_Settings(model) { Name = "instMag" };
            Magnitude = new TIec61850ModelCDC_AnalogueValue_Settings(model) { Name = "mag" };
            range = new TIec61850ModelCDC_NodeDA() { Name = "range", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
            // q, t and subQ set only a Name and leave DataType at the NodeDA default.
            Quality = new TIec61850ModelCDC_NodeDA() { Name = "q" };
            Timestamp = new TIec61850ModelCDC_NodeDA() { Name = "t" };
            subEna = new TIec61850ModelCDC_NodeDA() { Name = "subEna", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            subMag = new TIec61850ModelCDC_AnalogueValue_Settings(model) { Name = "subMag" };
            subQ = new TIec61850ModelCDC_NodeDA() { Name = "subQ" };
            subID = new TIec61850ModelCDC_NodeDA() { Name = "subID", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

            units = new TIec61850ModelCDC_Unit_Settings(model) { Name = "units" };
            Deadband = new TIec61850ModelCDC_NodeDA() { Name = "db", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U };
            zeroDb = new TIec61850ModelCDC_NodeDA() { Name = "zeroDb", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U };
            ScaleConfig = new TIec61850ModelCDC_ScaledValueConfig_Settings(model) { Name = "sVC" };
            rangeC = new TIec61850ModelCDC_RangeConfig_Settings(model) { Name = "rangeC" };
            smpRate = new TIec61850ModelCDC_NodeDA() { Name = "smpRate", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U };
            Description = new TIec61850ModelCDC_NodeDA() { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            DisplayUnit = new TIec61850ModelCDC_NodeDA() { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
            CdcNamespace = new TIec61850ModelCDC_NodeDA() { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            cdcName = new TIec61850ModelCDC_NodeDA() { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dataNs = new TIec61850ModelCDC_NodeDA() { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

            BlockEnabled = new TIec61850ModelCDC_NodeDA() { Name = "blkEna", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            // Example: for a model whose Standart is null, the first branch runs and adds 20
            // entries from instMag to dataNs; for any edition other than Edition_2_0 the second
            // adds 21, with blkEna tenth, before units.
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition_2_0)
            {
                // A new attribute shared by both editions must be added in this branch and in the
                // else branch, in the same relative position.
                Nodes.Add(instMag);
                Nodes.Add(Magnitude);
                Nodes.Add(range);
                Nodes.Add(Quality);
                Nodes.Add(Timestamp);
                Nodes.Add(subEna);
                Nodes.Add(subMag);
                Nodes.Add(subQ);
                Nodes.Add(subID);

                Nodes.Add(units);
                Nodes.Add(Deadband);
                Nodes.Add(zeroDb);
                Nodes.Add(ScaleConfig);
                Nodes.Add(rangeC);
                Nodes.Add(smpRate);
                Nodes.Add(Description);
                Nodes.Add(DisplayUnit);
                Nodes.Add(CdcNamespace);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
            else
            {
                // Identical to the branch above except for blkEna between subID and units.
                Nodes.Add(instMag);
                Nodes.Add(Magnitude);
                Nodes.Add(range);
                Nodes.Add(Quality);
                Nodes.Add(Timestamp);
                Nodes.Add(subEna);
                Nodes.Add(subMag);
                Nodes.Add(subQ);
                Nodes.Add(subID);
                Nodes.Add(BlockEnabled);

                Nodes.Add(units);
                Nodes.Add(Deadband);
                Nodes.Add(zeroDb);
                Nodes.Add(ScaleConfig);
                Nodes.Add(rangeC);
                Nodes.Add(smpRate);
                Nodes.Add(Description);
                Nodes.Add(DisplayUnit);
                Nodes.Add(CdcNamespace);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
        }
    }
}
