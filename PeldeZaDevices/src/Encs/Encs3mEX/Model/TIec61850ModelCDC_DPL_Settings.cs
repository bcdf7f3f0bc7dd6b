using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// Device name plate information
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_DPL_Settings : TIec61850ModelCDC_NodeDO
    {

        #region Data Atributes
        public TIec61850ModelCDC_NodeDA vendor { get; set; }  //1 VISIBLE STRING255 Device vendor name
        public TIec61850ModelCDC_NodeDA HardwareRevision { get; set; }  //1 VISIBLE STRING255 Hardware revision
        public TIec61850ModelCDC_NodeDA SoftwareRevision { get; set; }  //1 VISIBLE STRING255 Software revision
        public TIec61850ModelCDC_NodeDA serNum { get; set; }  //1 VISIBLE STRING255 Unique function identification like serial number or MAC Address
        /// <summary>
        /// The leading underscore keeps this property from clashing with the constructor parameter
        /// named model. Its attribute name is still "model".
        /// </summary>
        public TIec61850ModelCDC_NodeDA _model { get; set; }  //1 VISIBLE STRING255 Model
        public TIec61850ModelCDC_NodeDA location { get; set; }  //1 VISIBLE STRING255 Information according to IEC 61850-5
        #endregion
        #region Others Atributes
        /// <summary>
        /// The property is named da_name, but the attribute is added under the name "name".
        /// </summary>
        public TIec61850ModelCDC_NodeDA da_name { get; set; }  //O VISIBLE STRING255 Device name
        public TIec61850ModelCDC_NodeDA owner { get; set; }  //O VISIBLE STRING255 Device owner
        public TIec61850ModelCDC_NodeDA ePSName { get; set; }  //O VISIBLE STRING255 EPS name where device is placed at
        public TIec61850ModelCDC_NodeDA primeOper { get; set; }  //O VISIBLE STRING255 Main operator
        public TIec61850ModelCDC_NodeDA secondOper { get; set; }  //O VISIBLE STRING255 Secondary operator
        public TIec61850ModelCDC_NodeDA latitude { get; set; }  //O FLOAT32 GPS
        public TIec61850ModelCDC_NodeDA longitude { get; set; }  //O FLOAT32 GPS
        public TIec61850ModelCDC_NodeDA altitude { get; set; }  //O FLOAT32 GPS
        public TIec61850ModelCDC_NodeDA Mrid { get; set; }  //O VISIBLE STRING255 Resource identification used for the communication interfaces see Annex A for details

        public TIec61850ModelCDC_NodeDA Description { get; set; }      //0..1 VISIBLE STRING255 Description
        public TIec61850ModelCDC_NodeDA DescriptionUnicode { get; set; }     //0..1 UNICODE STRING255 Description Un
        public TIec61850ModelCDC_NodeDA CdcNamespace { get; set; }  //0..1 VISIBLE STRING255 CDC specific namespace tag
        public TIec61850ModelCDC_NodeDA cdcName { get; set; }//0..1 VISIBLE STRING255 Inherited from CDC definition
        public TIec61850ModelCDC_NodeDA dataNs { get; set; } //0..1 VISIBLE STRING255 Data Namespace tag used for private extension
        #endregion

        /// <summary>
        /// Creates all name plate attributes, then lists them in Nodes by standard edition. The
        /// model is used only to read the selected standard, and its Iec61850 property must not be
        /// null.
        /// </summary>
        public TIec61850ModelCDC_DPL_Settings(Encs3mEXModel model)
            : base()
        {
            vendor = new TIec61850ModelCDC_NodeDA() { Name = "vendor", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };  //1 VISIBLE STRING255 Device vendor name
            HardwareRevision = new TIec61850ModelCDC_NodeDA() { Name = "hwRev", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };  //1 VISIBLE STRING255 Hardware revision
            SoftwareRevision = new TIec61850ModelCDC_NodeDA() { Name = "swRev", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };  //1 VISIBLE STRING255 Software revision
            serNum = new TIec61850ModelCDC_NodeDA() { Name = "serNum", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };  //1 VISIBLE STRING255 Unique function identification like serial number or MAC Address
            _model = new TIec61850ModelCDC_NodeDA() { Name = "model", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };  //1 VISIBLE STRING255 Model
            location = new TIec61850ModelCDC_NodeDA() { Name = "location", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };  //1 VISIBLE STRING255 Information according to IEC 61850-5

            // The namespace attributes appear in both edition lists, so they are built before the
            // edition-only attributes.
            CdcNamespace = new TIec61850ModelCDC_NodeDA() { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING }; //0..1 VISIBLE STRING255 CDC specific namespace tag
            cdcName = new TIec61850ModelCDC_NodeDA() { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING }; //0..1 VISIBLE STRING255 Inherited from CDC definition
            dataNs = new TIec61850ModelCDC_NodeDA() { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING }; //0..1 VISIBLE STRING255 Data Namespace tag used for private extension
            
            da_name=new TIec61850ModelCDC_NodeDA(){Name="name", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING}; //  O    VISIBLE STRING255    Device name
            owner=new TIec61850ModelCDC_NodeDA(){Name="owner", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING}; //  O    VISIBLE STRING255    Device owner
            ePSName=new TIec61850ModelCDC_NodeDA(){Name="ePSName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING}; //  O    VISIBLE STRING255    EPS name where device is placed at
            primeOper=new TIec61850ModelCDC_NodeDA(){Name="primeOper", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING}; //  O    VISIBLE STRING255    Main operator
            secondOper=new TIec61850ModelCDC_NodeDA(){Name="secondOper", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING}; //  O    VISIBLE STRING255    Secondary operator
            latitude=new TIec61850ModelCDC_NodeDA(){Name="latitude", DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32}; //  O    FLOAT32    GPS
            longitude=new TIec61850ModelCDC_NodeDA(){Name="longitude", DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32}; //  O    FLOAT32    GPS
            altitude=new TIec61850ModelCDC_NodeDA(){Name="altitude", DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32}; //  O    FLOAT32    GPS
            Mrid=new TIec61850ModelCDC_NodeDA(){Name="mRID", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING}; //  O    VISIBLE STRING255    Resource identification used for the communication interfaces see Annex A for details
            // d and dU are built for every edition but listed only in the later-edition branch. In
            // the Edition 1 list they exist only on the properties.
            Description=new TIec61850ModelCDC_NodeDA(){Name="d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING}; 
            DescriptionUnicode=new TIec61850ModelCDC_NodeDA(){Name="dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING}; 

            // A null Standart selects the same Edition 1 list, which holds only the six mandatory
            // plate fields plus the three namespace attributes, 9 entries.
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition_1)
            {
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
                // The other edition keeps the six plate fields first, then the optional owner,
                // operator, GPS and mRID fields, then d, dU and the namespace attributes, 20
                // entries. The order of the Add calls fixes the attribute order.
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
                Nodes.Add(Mrid);
                Nodes.Add(Description);
                Nodes.Add(DescriptionUnicode);
                Nodes.Add(CdcNamespace);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
        }
    }
}
