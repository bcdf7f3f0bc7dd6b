/*
 * Builds the attribute list for a measured data object whose value parts (instCVal, cVal, subCVal)
 * are vector child objects, alongside units, range-configuration and scaled-value-configuration
 * children. The constructor always creates every member, and the composite children receive the
 * same model during construction. It then picks one of two Add sequences based on the model's IEC
 * 61850 edition. A null Standart or Edition_2_0 adds 22 nodes; any other edition adds 26,
 * inserting rangeAng, blkEna, dbAng and rangeAngC.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// With [DataContract], the serializer includes only [DataMember] members, and the properties
    /// below carry no such mark.
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_CMV_Settings : TIec61850ModelCDC_NodeDO
    {
        // Вектор
        public TIec61850ModelCDC_Vector_Settings instCVal
        { get; set; }

        // Вектор
        public TIec61850ModelCDC_Vector_Settings cVal
        { get; set; }

        public TIec61850ModelCDC_NodeDA range
        { get; set; }

        /// <summary>
        /// rangeAng, BlockEnabled, AngleDeadband and rangeAngC are created for every edition but
        /// added to Nodes only in the non-2.0 branch; with a null or 2.0 standard they stay
        /// reachable through their properties while absent from Nodes.
        /// </summary>
        public TIec61850ModelCDC_NodeDA rangeAng
        { get; set; }

        public TIec61850ModelCDC_NodeDA Quality
        { get; set; }

        public TIec61850ModelCDC_NodeDA Timestamp
        { get; set; }

        public TIec61850ModelCDC_NodeDA subEna
        { get; set; }

        public TIec61850ModelCDC_Vector_Settings subCVal
        { get; set; }

        public TIec61850ModelCDC_NodeDA subQ
        { get; set; }

        public TIec61850ModelCDC_NodeDA subID
        { get; set; }

        public TIec61850ModelCDC_NodeDA BlockEnabled
        { get; set; }


        public TIec61850ModelCDC_Unit_Settings units
        { get; set; }

        public TIec61850ModelCDC_NodeDA Deadband
        { get; set; }

        public TIec61850ModelCDC_NodeDA AngleDeadband
        { get; set; }

        public TIec61850ModelCDC_NodeDA zeroDb
        { get; set; }

        public TIec61850ModelCDC_RangeConfig_Settings rangeC
        { get; set; }

        public TIec61850ModelCDC_RangeConfig_Settings rangeAngC
        { get; set; }

        public TIec61850ModelCDC_ScaledValueConfig_Settings MagnitudeScaleConfig
        { get; set; }

        public TIec61850ModelCDC_ScaledValueConfig_Settings AngleScaleConfig
        { get; set; }

        public TIec61850ModelCDC_NodeDA angRef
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
        /// The branch reads model.Iec61850.Standart, so model and model.Iec61850 must be non-null;
        /// only Standart itself may be null, and the null case follows the Edition 2.0 path.
        /// </summary>
        public TIec61850ModelCDC_CMV_Settings(Encs3mEXModel model)
        {
            // Вектор
            instCVal = new TIec61850ModelCDC_Vector_Settings(model) { Name = "instCVal" };

            // Вектор
            cVal = new TIec61850ModelCDC_Vector_Settings(model) { Name = "cVal" };
            range = new TIec61850ModelCDC_NodeDA() { Name = "range", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
            // q, t and subQ set only a Name, leaving DataType at the NodeDA default; the other
            // simple attributes fix their type here.
            Quality = new TIec61850ModelCDC_NodeDA() { Name = "q" };
            Timestamp = new TIec61850ModelCDC_NodeDA() { Name = "t" };

            subEna = new TIec61850ModelCDC_NodeDA() { Name = "subEna", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            // subCVal is a vector child like cVal, so its inner attributes come from the
            // Vector_Settings constructor with this model, not from this class.
            subCVal = new TIec61850ModelCDC_Vector_Settings(model) { Name = "subCVal" };
            subQ = new TIec61850ModelCDC_NodeDA() { Name = "subQ" };

            subID = new TIec61850ModelCDC_NodeDA() { Name = "subID", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

            // units, rangeC and the two scaled-value configs (magSVC, angSVC) are composite
            // children that also receive model.
            units = new TIec61850ModelCDC_Unit_Settings(model) { Name = "units" };
            Deadband = new TIec61850ModelCDC_NodeDA() { Name = "db", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U };
            zeroDb = new TIec61850ModelCDC_NodeDA() { Name = "zeroDb" };
            rangeC = new TIec61850ModelCDC_RangeConfig_Settings(model) { Name = "rangeC" };
            MagnitudeScaleConfig = new TIec61850ModelCDC_ScaledValueConfig_Settings(model) { Name = "magSVC" };
            AngleScaleConfig = new TIec61850ModelCDC_ScaledValueConfig_Settings(model) { Name = "angSVC" };
            angRef = new TIec61850ModelCDC_NodeDA() { Name = "angRef", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
            smpRate = new TIec61850ModelCDC_NodeDA() { Name = "smpRate", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U };

            Description = new TIec61850ModelCDC_NodeDA() { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

            DisplayUnit = new TIec61850ModelCDC_NodeDA() { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };

            CdcNamespace = new TIec61850ModelCDC_NodeDA() { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            cdcName = new TIec61850ModelCDC_NodeDA() { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dataNs = new TIec61850ModelCDC_NodeDA() { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };


            // These four are built before the branch, so they exist even when the branch below
            // leaves them out of Nodes.
            rangeAng = new TIec61850ModelCDC_NodeDA() { Name = "rangeAng", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
            BlockEnabled = new TIec61850ModelCDC_NodeDA() { Name = "blkEna", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            AngleDeadband = new TIec61850ModelCDC_NodeDA() { Name = "dbAng", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U };
            rangeAngC = new TIec61850ModelCDC_RangeConfig_Settings(model) { Name = "rangeAngC" };

            // Example: with Standart null, the || short-circuits, the first branch runs and 22
            // entries are added ending with dataNs; with any edition other than Edition_2_0 the
            // second branch adds 26, with rangeAng fourth, right after range.
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition_2_0)
            {
                // The 2.0 sequence: an attribute shared by both editions must be added here and in
                // the else branch, or one edition will lack it.
                Nodes.Add(instCVal);

                Nodes.Add(cVal);
                Nodes.Add(range);
                Nodes.Add(Quality);
                Nodes.Add(Timestamp);

                Nodes.Add(subEna);
                Nodes.Add(subCVal);
                Nodes.Add(subQ);

                Nodes.Add(subID);

                Nodes.Add(units);
                Nodes.Add(Deadband);
                Nodes.Add(zeroDb);
                Nodes.Add(rangeC);
                Nodes.Add(MagnitudeScaleConfig);
                Nodes.Add(AngleScaleConfig);
                Nodes.Add(angRef);
                Nodes.Add(smpRate);

                Nodes.Add(Description);

                Nodes.Add(DisplayUnit);

                Nodes.Add(CdcNamespace);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
            else
            {
                // Same order as the 2.0 branch with four insertions: rangeAng after range, blkEna
                // after subID, dbAng after db and rangeAngC after rangeC.
                Nodes.Add(instCVal);

                Nodes.Add(cVal);
                Nodes.Add(range);
                Nodes.Add(rangeAng);
                Nodes.Add(Quality);
                Nodes.Add(Timestamp);

                Nodes.Add(subEna);
                Nodes.Add(subCVal);
                Nodes.Add(subQ);

                Nodes.Add(subID);

                Nodes.Add(BlockEnabled);
                Nodes.Add(units);
                Nodes.Add(Deadband);
                Nodes.Add(AngleDeadband);
                Nodes.Add(zeroDb);
                Nodes.Add(rangeC);
                Nodes.Add(rangeAngC);
                Nodes.Add(MagnitudeScaleConfig);
                Nodes.Add(AngleScaleConfig);
                Nodes.Add(angRef);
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
