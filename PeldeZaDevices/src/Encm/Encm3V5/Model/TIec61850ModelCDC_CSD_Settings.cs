/*
 * Builds the attribute tree of a curve shape description data object. The constructor first
 * creates every child node, including a crvPts container whose point children depend on the device
 * firmware version. It then appends the nodes to the inherited Nodes collection in a sequence
 * chosen by the IEC 61850 edition in model.Iec61850.Standart, with a null Standart treated as
 * edition 1. Edition 1 gets 11 children. Edition 2 gets 16, adding the z axis and the xDU, yDU and
 * zDU unit text nodes; unselected nodes remain reachable only through their properties.
 */
using System;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    [DataContract()]
    public class TIec61850ModelCDC_CSD_Settings : TIec61850ModelCDC_NodeDO
    {
        public TIec61850ModelCDC_Unit_Settings xUnit { get; set; }
        public TIec61850ModelCDC_NodeDA XDataDescription { get; set; }
        public TIec61850ModelCDC_NodeDA XDataUnit { get; set; }
        public TIec61850ModelCDC_Unit_Settings yUnit { get; set; }
        public TIec61850ModelCDC_NodeDA YDataDescription { get; set; }
        public TIec61850ModelCDC_NodeDA YDataUnit { get; set; }
        public TIec61850ModelCDC_Unit_Settings zUnit { get; set; }
        public TIec61850ModelCDC_NodeDA ZDataDescription { get; set; }
        public TIec61850ModelCDC_NodeDA ZDataUnit { get; set; }
        public TIec61850ModelCDC_NodeDA numPts { get; set; }
        public TIec61850ModelCDC_NodeDO CurvePoints { get; set; }
        public TIec61850ModelCDC_NodeDA Description { get; set; }
        public TIec61850ModelCDC_NodeDA DescriptionUnicode { get; set; }
        public TIec61850ModelCDC_NodeDA CdcNamespace { get; set; }
        public TIec61850ModelCDC_NodeDA cdcName { get; set; }
        public TIec61850ModelCDC_NodeDA dataNs { get; set; }

        /// <summary>
        /// Узел «Описание формы кривой»
        /// </summary>
        public TIec61850ModelCDC_CSD_Settings(Encm3V5Model model)
        {
            // Unit children are built by their own class from the same model object. xUnit and
            // yUnit appear in both editions, zUnit only in edition 2.
            this.xUnit = new TIec61850ModelCDC_Unit_Settings(model) { Name = "xUnit" };
            this.XDataDescription = new TIec61850ModelCDC_NodeDA() { Name = "xD", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            this.yUnit = new TIec61850ModelCDC_Unit_Settings(model) { Name = "yUnit" };
            this.YDataDescription = new TIec61850ModelCDC_NodeDA() { Name = "yD", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            this.numPts = new TIec61850ModelCDC_NodeDA() { Name = "numPts", DataType = TIec61850ModelCDC_DataTypeEnum.INT16U };
            // crvPts is a plain container node. It gets no DataType, only the point children added
            // below, and is added to Nodes in both editions.
            this.CurvePoints = new TIec61850ModelCDC_NodeDO() { Name = "crvPts" };
            // The upper bound calls IEC61850_MODEL_CDC_CSD_MAX_POINTS with the firmware field cast
            // to Encm3V5Version, and that call is evaluated again on every iteration. Points are
            // named by index in brackets: a limit of 3 yields children "[0]", "[1]" and "[2]". A
            // limit of 0 or less leaves crvPts with no children. model.deviceInfo.version is
            // dereferenced, so it must not be null.
            for (int i = 0; i < Encm3V5Constants.IEC61850_MODEL_CDC_CSD_MAX_POINTS((Encm3V5Version)model.deviceInfo.version.ver_proshivka); i++)
                this.CurvePoints.Nodes.Add(new TIec61850ModelCDC_Point_Settings(model) { Name = String.Format("[{0}]", i) });
            this.Description = new TIec61850ModelCDC_NodeDA() { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            this.DescriptionUnicode = new TIec61850ModelCDC_NodeDA() { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
            this.CdcNamespace = new TIec61850ModelCDC_NodeDA() { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            this.cdcName = new TIec61850ModelCDC_NodeDA() { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            this.dataNs = new TIec61850ModelCDC_NodeDA() { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            // - Второе расширение модели -
            this.XDataUnit = new TIec61850ModelCDC_NodeDA() { Name = "xDU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
            this.YDataUnit = new TIec61850ModelCDC_NodeDA() { Name = "yDU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
            this.zUnit = new TIec61850ModelCDC_Unit_Settings(model) { Name = "zUnit" };
            this.ZDataDescription = new TIec61850ModelCDC_NodeDA() { Name = "zD", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            this.ZDataUnit = new TIec61850ModelCDC_NodeDA() { Name = "zDU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
            // === Выбор варианта модели ===
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition_1)
            {
                // Модель первого редактора
                this.Nodes.Add(this.xUnit);
                // In this list numPts and crvPts follow the x and y axis nodes, the same relative
                // place they keep in the edition 2 list.
                this.Nodes.Add(this.XDataDescription);
                this.Nodes.Add(this.yUnit);
                this.Nodes.Add(this.YDataDescription);
                this.Nodes.Add(this.numPts);
                this.Nodes.Add(this.CurvePoints);
                this.Nodes.Add(this.Description);
                this.Nodes.Add(this.DescriptionUnicode);
                this.Nodes.Add(this.CdcNamespace);
                this.Nodes.Add(this.cdcName);
                this.Nodes.Add(this.dataNs);
            }
            else
            {
                //  Модель второго редактора
                this.Nodes.Add(this.xUnit);
                // Edition 2 groups each axis as unit, description and unit text, in x, y, z order,
                // before numPts and crvPts.
                this.Nodes.Add(this.XDataDescription);
                this.Nodes.Add(this.XDataUnit);
                this.Nodes.Add(this.yUnit);
                this.Nodes.Add(this.YDataDescription);
                this.Nodes.Add(this.YDataUnit);
                this.Nodes.Add(this.zUnit);
                this.Nodes.Add(this.ZDataDescription);
                this.Nodes.Add(this.ZDataUnit);
                this.Nodes.Add(this.numPts);
                this.Nodes.Add(this.CurvePoints);
                this.Nodes.Add(this.Description);
                this.Nodes.Add(this.DescriptionUnicode);
                this.Nodes.Add(this.CdcNamespace);
                this.Nodes.Add(this.cdcName);
                this.Nodes.Add(this.dataNs);
            }
        }

    }
}
