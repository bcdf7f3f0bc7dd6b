/*
 * Builds fixed trees of IEC 61850 common-data-class nodes for the Encs3mV2 device model, and
 * declares plain serializable settings for the edition and for client control commands. Each CDC
 * class derives from TIec61850ModelCDC_NodeDO. Its constructor creates every child attribute or
 * sub-object, gives it a Name and, for most, a DataType, then appends it to the inherited Nodes
 * collection in a fixed order. Composite children such as cells, units and calendar times are
 * built by their own settings classes, which receive the same Encs3mV2Model. The last three
 * classes are plain data-contract records with no construction logic.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Histogram-style data object whose child tree is built entirely in the constructor; it nests
    /// other data objects (hstVal, hstRangeC) and unit sub-objects, not only leaf attributes.
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_HST_Settings : TIec61850ModelCDC_NodeDO
    {
        /// <summary>
        /// Container data object rather than a single attribute: its own Nodes hold indexed INT32
        /// elements that the constructor adds.
        /// </summary>
        public TIec61850ModelCDC_NodeDO hstVal { get; set; }
        public TIec61850ModelCDC_NodeDA q { get; set; }
        public TIec61850ModelCDC_NodeDA t { get; set; }
        public TIec61850ModelCDC_NodeDA numPts { get; set; }
        public TIec61850ModelCDC_NodeDO hstRangeC { get; set; }

        /// <summary>
        /// The three unit children are composite settings objects built from the model, not leaf
        /// attributes, so they carry their own child nodes.
        /// </summary>
        public TIec61850ModelCDC_Unit_Settings xUnits { get; set; }
        public TIec61850ModelCDC_Unit_Settings yUnits { get; set; }
        public TIec61850ModelCDC_Unit_Settings units { get; set; }
        public TIec61850ModelCDC_NodeDA maxPts { get; set; }
        public TIec61850ModelCDC_NodeDA xd { get; set; }
        public TIec61850ModelCDC_NodeDA xdU { get; set; }
        public TIec61850ModelCDC_NodeDA yd { get; set; }
        public TIec61850ModelCDC_NodeDA ydU { get; set; }
        public TIec61850ModelCDC_NodeDA d { get; set; }
        public TIec61850ModelCDC_NodeDA dU { get; set; }
        public TIec61850ModelCDC_NodeDA cdcNs { get; set; }
        public TIec61850ModelCDC_NodeDA cdcName { get; set; }
        public TIec61850ModelCDC_NodeDA dataNs { get; set; }

        /// <summary>
        /// The properties and Nodes refer to the same child objects. Assigning a new node to a
        /// property after construction does not replace the old one in Nodes, because these are
        /// auto-properties and the list is filled only here. Nodes is used straight after base(),
        /// so the base constructor must leave it ready for Add.
        /// </summary>
        public TIec61850ModelCDC_HST_Settings(Encs3mV2Model model) : base()
        {
            hstVal = new TIec61850ModelCDC_NodeDO { Name = "hstVal" };

            // Runs once, giving hstVal exactly one element. string.Format("[{0}]", 0) yields
            // "[0]"; raising the bound to 3 would add "[0]", "[1]" and "[2]", each an INT32
            // attribute.
            for (int i = 0; i < 1; i++)
            {
                hstVal.Nodes.Add(new TIec61850ModelCDC_NodeDA { Name = string.Format(@"[{0}]", i), DataType = TIec61850ModelCDC_DataTypeEnum.INT32 });
            }

            // q and t get no DataType here, so they keep whatever default TIec61850ModelCDC_NodeDA
            // assigns; the same holds for q and t in every class in this file.
            q = new TIec61850ModelCDC_NodeDA { Name = "q" };
            t = new TIec61850ModelCDC_NodeDA { Name = "t" };
            numPts = new TIec61850ModelCDC_NodeDA { Name = "numPts", DataType = TIec61850ModelCDC_DataTypeEnum.INT16U };

            // hstRangeC is a data object container like hstVal, but its elements are cell settings
            // objects rather than leaf attributes.
            hstRangeC = new TIec61850ModelCDC_NodeDO { Name = "hstRangeC" };
            for (int i = 0; i < 1; i++)
            {
                // The model is passed through so that each cell can build its own children; the
                // element is named with the same "[index]" pattern as hstVal.
                hstRangeC.Nodes.Add(new TIec61850ModelCDC_Cell_Settings(model) { Name = string.Format(@"[{0}]", i) });
            }

            // All three unit objects are built from the same model, and they differ only in Name.
            xUnits = new TIec61850ModelCDC_Unit_Settings(model) { Name = "xUnits" };
            yUnits = new TIec61850ModelCDC_Unit_Settings(model) { Name = "yUnits" };
            units = new TIec61850ModelCDC_Unit_Settings(model) { Name = "units" };
            // maxPts uses the same INT16U type as numPts, so both counts range from 0 to 65535.
            maxPts = new TIec61850ModelCDC_NodeDA { Name = "maxPts", DataType = TIec61850ModelCDC_DataTypeEnum.INT16U };
            // Text attributes come in pairs. The plain name holds VISIBLE_STRING and the name
            // ending in U holds UNICODE_STRING, and the same pairing appears in every CDC class in
            // this file for d and dU.
            xd = new TIec61850ModelCDC_NodeDA { Name = "xd", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            xdU = new TIec61850ModelCDC_NodeDA { Name = "xdU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
            yd = new TIec61850ModelCDC_NodeDA { Name = "yd", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            ydU = new TIec61850ModelCDC_NodeDA { Name = "ydU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
            d = new TIec61850ModelCDC_NodeDA { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dU = new TIec61850ModelCDC_NodeDA { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
            cdcNs = new TIec61850ModelCDC_NodeDA { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            cdcName = new TIec61850ModelCDC_NodeDA { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dataNs = new TIec61850ModelCDC_NodeDA { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

            // Children are appended in declaration order, so a consumer walking Nodes sees hstVal
            // at index 0 and dataNs last. Reordering these calls changes the order of children in
            // the tree without changing any property.
            Nodes.Add(hstVal);
            Nodes.Add(q);
            Nodes.Add(t);
            Nodes.Add(numPts);
            Nodes.Add(hstRangeC);

            // The units and string attributes follow the five histogram value children, and they
            // end with the five description and namespace attributes that every class in this file
            // appends last.
            Nodes.Add(xUnits);
            Nodes.Add(yUnits);
            Nodes.Add(units);
            Nodes.Add(maxPts);
            Nodes.Add(xd);
            Nodes.Add(xdU);
            Nodes.Add(yd);
            Nodes.Add(ydU);
            Nodes.Add(d);
            Nodes.Add(dU);
            Nodes.Add(cdcNs);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);
        }
    }


    /// <summary>
    /// Status data object for an enumerated value with substitution and blocking attributes. Every
    /// child is a leaf attribute node created in the constructor.
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_ENS_Settings : TIec61850ModelCDC_NodeDO
    {
        /// <summary>
        /// None of these properties has a DataMember attribute, so DataContractSerializer does not
        /// write them directly. They act as typed handles to the same objects held in Nodes.
        /// </summary>
        public TIec61850ModelCDC_NodeDA stVal { get; set; }
        public TIec61850ModelCDC_NodeDA q { get; set; }
        public TIec61850ModelCDC_NodeDA t { get; set; }
        public TIec61850ModelCDC_NodeDA subEna { get; set; }
        public TIec61850ModelCDC_NodeDA subVal { get; set; }
        public TIec61850ModelCDC_NodeDA subQ { get; set; }
        public TIec61850ModelCDC_NodeDA subID { get; set; }
        public TIec61850ModelCDC_NodeDA blkEna { get; set; }
        public TIec61850ModelCDC_NodeDA d { get; set; }
        public TIec61850ModelCDC_NodeDA dU { get; set; }
        public TIec61850ModelCDC_NodeDA cdcNs { get; set; }
        public TIec61850ModelCDC_NodeDA cdcName { get; set; }
        public TIec61850ModelCDC_NodeDA dataNs { get; set; }

        public TIec61850ModelCDC_ENS_Settings(Encs3mV2Model model) : base()
        {

            // stVal and subVal are both ENUMERATED, so a substituted value has the same type as
            // the status value it replaces.
            stVal = new TIec61850ModelCDC_NodeDA { Name = "stVal", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
            q = new TIec61850ModelCDC_NodeDA { Name = "q" };
            t = new TIec61850ModelCDC_NodeDA { Name = "t" };
            // subEna and blkEna are the only BOOLEAN children of this class.
            subEna = new TIec61850ModelCDC_NodeDA { Name = "subEna", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            subVal = new TIec61850ModelCDC_NodeDA { Name = "subVal", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
            // subQ, like q, is left without a DataType and keeps the node default.
            subQ = new TIec61850ModelCDC_NodeDA { Name = "subQ" };
            subID = new TIec61850ModelCDC_NodeDA { Name = "subID", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            blkEna = new TIec61850ModelCDC_NodeDA { Name = "blkEna", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            d = new TIec61850ModelCDC_NodeDA { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dU = new TIec61850ModelCDC_NodeDA { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
            cdcNs = new TIec61850ModelCDC_NodeDA { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            cdcName = new TIec61850ModelCDC_NodeDA { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dataNs = new TIec61850ModelCDC_NodeDA { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

            // The order places the value, quality and time first, then the four substitution
            // attributes, then blkEna, then the five shared description and namespace attributes.
            Nodes.Add(stVal);
            Nodes.Add(q);
            Nodes.Add(t);
            Nodes.Add(subEna);
            Nodes.Add(subVal);
            Nodes.Add(subQ);
            Nodes.Add(subID);
            Nodes.Add(blkEna);
            Nodes.Add(d);
            Nodes.Add(dU);
            Nodes.Add(cdcNs);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);
        }
    }

    /// <summary>
    /// Status data object for a visible-string value. Its children are the common value, quality
    /// and time triple plus the shared trailing attributes, with no substitution or blocking
    /// attributes.
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_VSS_Settings : TIec61850ModelCDC_NodeDO
    {
        public TIec61850ModelCDC_NodeDA stVal { get; set; }
        public TIec61850ModelCDC_NodeDA q { get; set; }
        public TIec61850ModelCDC_NodeDA t { get; set; }
        public TIec61850ModelCDC_NodeDA d { get; set; }
        public TIec61850ModelCDC_NodeDA dU { get; set; }
        public TIec61850ModelCDC_NodeDA cdcNs { get; set; }
        public TIec61850ModelCDC_NodeDA cdcName { get; set; }
        public TIec61850ModelCDC_NodeDA dataNs { get; set; }

        public TIec61850ModelCDC_VSS_Settings(Encs3mV2Model model) : base()
        {

            // Here stVal is VISIBLE_STRING, while ENS uses ENUMERATED for stVal. Only the DataType
            // separates the two value attributes.
            stVal = new TIec61850ModelCDC_NodeDA { Name = "stVal", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            q = new TIec61850ModelCDC_NodeDA { Name = "q" };
            t = new TIec61850ModelCDC_NodeDA { Name = "t" };
            d = new TIec61850ModelCDC_NodeDA { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dU = new TIec61850ModelCDC_NodeDA { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
            cdcNs = new TIec61850ModelCDC_NodeDA { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            cdcName = new TIec61850ModelCDC_NodeDA { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dataNs = new TIec61850ModelCDC_NodeDA { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

            // There are eight children in total: stVal, q and t first, then d, dU, cdcNs, cdcName
            // and dataNs.
            Nodes.Add(stVal);
            Nodes.Add(q);
            Nodes.Add(t);
            Nodes.Add(d);
            Nodes.Add(dU);
            Nodes.Add(cdcNs);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);
        }
    }


    /// <summary>
    /// Setting-style data object holding three "cur" attributes, one for each property prefix, plus
    /// the shared trailing attributes.
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_CUG_Settings : TIec61850ModelCDC_NodeDO
    {
        /// <summary>
        /// The SP_, SG_ and SE_ prefixes exist only on the C# properties. The node names carry no
        /// prefix.
        /// </summary>
        public TIec61850ModelCDC_NodeDA SP_cur { get; set; }
        public TIec61850ModelCDC_NodeDA SG_cur { get; set; }
        public TIec61850ModelCDC_NodeDA SE_cur { get; set; }
        public TIec61850ModelCDC_NodeDA d { get; set; }
        public TIec61850ModelCDC_NodeDA dU { get; set; }
        public TIec61850ModelCDC_NodeDA cdcNs { get; set; }
        public TIec61850ModelCDC_NodeDA cdcName { get; set; }
        public TIec61850ModelCDC_NodeDA dataNs { get; set; }

        public TIec61850ModelCDC_CUG_Settings(Encs3mV2Model model) : base()
        {

            // All three nodes share the Name "cur" and have no DataType, so the DataType is the
            // NodeDA default. Within this object they can be told apart only by property or by
            // position in Nodes (indices 0, 1 and 2).
            SP_cur = new TIec61850ModelCDC_NodeDA { Name = "cur" };
            SG_cur = new TIec61850ModelCDC_NodeDA { Name = "cur" };
            SE_cur = new TIec61850ModelCDC_NodeDA { Name = "cur" };
            d = new TIec61850ModelCDC_NodeDA { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dU = new TIec61850ModelCDC_NodeDA { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
            cdcNs = new TIec61850ModelCDC_NodeDA { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            cdcName = new TIec61850ModelCDC_NodeDA { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dataNs = new TIec61850ModelCDC_NodeDA { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

            // The SP, SG, SE order fixes which "cur" node sits at which index. Code that locates
            // them by position depends on this order.
            Nodes.Add(SP_cur);
            Nodes.Add(SG_cur);
            Nodes.Add(SE_cur);
            Nodes.Add(d);
            Nodes.Add(dU);
            Nodes.Add(cdcNs);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);
        }
    }

    /// <summary>
    /// Setting data object for a visible-string value, built like CUG but with three "setVal"
    /// attributes that each have VISIBLE_STRING type.
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_VSG_Settings : TIec61850ModelCDC_NodeDO
    {
        public TIec61850ModelCDC_NodeDA SP_setVal { get; set; }
        public TIec61850ModelCDC_NodeDA SG_setVal { get; set; }
        public TIec61850ModelCDC_NodeDA SE_setVal { get; set; }
        public TIec61850ModelCDC_NodeDA d { get; set; }
        public TIec61850ModelCDC_NodeDA dU { get; set; }
        public TIec61850ModelCDC_NodeDA cdcNs { get; set; }
        public TIec61850ModelCDC_NodeDA cdcName { get; set; }
        public TIec61850ModelCDC_NodeDA dataNs { get; set; }

        public TIec61850ModelCDC_VSG_Settings(Encs3mV2Model model) : base()
        {

            // All three variants share the Name "setVal" and the same type, so only the property
            // or the index in Nodes (0, 1 or 2) identifies a variant.
            SP_setVal = new TIec61850ModelCDC_NodeDA { Name = "setVal", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            SG_setVal = new TIec61850ModelCDC_NodeDA { Name = "setVal", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            SE_setVal = new TIec61850ModelCDC_NodeDA { Name = "setVal", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            d = new TIec61850ModelCDC_NodeDA { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dU = new TIec61850ModelCDC_NodeDA { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
            cdcNs = new TIec61850ModelCDC_NodeDA { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            cdcName = new TIec61850ModelCDC_NodeDA { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dataNs = new TIec61850ModelCDC_NodeDA { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

            Nodes.Add(SP_setVal);
            Nodes.Add(SG_setVal);
            Nodes.Add(SE_setVal);
            Nodes.Add(d);
            Nodes.Add(dU);
            Nodes.Add(cdcNs);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);
        }
    }


    /// <summary>
    /// Setting data object in which each of the three prefixed variants pairs a time attribute with
    /// a composite calendar-time object. This gives six prefixed children before the shared
    /// trailing attributes.
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_TSG_Settings : TIec61850ModelCDC_NodeDO
    {
        public TIec61850ModelCDC_NodeDA SP_setTm { get; set; }
        /// <summary>
        /// Calendar-time children are full settings objects with their own child nodes, not leaf
        /// attributes.
        /// </summary>
        public TIec61850ModelCDC_CalendarTime_Settings SP_setCal { get; set; }
        public TIec61850ModelCDC_NodeDA SG_setTm { get; set; }
        public TIec61850ModelCDC_CalendarTime_Settings SG_setCal { get; set; }
        public TIec61850ModelCDC_NodeDA SE_setTm { get; set; }
        public TIec61850ModelCDC_CalendarTime_Settings SE_setCal { get; set; }
        public TIec61850ModelCDC_NodeDA d { get; set; }
        public TIec61850ModelCDC_NodeDA dU { get; set; }
        public TIec61850ModelCDC_NodeDA cdcNs { get; set; }
        public TIec61850ModelCDC_NodeDA cdcName { get; set; }
        public TIec61850ModelCDC_NodeDA dataNs { get; set; }

        public TIec61850ModelCDC_TSG_Settings(Encs3mV2Model model) : base()
        {

            // setTm nodes have no DataType and keep the node default. Each setCal is built from
            // the model, and all three setCal children share the Name "setCal".
            SP_setTm = new TIec61850ModelCDC_NodeDA { Name = "setTm" };
            SP_setCal = new TIec61850ModelCDC_CalendarTime_Settings(model) { Name = "setCal" };
            SG_setTm = new TIec61850ModelCDC_NodeDA { Name = "setTm" };
            SG_setCal = new TIec61850ModelCDC_CalendarTime_Settings(model) { Name = "setCal" };
            SE_setTm = new TIec61850ModelCDC_NodeDA { Name = "setTm" };
            SE_setCal = new TIec61850ModelCDC_CalendarTime_Settings(model) { Name = "setCal" };
            d = new TIec61850ModelCDC_NodeDA { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dU = new TIec61850ModelCDC_NodeDA { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
            cdcNs = new TIec61850ModelCDC_NodeDA { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            cdcName = new TIec61850ModelCDC_NodeDA { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dataNs = new TIec61850ModelCDC_NodeDA { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

            // Each prefix contributes its setTm and then its setCal, so the order is SP time, SP
            // calendar, SG time, SG calendar, SE time, SE calendar. Index 4 is therefore SE_setTm
            // and index 5 is SE_setCal.
            Nodes.Add(SP_setTm);
            Nodes.Add(SP_setCal);
            Nodes.Add(SG_setTm);
            Nodes.Add(SG_setCal);
            Nodes.Add(SE_setTm);
            Nodes.Add(SE_setCal);
            Nodes.Add(d);
            Nodes.Add(dU);
            Nodes.Add(cdcNs);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);
        }
    }


    /// <summary>
    /// Setting data object made of reference and control-block attributes, a test flag, a purpose
    /// text and the shared trailing attributes. All of them are leaf attribute nodes.
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_ORG_Settings : TIec61850ModelCDC_NodeDO
    {
        public TIec61850ModelCDC_NodeDA setSrcRef { get; set; }
        public TIec61850ModelCDC_NodeDA setTstRef { get; set; }
        public TIec61850ModelCDC_NodeDA setSrcCB { get; set; }
        public TIec61850ModelCDC_NodeDA setTstCB { get; set; }
        public TIec61850ModelCDC_NodeDA intAddr { get; set; }
        public TIec61850ModelCDC_NodeDA tstEna { get; set; }
        public TIec61850ModelCDC_NodeDA purpose { get; set; }
        public TIec61850ModelCDC_NodeDA d { get; set; }
        public TIec61850ModelCDC_NodeDA dU { get; set; }
        public TIec61850ModelCDC_NodeDA cdcNs { get; set; }
        public TIec61850ModelCDC_NodeDA cdcName { get; set; }
        public TIec61850ModelCDC_NodeDA dataNs { get; set; }

        public TIec61850ModelCDC_ORG_Settings(Encs3mV2Model model) : base()
        {

            // The four reference and control-block attributes are VISIBLE_STRING, so they hold
            // plain text references rather than links to other nodes in the model.
            setSrcRef = new TIec61850ModelCDC_NodeDA { Name = "setSrcRef", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            setTstRef = new TIec61850ModelCDC_NodeDA { Name = "setTstRef", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            setSrcCB = new TIec61850ModelCDC_NodeDA { Name = "setSrcCB", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            setTstCB = new TIec61850ModelCDC_NodeDA { Name = "setTstCB", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            intAddr = new TIec61850ModelCDC_NodeDA { Name = "intAddr", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            // tstEna is the only non-string child of this class.
            tstEna = new TIec61850ModelCDC_NodeDA { Name = "tstEna", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
            purpose = new TIec61850ModelCDC_NodeDA { Name = "purpose", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            d = new TIec61850ModelCDC_NodeDA { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dU = new TIec61850ModelCDC_NodeDA { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
            cdcNs = new TIec61850ModelCDC_NodeDA { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            cdcName = new TIec61850ModelCDC_NodeDA { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dataNs = new TIec61850ModelCDC_NodeDA { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

            // This class has twelve children, the most of any attribute-only class here: seven
            // specific to this class, then the five shared ones.
            Nodes.Add(setSrcRef);
            Nodes.Add(setTstRef);
            Nodes.Add(setSrcCB);
            Nodes.Add(setTstCB);
            Nodes.Add(intAddr);
            Nodes.Add(tstEna);
            Nodes.Add(purpose);
            Nodes.Add(d);
            Nodes.Add(dU);
            Nodes.Add(cdcNs);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);
        }
    }

    /// <summary>
    /// Setting data object for an enumerated value with the same layout as VSG: three prefixed
    /// "setVal" attributes followed by the shared trailing attributes.
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_ENG_Settings : TIec61850ModelCDC_NodeDO
    {
        public TIec61850ModelCDC_NodeDA SP_setVal { get; set; }
        public TIec61850ModelCDC_NodeDA SG_setVal { get; set; }
        public TIec61850ModelCDC_NodeDA SE_setVal { get; set; }
        public TIec61850ModelCDC_NodeDA d { get; set; }
        public TIec61850ModelCDC_NodeDA dU { get; set; }
        public TIec61850ModelCDC_NodeDA cdcNs { get; set; }
        public TIec61850ModelCDC_NodeDA cdcName { get; set; }
        public TIec61850ModelCDC_NodeDA dataNs { get; set; }

        public TIec61850ModelCDC_ENG_Settings(Encs3mV2Model model) : base()
        {

            // Apart from the class name, the ENUMERATED type on these three nodes is the only
            // difference from VSG.
            SP_setVal = new TIec61850ModelCDC_NodeDA { Name = "setVal", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
            SG_setVal = new TIec61850ModelCDC_NodeDA { Name = "setVal", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
            SE_setVal = new TIec61850ModelCDC_NodeDA { Name = "setVal", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
            d = new TIec61850ModelCDC_NodeDA { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dU = new TIec61850ModelCDC_NodeDA { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
            cdcNs = new TIec61850ModelCDC_NodeDA { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            cdcName = new TIec61850ModelCDC_NodeDA { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dataNs = new TIec61850ModelCDC_NodeDA { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

            // The order matches VSG and CUG, so the value variants sit at indices 0 to 2 and d
            // starts at index 3.
            Nodes.Add(SP_setVal);
            Nodes.Add(SG_setVal);
            Nodes.Add(SE_setVal);
            Nodes.Add(d);
            Nodes.Add(dU);
            Nodes.Add(cdcNs);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);
        }
    }


    /// <summary>
    /// Serializable record of the IEC 61850 edition and profile flag. Both members are DataMember
    /// properties with no defaults beyond those the language gives.
    /// </summary>
    [DataContract]
    public class TIec61850SettingsStandart
    {
        [DataMember]
        public Iec61850EditionEnum Edition { get; set; }

        /// <summary>
        /// The profile flag is stored as a byte rather than a bool, so it can hold any value from 0
        /// to 255 and is not limited to two states.
        /// </summary>
        [DataMember]
        public byte IsCorporateProfile { get; set; }
    }

    /// <summary>
    /// Pair of control-check flags, serialized as a nested object inside
    /// TIec61850Settings_ClientControl.Check.
    /// </summary>
    [DataContract]
    public class TIec61850Settings_ControlCheck
    {
        /// <summary>
        /// Both flags default to false in a new instance, since there is no initializer.
        /// </summary>
        [DataMember]
        public bool synchrocheck { get; set; }

        [DataMember]
        public bool interlock_check { get; set; }
    }

    /// <summary>
    /// Serializable description of one client control command. All members are DataMember
    /// auto-properties with no initializers or validation, so any byte from 0 to 255 is accepted in
    /// the byte fields.
    /// </summary>
    [DataContract]
    public class TIec61850Settings_ClientControl
    {
        /// <summary>
        /// valueType, valuePadding, valueOn and valueOff are raw bytes. Their meaning and any
        /// allowed subset are not checked here and depend entirely on the code that reads them.
        /// </summary>
        [DataMember]
        public byte valueType { get; set; }

        [DataMember]
        public byte valuePadding { get; set; }

        [DataMember]
        public byte valueOn { get; set; }

        [DataMember]
        public byte valueOff { get; set; }

        /// <summary>
        /// Stored as a raw byte, not as an enumeration, so any value from 0 to 255 round-trips
        /// unchanged.
        /// </summary>
        [DataMember]
        public byte CtlModel { get; set; }

        /// <summary>
        /// Ld and Name are strings with no initializer. A new instance has null in both until they
        /// are assigned, so readers must handle null.
        /// </summary>
        [DataMember]
        public string Ld { get; set; }

        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// orCat is paired with orIdent below. Both are kept as raw bytes with no encoding applied
        /// here.
        /// </summary>
        [DataMember]
        public byte orCat { get; set; }

        /// <summary>
        /// orIdent is a reference-type list with no initializer, so it is null in a new instance.
        /// Adding to it before assignment would throw a NullReferenceException.
        /// </summary>
        [DataMember]
        public List<byte> orIdent { get; set; }

        /// <summary>
        /// As a byte, ctlNum holds values from 0 to 255. Any increment beyond 255 depends on the
        /// caller's checked or unchecked context.
        /// </summary>
        [DataMember]
        public byte ctlNum { get; set; }

        /// <summary>
        /// Check is also null in a new instance. Reading check.synchrocheck through it requires a
        /// TIec61850Settings_ControlCheck to be assigned first.
        /// </summary>
        [DataMember]
        public TIec61850Settings_ControlCheck Check { get; set; }

        /// <summary>
        /// Test is a plain bool that defaults to false when the object is created without it being
        /// set.
        /// </summary>
        [DataMember]
        public bool Test { get; set; }
    }
}
