/*
 * Builds fixed child layouts for five settings data objects of an IEC 61850 device model. Each
 * class is a TIec61850ModelCDC_NodeDO whose constructor creates its data attributes and
 * sub-objects with short names and data types, then appends them to the inherited Nodes list in a
 * set order. Four of the constructors read the model's standard edition and append a shorter list
 * when it is null or FIRST_EDITION, and a longer list otherwise. DEL_Settings has no branch of its
 * own but inherits that choice through its three CMV_Settings children. A property and its Nodes
 * entry refer to the same object, so a write through either reaches the same node.
 */
using System.Runtime.Serialization;
using PeldeZa.Devices.Encs.Encs3mV2.Model;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    /// <summary>
    /// Each instance owns a fresh set of child nodes; no two CSD_Settings objects share one. The
    /// properties below carry no DataMember attribute, so DataContractSerializer leaves them out
    /// and only the members of the base type decide what it writes.
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_CSD_Settings : TIec61850ModelCDC_NodeDO
    {
        /// <summary>
        /// xUnit, yUnit and zUnit are composite unit sub-objects that receive the model in their
        /// constructors, unlike the plain attribute nodes.
        /// </summary>
        public TIec61850ModelCDC_Unit_Settings xUnit { get; set; }
        public TIec61850ModelCDC_NodeDA XDescription { get; set; }
        public TIec61850ModelCDC_NodeDA XUnicodeDescription { get; set; }

        public TIec61850ModelCDC_Unit_Settings yUnit { get; set; }
        public TIec61850ModelCDC_NodeDA YDescription { get; set; }
        public TIec61850ModelCDC_NodeDA YUnicodeDescription { get; set; }
		/// <summary>
		/// The z axis trio and the xDU and yDU Unicode descriptions exist on every instance but
		/// enter Nodes only in the branch for a later edition.
		/// </summary>
		public TIec61850ModelCDC_Unit_Settings zUnit { get; set; }
		public TIec61850ModelCDC_NodeDA ZDescription { get; set; }
		public TIec61850ModelCDC_NodeDA ZUnicodeDescription { get; set; }
        /// <summary>
        /// numPts is typed INT16U, so any count it carries fits 0 to 65535; nothing here ties its
        /// value to the number of crvPts children.
        /// </summary>
        public TIec61850ModelCDC_NodeDA	numPts { get; set; }
        public TIec61850ModelCDC_NodeDO CurvePoints { get; set; }
        public TIec61850ModelCDC_NodeDA Description { get; set; }
        public TIec61850ModelCDC_NodeDA UnicodeDescription { get; set; }
        public TIec61850ModelCDC_NodeDA CdcNamespace { get; set; }
        public TIec61850ModelCDC_NodeDA cdcName { get; set; }
        public TIec61850ModelCDC_NodeDA dataNs { get; set; }

        /// <summary>
        /// The model must be non-null with non-null Iec61850 and deviceInfo.version, because the
        /// loop and the edition test dereference them; only Standart itself may be null.
        /// </summary>
        public TIec61850ModelCDC_CSD_Settings(Encs3mV2Model model)
        {
            xUnit = new TIec61850ModelCDC_Unit_Settings(model) { Name = "xUnit" };
            // xD, yD and zD are VISIBLE_STRING while xDU, yDU and zDU are UNICODE_STRING, giving
            // each axis a plain text node and a Unicode text node.
            XDescription = new TIec61850ModelCDC_NodeDA() { Name = "xD", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            yUnit = new TIec61850ModelCDC_Unit_Settings(model) { Name = "yUnit" };
            YDescription = new TIec61850ModelCDC_NodeDA() { Name = "yD", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            numPts = new TIec61850ModelCDC_NodeDA() { Name = "numPts", DataType = TIec61850ModelCDC_DataTypeEnum.INT16U };
            // crvPts is a plain NodeDO container; the point entries become its own children, not
            // children of this object.
            CurvePoints = new TIec61850ModelCDC_NodeDO() { Name = "crvPts" };
            // The upper bound comes from the firmware version cast to Encs3mV2Version and is
            // evaluated again on every pass; if it returns zero or less, crvPts stays empty.
            for (int i = 0; i < Encs3mV3Constants.IEC61850_MODEL_CDC_CSD_MAX_POINTS((Encs3mV2Version)model.deviceInfo.version.ver_proshivka); i++)
            {
                // Each point is named by its index in brackets, so with a bound of 3 the children
                // are [0], [1] and [2].
                CurvePoints.Nodes.Add(new TIec61850ModelCDC_Point_Settings(model) { Name = string.Format("[{0}]", i)});
            }
            Description = new TIec61850ModelCDC_NodeDA() { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            UnicodeDescription = new TIec61850ModelCDC_NodeDA() { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
            CdcNamespace = new TIec61850ModelCDC_NodeDA() { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            cdcName = new TIec61850ModelCDC_NodeDA() { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dataNs = new TIec61850ModelCDC_NodeDA() { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            // The Unicode and z axis nodes are built here even for a first edition model, where
            // they stay detached from Nodes.
            XUnicodeDescription = new TIec61850ModelCDC_NodeDA() { Name = "xDU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
            YUnicodeDescription = new TIec61850ModelCDC_NodeDA() { Name = "yDU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
            zUnit = new TIec61850ModelCDC_Unit_Settings(model) { Name = "zUnit" };
            ZDescription = new TIec61850ModelCDC_NodeDA() { Name = "zD", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            ZUnicodeDescription = new TIec61850ModelCDC_NodeDA() { Name = "zDU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };

            // Short-circuit evaluation makes a null Standart count as first edition without
            // reading Edition; any other edition value goes to the else branch.
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == IEC61850_STANDART_EDITION_ENUM.FIRST_EDITION)
            {
                // First edition layout: 11 children covering the x and y axes only, with no
                // Unicode axis descriptions and no z axis.
                Nodes.Add(xUnit);
                Nodes.Add(XDescription);
                Nodes.Add(yUnit);
                Nodes.Add(YDescription);
                Nodes.Add(numPts);
                Nodes.Add(CurvePoints);
                Nodes.Add(Description);
                Nodes.Add(UnicodeDescription);
                Nodes.Add(CdcNamespace);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
            else
            {
                // Later edition layout: 16 children. Each axis gets its unit, description and
                // Unicode description in that order before numPts and crvPts, and the trailing
                // attributes keep the same relative order as in the first edition list.
                Nodes.Add(xUnit);
                Nodes.Add(XDescription);
                Nodes.Add(XUnicodeDescription);
                Nodes.Add(yUnit);
                Nodes.Add(YDescription);
                Nodes.Add(YUnicodeDescription);
                Nodes.Add(zUnit);
                Nodes.Add(ZDescription);
                Nodes.Add(ZUnicodeDescription);
                Nodes.Add(numPts);
                Nodes.Add(CurvePoints);
                Nodes.Add(Description);
                Nodes.Add(UnicodeDescription);
                Nodes.Add(CdcNamespace);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
        }
    }
    
    /// <summary>
    /// Holds descriptive text attributes plus three FLOAT32 coordinates; every attribute other than
    /// latitude, longitude and altitude is VISIBLE_STRING, or UNICODE_STRING for dU.
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_DPL_Settings : TIec61850ModelCDC_NodeDO
    {
        public TIec61850ModelCDC_NodeDA vendor { get; set; }
        public TIec61850ModelCDC_NodeDA HardwareRevision { get; set; }
        public TIec61850ModelCDC_NodeDA SoftwareRevision { get; set; }
        public TIec61850ModelCDC_NodeDA serNum { get; set; }
        /// <summary>
        /// _model is only the property name; the node it holds is named model, and it is distinct
        /// from the Encs3mV2Model passed to the constructor.
        /// </summary>
        public TIec61850ModelCDC_NodeDA _model { get; set; }
        public TIec61850ModelCDC_NodeDA location { get; set; }
        /// <summary>
        /// da_name holds the node named name.
        /// </summary>
        public TIec61850ModelCDC_NodeDA da_name { get; set; }
        public TIec61850ModelCDC_NodeDA owner { get; set; }
        public TIec61850ModelCDC_NodeDA ePSName { get; set; }
        public TIec61850ModelCDC_NodeDA primeOper { get; set; }
        public TIec61850ModelCDC_NodeDA secondOper { get; set; }
        public TIec61850ModelCDC_NodeDA latitude { get; set; }
        public TIec61850ModelCDC_NodeDA longitude { get; set; }
        public TIec61850ModelCDC_NodeDA altitude { get; set; }
        public TIec61850ModelCDC_NodeDA MridName { get; set; }
        public TIec61850ModelCDC_NodeDA Description { get; set; }
        public TIec61850ModelCDC_NodeDA UnicodeDescription { get; set; }
        public TIec61850ModelCDC_NodeDA CdcNamespace { get; set; }
        public TIec61850ModelCDC_NodeDA cdcName { get; set; }
        public TIec61850ModelCDC_NodeDA dataNs { get; set; }

        /// <summary>
        /// Unlike the CSD and CMV constructors, this one passes the model to no child. It reads the
        /// model only for the edition test, which needs model and model.Iec61850 to be non-null.
        /// </summary>
        public TIec61850ModelCDC_DPL_Settings (Encs3mV2Model model)
        {
            // Every node is created before the edition test, so both layouts pick from the same
            // instances.
            vendor = new TIec61850ModelCDC_NodeDA() { Name = "vendor", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            HardwareRevision = new TIec61850ModelCDC_NodeDA() { Name = "hwRev", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            SoftwareRevision = new TIec61850ModelCDC_NodeDA() { Name = "swRev", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            serNum = new TIec61850ModelCDC_NodeDA() { Name = "serNum", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            _model = new TIec61850ModelCDC_NodeDA() { Name = "model", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            location = new TIec61850ModelCDC_NodeDA() { Name = "location", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            CdcNamespace = new TIec61850ModelCDC_NodeDA() { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            cdcName = new TIec61850ModelCDC_NodeDA() { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dataNs = new TIec61850ModelCDC_NodeDA() { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            da_name = new TIec61850ModelCDC_NodeDA() { Name = "name", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            owner = new TIec61850ModelCDC_NodeDA() { Name = "owner", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            ePSName = new TIec61850ModelCDC_NodeDA() { Name = "ePSName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            primeOper = new TIec61850ModelCDC_NodeDA() { Name = "primeOper", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            secondOper = new TIec61850ModelCDC_NodeDA() { Name = "secondOper", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            // The three coordinates are the only numeric attributes in this class.
            latitude = new TIec61850ModelCDC_NodeDA() { Name = "latitude", DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32 };
            longitude = new TIec61850ModelCDC_NodeDA() { Name = "longitude", DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32 };
            altitude = new TIec61850ModelCDC_NodeDA() { Name = "altitude", DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32 };
            MridName = new TIec61850ModelCDC_NodeDA() { Name = "mRID", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            Description = new TIec61850ModelCDC_NodeDA() { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            UnicodeDescription = new TIec61850ModelCDC_NodeDA() { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
            
            // A null Standart selects the first edition list, as in the other settings classes.
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == IEC61850_STANDART_EDITION_ENUM.FIRST_EDITION)
            {
                // First edition layout: 9 children. It leaves out d and dU along with the name,
                // owner, operator, coordinate and mRID attributes, which stay built but detached.
                Nodes.Add(vendor);
                Nodes.Add(HardwareRevision);
                Nodes.Add(SoftwareRevision);
                Nodes.Add(serNum);
                Nodes.Add(_model);
                Nodes.Add(location);
                Nodes.Add(CdcNamespace);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
            else
            {
                // Later edition layout: 20 children. name through dU are inserted between location
                // and cdcNs, so the three namespace and name attributes stay last.
                Nodes.Add(vendor);
                Nodes.Add(HardwareRevision);
                Nodes.Add(SoftwareRevision);
                Nodes.Add(serNum);
                Nodes.Add(_model);
                Nodes.Add(location);
                Nodes.Add(da_name);
                Nodes.Add(owner);
                Nodes.Add(ePSName);
                Nodes.Add(primeOper);
                Nodes.Add(secondOper);
                Nodes.Add(latitude);
                Nodes.Add(longitude);
                Nodes.Add(altitude);
                Nodes.Add(MridName);
                Nodes.Add(Description);
                Nodes.Add(UnicodeDescription);
                Nodes.Add(CdcNamespace);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
        }        
    }
    
    /// <summary>
    /// Holds revision, description and namespace attributes; only paramRev and valRev are INT32,
    /// and the rest are strings.
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_LPL_Settings : TIec61850ModelCDC_NodeDO
    {
        public TIec61850ModelCDC_NodeDA vendor { get; set; }
        public TIec61850ModelCDC_NodeDA SoftwareRevision { get; set; }
        public TIec61850ModelCDC_NodeDA Description { get; set; }
        public TIec61850ModelCDC_NodeDA UnicodeDescription { get; set; }
        /// <summary>
        /// configRev is a VISIBLE_STRING here, while paramRev and valRev are numeric.
        /// </summary>
        public TIec61850ModelCDC_NodeDA configRev { get; set; }
        public TIec61850ModelCDC_NodeDA paramRev { get; set; }
        public TIec61850ModelCDC_NodeDA valRev { get; set; }
        public TIec61850ModelCDC_NodeDA LogicalDeviceNamespace { get; set; }
        public TIec61850ModelCDC_NodeDA LogicalNodeNamespace { get; set; }
        public TIec61850ModelCDC_NodeDA CdcNamespace { get; set; }
        public TIec61850ModelCDC_NodeDA cdcName { get; set; }
        public TIec61850ModelCDC_NodeDA dataNs { get; set; }

        /// <summary>
        /// Needs model and model.Iec61850 to be non-null for the edition test; no child receives
        /// the model.
        /// </summary>
        public TIec61850ModelCDC_LPL_Settings(Encs3mV2Model model)
        {
            vendor = new TIec61850ModelCDC_NodeDA() { Name = "vendor", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            SoftwareRevision = new TIec61850ModelCDC_NodeDA() { Name = "swRev", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            Description = new TIec61850ModelCDC_NodeDA() { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            UnicodeDescription = new TIec61850ModelCDC_NodeDA() { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
            configRev = new TIec61850ModelCDC_NodeDA() { Name = "configRev", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            LogicalDeviceNamespace = new TIec61850ModelCDC_NodeDA() { Name = "ldNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            LogicalNodeNamespace = new TIec61850ModelCDC_NodeDA() { Name = "lnNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            CdcNamespace = new TIec61850ModelCDC_NodeDA() { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            cdcName = new TIec61850ModelCDC_NodeDA() { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dataNs = new TIec61850ModelCDC_NodeDA() { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            paramRev = new TIec61850ModelCDC_NodeDA() { Name = "paramRev", DataType = TIec61850ModelCDC_DataTypeEnum.INT32 };
            valRev = new TIec61850ModelCDC_NodeDA() { Name = "valRev", DataType = TIec61850ModelCDC_DataTypeEnum.INT32 };

            // Both lists begin with vendor, swRev, d, dU and configRev and end with ldNs, lnNs,
            // cdcNs, cdcName and dataNs; they differ only in paramRev and valRev.
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == IEC61850_STANDART_EDITION_ENUM.FIRST_EDITION)
            {
                
                // First edition layout: 10 children.
                Nodes.Add(vendor);
                Nodes.Add(SoftwareRevision);
                Nodes.Add(Description);
                Nodes.Add(UnicodeDescription);
                Nodes.Add(configRev);
                Nodes.Add(LogicalDeviceNamespace);
                Nodes.Add(LogicalNodeNamespace);
                Nodes.Add(CdcNamespace);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
                
            }
            else
            {
                // Later edition layout: 12 children, with paramRev and valRev placed directly
                // after configRev.
                Nodes.Add(vendor);
                Nodes.Add(SoftwareRevision);
                Nodes.Add(Description);
                Nodes.Add(UnicodeDescription);
                Nodes.Add(configRev);
                Nodes.Add(paramRev);
                Nodes.Add(valRev);
                Nodes.Add(LogicalDeviceNamespace);
                Nodes.Add(LogicalNodeNamespace);
                Nodes.Add(CdcNamespace);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
        }
    }
    
    /// <summary>
    /// Holds a vector value in several forms (instCVal, cVal and subCVal) with quality, time,
    /// deadband, range and scaling settings. DEL_Settings builds three of these, so a change here
    /// changes each of its phases.
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_CMV_Settings : TIec61850ModelCDC_NodeDO
    {
        /// <summary>
        /// The three vector properties are separate Vector_Settings instances, each built with the
        /// model.
        /// </summary>
        public TIec61850ModelCDC_Vector_Settings instCVal { get; set; }
        public TIec61850ModelCDC_Vector_Settings cVal { get; set; }
        public TIec61850ModelCDC_NodeDA range { get; set; }
        public TIec61850ModelCDC_NodeDA rangeAng { get; set; }
        /// <summary>
        /// q, t, subQ and zeroDb are created without a DataType, so they keep whatever default
        /// NodeDA assigns.
        /// </summary>
        public TIec61850ModelCDC_NodeDA Quality { get; set; }
        public TIec61850ModelCDC_NodeDA Timestamp { get; set; }
        public TIec61850ModelCDC_NodeDA subEna { get; set; }
        public TIec61850ModelCDC_Vector_Settings subCVal { get; set; }
        public TIec61850ModelCDC_NodeDA subQ { get; set; }
        public TIec61850ModelCDC_NodeDA subID { get; set; }
        public TIec61850ModelCDC_NodeDA BlockEnabled { get; set; }
        public TIec61850ModelCDC_Unit_Settings units { get; set; }
        public TIec61850ModelCDC_NodeDA Deadband { get; set; }
        public TIec61850ModelCDC_NodeDA AngleDeadband { get; set; }
        public TIec61850ModelCDC_NodeDA zeroDb { get; set; }
        public TIec61850ModelCDC_RangeConfig_Settings rangeC { get; set; }
        public TIec61850ModelCDC_RangeConfig_Settings rangeAngC { get; set; }
        public TIec61850ModelCDC_ScaledValueConfig_Settings MagnitudeScaleConfig { get; set; }
        public TIec61850ModelCDC_ScaledValueConfig_Settings AngleScaleConfig { get; set; }
        public TIec61850ModelCDC_NodeDA angRef { get; set; }
        public TIec61850ModelCDC_NodeDA smpRate { get; set; }
        public TIec61850ModelCDC_NodeDA Description { get; set; }
        public TIec61850ModelCDC_NodeDA UnicodeDescription { get; set; }
        public TIec61850ModelCDC_NodeDA CdcNamespace { get; set; }
        public TIec61850ModelCDC_NodeDA cdcName { get; set; }
        public TIec61850ModelCDC_NodeDA dataNs { get; set; }

        /// <summary>
        /// Apart from the edition test, the model goes to every composite child: the three vectors,
        /// units, both range configs and both scale configs.
        /// </summary>
        public TIec61850ModelCDC_CMV_Settings(Encs3mV2Model model)
        {
            instCVal = new TIec61850ModelCDC_Vector_Settings(model) { Name = "instCVal" };
            cVal = new TIec61850ModelCDC_Vector_Settings(model) { Name = "cVal" };
            range = new TIec61850ModelCDC_NodeDA() { Name = "range", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
            Quality = new TIec61850ModelCDC_NodeDA() { Name = "q" };
            Timestamp = new TIec61850ModelCDC_NodeDA() { Name = "t" };
            subEna = new TIec61850ModelCDC_NodeDA() { Name = "subEna", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            subCVal = new TIec61850ModelCDC_Vector_Settings(model) { Name = "subCVal" };
            subQ = new TIec61850ModelCDC_NodeDA() { Name = "subQ" };
            subID = new TIec61850ModelCDC_NodeDA() { Name = "subID", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            units = new TIec61850ModelCDC_Unit_Settings(model) { Name = "units" };
            // db, dbAng and smpRate are INT32U, so none of them can hold a negative value.
            Deadband = new TIec61850ModelCDC_NodeDA() { Name = "db", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U };
            zeroDb = new TIec61850ModelCDC_NodeDA() { Name = "zeroDb" };
            rangeC = new TIec61850ModelCDC_RangeConfig_Settings(model) { Name = "rangeC" };
            MagnitudeScaleConfig = new TIec61850ModelCDC_ScaledValueConfig_Settings(model) { Name = "magSVC" };
            AngleScaleConfig = new TIec61850ModelCDC_ScaledValueConfig_Settings(model) { Name = "angSVC" };
            angRef = new TIec61850ModelCDC_NodeDA() { Name = "angRef", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
            smpRate = new TIec61850ModelCDC_NodeDA() { Name = "smpRate", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U };
            Description = new TIec61850ModelCDC_NodeDA() { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            UnicodeDescription = new TIec61850ModelCDC_NodeDA() { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
            CdcNamespace = new TIec61850ModelCDC_NodeDA() { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            cdcName = new TIec61850ModelCDC_NodeDA() { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dataNs = new TIec61850ModelCDC_NodeDA() { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            // rangeAng, blkEna, dbAng and rangeAngC are constructed after the others but are added
            // only in the later edition list, where each sits beside its magnitude counterpart.
            rangeAng = new TIec61850ModelCDC_NodeDA() { Name = "rangeAng", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
            BlockEnabled = new TIec61850ModelCDC_NodeDA() { Name = "blkEna", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            AngleDeadband = new TIec61850ModelCDC_NodeDA() { Name = "dbAng", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U };
            rangeAngC = new TIec61850ModelCDC_RangeConfig_Settings(model) { Name = "rangeAngC" };

            // A null Standart selects the first edition list here too.
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == IEC61850_STANDART_EDITION_ENUM.FIRST_EDITION)
            {
                // First edition layout: 22 children, with a single range, deadband and range
                // config that cover the magnitude only.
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
                Nodes.Add(UnicodeDescription);
                Nodes.Add(CdcNamespace);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
            else
            {
                // Later edition layout: 26 children. rangeAng follows range, blkEna precedes
                // units, dbAng follows db and rangeAngC follows rangeC, so each angle entry sits
                // next to its magnitude entry.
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
                Nodes.Add(UnicodeDescription);
                Nodes.Add(CdcNamespace);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
        }
    }
    
    /// <summary>
    /// Groups three CMV_Settings sub-objects named phsAB, phsBC and phsCA with one shared angRef
    /// and the common description and namespace attributes.
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_DEL_Settings : TIec61850ModelCDC_NodeDO
    {
        public TIec61850ModelCDC_CMV_Settings PhaseAB { get; set; }
        public TIec61850ModelCDC_CMV_Settings PhaseBC { get; set; }
        public TIec61850ModelCDC_CMV_Settings PhaseCA { get; set; }
        public TIec61850ModelCDC_NodeDA angRef { get; set; }
        public TIec61850ModelCDC_NodeDA Description { get; set; }
        public TIec61850ModelCDC_NodeDA UnicodeDescription { get; set; }
        public TIec61850ModelCDC_NodeDA CdcNamespace { get; set; }
        public TIec61850ModelCDC_NodeDA cdcName { get; set; }
        public TIec61850ModelCDC_NodeDA dataNs { get; set; }

        /// <summary>
        /// Builds three independent CMV_Settings, each running its own edition test on the same
        /// model. With a later edition model each phase ends up with 26 children, and with a first
        /// edition or null Standart model each has 22.
        /// </summary>
        public TIec61850ModelCDC_DEL_Settings(Encs3mV2Model model)
        {
            PhaseAB = new TIec61850ModelCDC_CMV_Settings(model) { Name = "phsAB" };
            PhaseBC = new TIec61850ModelCDC_CMV_Settings(model) { Name = "phsBC" };
            PhaseCA = new TIec61850ModelCDC_CMV_Settings(model) { Name = "phsCA" };
            // This angRef is separate from the angRef inside each phase CMV; the two levels do not
            // share a node.
            angRef = new TIec61850ModelCDC_NodeDA() { Name = "angRef", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
            Description = new TIec61850ModelCDC_NodeDA() { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            UnicodeDescription = new TIec61850ModelCDC_NodeDA() { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
            CdcNamespace = new TIec61850ModelCDC_NodeDA() { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            cdcName = new TIec61850ModelCDC_NodeDA() { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dataNs = new TIec61850ModelCDC_NodeDA() { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

            // No edition branch here: all 9 children are added in this fixed order for every
            // model, even though the phase children differ by edition.
            Nodes.Add(PhaseAB);
            Nodes.Add(PhaseBC);
            Nodes.Add(PhaseCA);
            Nodes.Add(angRef);
            Nodes.Add(Description);
            Nodes.Add(UnicodeDescription);
            Nodes.Add(CdcNamespace);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);
        }
    }
}
