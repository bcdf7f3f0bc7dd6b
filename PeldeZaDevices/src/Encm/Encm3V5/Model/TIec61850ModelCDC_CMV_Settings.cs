/*
 * Builds the attribute tree of a complex measured value data object for the device model. The
 * constructor first creates every child node and stores each in its own property. It then appends
 * a subset of them to the inherited Nodes collection, chosen by the IEC 61850 edition in
 * model.Iec61850.Standart. Nested children (vectors, units, range and scale configurations) are
 * built by their own classes from the same model object. The properties stay set even for nodes
 * that the chosen edition leaves out of Nodes, so reading a property alone does not tell whether
 * that node is part of the tree.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    /// <summary>
    /// With [DataContract] on the class, DataContractSerializer writes only members marked
    /// [DataMember], and none of the properties declared in this class carry that attribute.
    /// </summary>
    [DataContract()]
    public class TIec61850ModelCDC_CMV_Settings : TIec61850ModelCDC_NodeDO
    {
        /// <summary>
        /// Each property holds a node built once in the constructor. The Name string set there, not
        /// the property name, is the attribute name used in the tree: Quality is named "q",
        /// Timestamp "t" and DeadBand "db".
        /// </summary>
        public TIec61850ModelCDC_Vector_Settings instCVal { get; set; }
        public TIec61850ModelCDC_Vector_Settings cVal { get; set; }
        public TIec61850ModelCDC_NodeDA range { get; set; }
        public TIec61850ModelCDC_NodeDA rangeAng { get; set; }
        public TIec61850ModelCDC_NodeDA Quality { get; set; }
        public TIec61850ModelCDC_NodeDA Timestamp { get; set; }
        public TIec61850ModelCDC_NodeDA subEna { get; set; }
        public TIec61850ModelCDC_Vector_Settings subCVal { get; set; }
        public TIec61850ModelCDC_NodeDA subQ { get; set; }
        public TIec61850ModelCDC_NodeDA subID { get; set; }
        public TIec61850ModelCDC_NodeDA BlockEnabled { get; set; }
        public TIec61850ModelCDC_Unit_Settings units { get; set; }
        public TIec61850ModelCDC_NodeDA DeadBand { get; set; }
        public TIec61850ModelCDC_NodeDA AngleDeadBand { get; set; }
        public TIec61850ModelCDC_NodeDA zeroDb { get; set; }
        public TIec61850ModelCDC_RangeConfig_Settings rangeC { get; set; }
        public TIec61850ModelCDC_RangeConfig_Settings rangeAngC { get; set; }
        public TIec61850ModelCDC_ScaledValueConfig_Settings MagnitudeScaleConfig { get; set; }
        public TIec61850ModelCDC_ScaledValueConfig_Settings AngleScaleConfig { get; set; }
        public TIec61850ModelCDC_NodeDA angRef { get; set; }
        public TIec61850ModelCDC_NodeDA smpRate { get; set; }
        public TIec61850ModelCDC_NodeDA Description { get; set; }
        public TIec61850ModelCDC_NodeDA DescriptionUnicode { get; set; }
        public TIec61850ModelCDC_NodeDA CdcNamespace { get; set; }
        public TIec61850ModelCDC_NodeDA cdcName { get; set; }
        public TIec61850ModelCDC_NodeDA dataNs { get; set; }

        /// <summary>
        /// Узел «Комплексное измеренное значение»
        /// </summary>
        public TIec61850ModelCDC_CMV_Settings(Encm3V5Model model)
        {
            // All children are created before the edition check, so both branches below share the
            // same instances. Changing a Name or DataType here affects both editions.
            this.instCVal = new TIec61850ModelCDC_Vector_Settings(model) { Name = "instCVal" };
            this.cVal = new TIec61850ModelCDC_Vector_Settings(model) { Name = "cVal" };
            this.range = new TIec61850ModelCDC_NodeDA() { Name = "range", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
            // q, t, subQ and zeroDb get only a Name; their DataType is left at whatever the node
            // type starts with.
            this.Quality = new TIec61850ModelCDC_NodeDA() { Name = "q" };
            this.Timestamp = new TIec61850ModelCDC_NodeDA() { Name = "t" };
            this.subEna = new TIec61850ModelCDC_NodeDA() { Name = "subEna", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            this.subCVal = new TIec61850ModelCDC_Vector_Settings(model) { Name = "subCVal" };
            this.subQ = new TIec61850ModelCDC_NodeDA() { Name = "subQ" };
            this.subID = new TIec61850ModelCDC_NodeDA() { Name = "subID", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            this.units = new TIec61850ModelCDC_Unit_Settings(model) { Name = "units" };
            this.DeadBand = new TIec61850ModelCDC_NodeDA() { Name = "db", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U };
            this.zeroDb = new TIec61850ModelCDC_NodeDA() { Name = "zeroDb" };
            this.rangeC = new TIec61850ModelCDC_RangeConfig_Settings(model) { Name = "rangeC" };
            this.MagnitudeScaleConfig = new TIec61850ModelCDC_ScaledValueConfig_Settings(model) { Name = "magSVC" };
            this.AngleScaleConfig = new TIec61850ModelCDC_ScaledValueConfig_Settings(model) { Name = "angSVC" };
            this.angRef = new TIec61850ModelCDC_NodeDA() { Name = "angRef", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
            this.smpRate = new TIec61850ModelCDC_NodeDA() { Name = "smpRate", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U };
            this.Description = new TIec61850ModelCDC_NodeDA() { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            this.DescriptionUnicode = new TIec61850ModelCDC_NodeDA() { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
            this.CdcNamespace = new TIec61850ModelCDC_NodeDA() { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            this.cdcName = new TIec61850ModelCDC_NodeDA() { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            this.dataNs = new TIec61850ModelCDC_NodeDA() { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            // - Второе расширение модели -
            this.rangeAng = new TIec61850ModelCDC_NodeDA() { Name = "rangeAng", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
            // rangeAng, blkEna, dbAng and rangeAngC are the four nodes created here that only the
            // second branch adds to Nodes. Under edition 1 they exist as properties but stay
            // outside the tree.
            this.BlockEnabled = new TIec61850ModelCDC_NodeDA() { Name = "blkEna", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            this.AngleDeadBand = new TIec61850ModelCDC_NodeDA() { Name = "dbAng", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U };
            this.rangeAngC = new TIec61850ModelCDC_RangeConfig_Settings(model) { Name = "rangeAngC" };

            // === Выбор варианта модели ===
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition_1)
            {
                // Модель первого редактора
                this.Nodes.Add(this.instCVal);
                // A missing Standart counts as edition 1: the first branch runs when Standart is
                // null or its Edition is Edition_1, and any other Edition value takes the second
                // branch. model.Iec61850 itself is dereferenced, so it must not be null. This
                // branch appends 22 children in the sequence shown, which is the edition 2
                // sequence without its four extra nodes.
                this.Nodes.Add(this.cVal);
                this.Nodes.Add(this.range);
                this.Nodes.Add(this.Quality);
                this.Nodes.Add(this.Timestamp);
                this.Nodes.Add(this.subEna);
                this.Nodes.Add(this.subCVal);
                this.Nodes.Add(this.subQ);
                this.Nodes.Add(this.subID);
                this.Nodes.Add(this.units);
                this.Nodes.Add(this.DeadBand);
                this.Nodes.Add(this.zeroDb);
                this.Nodes.Add(this.rangeC);
                this.Nodes.Add(this.MagnitudeScaleConfig);
                this.Nodes.Add(this.AngleScaleConfig);
                this.Nodes.Add(this.angRef);
                this.Nodes.Add(this.smpRate);
                this.Nodes.Add(this.Description);
                this.Nodes.Add(this.DescriptionUnicode);
                this.Nodes.Add(this.CdcNamespace);
                this.Nodes.Add(this.cdcName);
                this.Nodes.Add(this.dataNs);
            }
            else
            {
                //  Модель второго редактора
                this.Nodes.Add(this.instCVal);
                // The second branch appends 26 children. The four extra nodes are placed after
                // their related attributes rather than at the end: rangeAng after range, blkEna
                // after subID, dbAng after db and rangeAngC after rangeC. The child sequence
                // therefore differs from edition 1 from the fourth position on.
                this.Nodes.Add(this.cVal);
                this.Nodes.Add(this.range);
                this.Nodes.Add(this.rangeAng);
                this.Nodes.Add(this.Quality);
                this.Nodes.Add(this.Timestamp);
                this.Nodes.Add(this.subEna);
                this.Nodes.Add(this.subCVal);
                this.Nodes.Add(this.subQ);
                this.Nodes.Add(this.subID);
                this.Nodes.Add(this.BlockEnabled);
                this.Nodes.Add(this.units);
                this.Nodes.Add(this.DeadBand);
                this.Nodes.Add(this.AngleDeadBand);
                this.Nodes.Add(this.zeroDb);
                this.Nodes.Add(this.rangeC);
                this.Nodes.Add(this.rangeAngC);
                this.Nodes.Add(this.MagnitudeScaleConfig);
                this.Nodes.Add(this.AngleScaleConfig);
                this.Nodes.Add(this.angRef);
                this.Nodes.Add(this.smpRate);
                this.Nodes.Add(this.Description);
                this.Nodes.Add(this.DescriptionUnicode);
                this.Nodes.Add(this.CdcNamespace);
                this.Nodes.Add(this.cdcName);
                this.Nodes.Add(this.dataNs);
            }
        }
    }
}
