using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [DataContract]
    public class TIec61850ModelCDC_CSD_Settings : TIec61850ModelCDC_NodeDO
    {
        #region Data Atributes
        public TIec61850ModelCDC_Unit_Settings xUnit { get; set; }   //0..1 Unit
        public TIec61850ModelCDC_NodeDA XDescription { get; set; } //0..1 VISIBLE STRING255 x Col Axes Description
        public TIec61850ModelCDC_NodeDA XDescriptionUnicode { get; set; }    //0..1 UNICODE STRING255 x Col Axes Description Unicode
        public TIec61850ModelCDC_Unit_Settings yUnit { get; set; }   //0..1 Unit
        public TIec61850ModelCDC_NodeDA YDescription { get; set; } //0..1 VISIBLE STRING255 y Row Axes Description
        public TIec61850ModelCDC_NodeDA YDescriptionUnicode { get; set; }    //0..1 UNICODE STRING255 y Row Axes Description Unicode
        public TIec61850ModelCDC_Unit_Settings zUnit { get; set; }   //0..1 Unit
        public TIec61850ModelCDC_NodeDA ZDescription { get; set; }     //0..1 VISIBLE STRING255 z Plane Axes Description
        public TIec61850ModelCDC_NodeDA ZDescriptionUnicode { get; set; }    //0..1 UNICODE STRING255 z Plane Axes Description Unicode
        public TIec61850ModelCDC_NodeDA numPts { get; set; } //1 INT16U    Number of actual points used
        public TIec61850ModelCDC_NodeDO CurvePoints { get; set; } //1..*  A list of cartesian points(*)
        #endregion
        #region Others Atributes
        public TIec61850ModelCDC_NodeDA Description { get; set; }      //0..1 VISIBLE STRING255 Description
        public TIec61850ModelCDC_NodeDA DescriptionUnicode { get; set; }     //0..1 UNICODE STRING255 Description Un
        public TIec61850ModelCDC_NodeDA CdcNamespace { get; set; }  //0..1 VISIBLE STRING255 CDC specific namespace tag
        public TIec61850ModelCDC_NodeDA cdcName { get; set; }//0..1 VISIBLE STRING255 Inherited from CDC definition
        public TIec61850ModelCDC_NodeDA dataNs { get; set; } //0..1 VISIBLE STRING255 Data Namespace tag used for private extension
        
        #endregion

        /// <summary>
        /// Builds the curve attributes and a fixed number of point slots, then lists them in Nodes
        /// by standard edition. The model must have deviceInfo.version and Iec61850 set, because
        /// both are read without null checks.
        /// </summary>
        public TIec61850ModelCDC_CSD_Settings(Encs3mEXModel model)
            : base()
        {
            xUnit = new TIec61850ModelCDC_Unit_Settings(model) { Name = "xUnit" };   //0..1 Unit
            XDescription = new TIec61850ModelCDC_NodeDA() { Name = "xD", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING }; //0..1    VISIBLE STRING255 x Col Axes Description
            yUnit = new TIec61850ModelCDC_Unit_Settings(model) { Name = "yUnit" };   //0..1 Unit
            YDescription = new TIec61850ModelCDC_NodeDA() { Name = "yD", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING }; //0..1 VISIBLE STRING255 y Row Axes Description
            numPts = new TIec61850ModelCDC_NodeDA() { Name = "numPts", DataType = TIec61850ModelCDC_DataTypeEnum.INT16U }; //1 INT16U    Number of actual points used
            CurvePoints = new TIec61850ModelCDC_NodeDO(){ Name = "crvPts" };
            // The number of point slots depends on the firmware version read from the device info
            // and cast to Encs3mEXVersion. The loop bound is evaluated again on every pass, so it
            // must return the same value each time. If it returns zero or less, crvPts is left
            // with no children.
            for (int i=0; i<Encs3mEXConstants.IEC61850_MODEL_CDC_CSD_MAX_POINTS((Encs3mEXVersion)model.deviceInfo.version.ver_proshivka); i++)
            {
                // Slots are named by index in brackets, so with a limit of 3 the children are
                // "[0]", "[1]" and "[2]". numPts is a separate attribute and is not tied to this
                // count here.
                CurvePoints.Nodes.Add(new TIec61850ModelCDC_Point_Settings(model) { Name = string.Format("[{0}]", i) });
            }

            Description = new TIec61850ModelCDC_NodeDA() {Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING }; //0..1 VISIBLE STRING255 Description
            DescriptionUnicode = new TIec61850ModelCDC_NodeDA() { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING }; //0..1 UNICODE STRING255 Description Un
            CdcNamespace = new TIec61850ModelCDC_NodeDA() { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING}; //0..1 VISIBLE STRING255 CDC specific namespace tag
            cdcName = new TIec61850ModelCDC_NodeDA() { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING }; //0..1 VISIBLE STRING255 Inherited from CDC definition
            dataNs = new TIec61850ModelCDC_NodeDA() { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING }; //0..1 VISIBLE STRING255 Data Namespace tag used for private extension

            XDescriptionUnicode = new TIec61850ModelCDC_NodeDA(){Name="xDU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING}; 
            YDescriptionUnicode = new TIec61850ModelCDC_NodeDA(){Name="yDU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING}; 
            zUnit= new TIec61850ModelCDC_Unit_Settings(model){Name="zUnit"}; 
            ZDescription= new TIec61850ModelCDC_NodeDA(){Name="zD", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING}; 
            ZDescriptionUnicode= new TIec61850ModelCDC_NodeDA(){Name="zDU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING}; 

            // A missing standard selection falls back to the Edition 1 list. That list has no
            // Unicode axis descriptions and no z axis, although those objects are still built
            // below.
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition_1)
            {
                Nodes.Add(xUnit);
                Nodes.Add(XDescription);
                Nodes.Add(yUnit);
                Nodes.Add(YDescription);
                Nodes.Add(numPts);
                Nodes.Add(CurvePoints);
                Nodes.Add(Description);
                Nodes.Add(DescriptionUnicode);
                Nodes.Add(CdcNamespace);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
            else
            {
                // This list inserts xDU after xD and yDU after yD, and adds the z axis triple
                // before numPts, so it has 16 entries against 11.
                Nodes.Add(xUnit);
                Nodes.Add(XDescription);
                Nodes.Add(XDescriptionUnicode);
                Nodes.Add(yUnit);
                Nodes.Add(YDescription);
                Nodes.Add(YDescriptionUnicode);
                Nodes.Add(zUnit);
                Nodes.Add(ZDescription);
                Nodes.Add(ZDescriptionUnicode);
                Nodes.Add(numPts);
                Nodes.Add(CurvePoints);
                Nodes.Add(Description);
                Nodes.Add(DescriptionUnicode);
                Nodes.Add(CdcNamespace);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
        }
    }
}
