/*
 * Declares IEC 61850 configuration records and builds the attribute trees of several settings-type
 * common data classes. The first group describes data sets, GOOSE publishers, their destination
 * address and VLAN tag. These are plain DataContract records whose DataMember properties carry the
 * values, and their lists and nested objects start null. The second group derives from
 * TIec61850ModelCDC_NodeDO. Each of its constructors creates its child attributes, names them,
 * gives each leaf a data type and appends them to the inherited Nodes collection. Composite
 * children (analogue value, unit, scaled value config, point) receive the same model instance, so
 * the whole nested tree exists as soon as the outer constructor returns.
 */
using System.Collections.Generic;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{

    /// <summary>
    /// A named data set addressed by the Ld, Ln and Ln_i bytes, switched by Enable and listing its
    /// members in Parameters. Under DataContract serialization only the DataMember-marked
    /// properties are written and read. The constructor leaves Parameters null, so code that adds
    /// members must assign a list first.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class TIec61850SettingsDataSet
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Enable { get; set; }
        /// <summary>
        /// Ld, Ln and Ln_i are bytes, so each holds 0 to 255; a larger value fails to convert
        /// rather than being stored.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte Ld { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte Ln { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte Ln_i { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public List<TIec61850SettingsDataSetParameter> Parameters { get; set; }

        /// <summary>
        /// Empty on purpose as far as this code goes. DataContractSerializer creates objects
        /// without running constructors, so a default assigned here would not reach deserialized
        /// instances anyway.
        /// </summary>
        public TIec61850SettingsDataSet()
        {
        }
    }

    /// <summary>
    /// One member of a data set: Path is the member's reference string and Ld a ushort. That range
    /// is wider than the byte Ld of the owning data set, so 300 fits here but not in
    /// TIec61850SettingsDataSet.Ld.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class TIec61850SettingsDataSetParameter
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ushort Ld { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Path { get; set; }

        public TIec61850SettingsDataSetParameter()
        {
        }
    }

    /// <summary>
    /// Where a publisher sends: Addr holds destination address bytes, VLAN the 802.1Q tag fields
    /// and APPID the application identifier. No length is enforced on Addr here, although an
    /// Ethernet MAC address is six bytes.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class TIec61850SettingsDstAddress
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public List<byte> Addr { get; set; }
        /// <summary>
        /// Starts null, as does Addr; a record built with this constructor has no tag until one is
        /// assigned.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TIec61850SettingsVlanTci VLAN { get; set; }
        /// <summary>
        /// ushort covers 0 to 65535, the full range of the 16-bit APPID field in a GOOSE frame
        /// header.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ushort APPID { get; set; }

        public TIec61850SettingsDstAddress()
        {
        }
    }

    /// <summary>
    /// One GOOSE control block. It is addressed by the Ld, Ln and Ln_i bytes like a data set, and
    /// it refers to a data set through the DataSet byte. It also carries GoID and Name strings, a
    /// ConfRev counter and a nested DstAddress, which starts null.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class TIec61850SettingsGooosePublisher
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte EthIndex { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte Ld { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte Ln { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte Ln_i { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Enable { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string GoID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte DataSet { get; set; }
        /// <summary>
        /// uint holds 0 to 4294967295, matching the unsigned 32-bit configuration revision carried
        /// in GOOSE messages.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public uint ConfRev { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TIec61850SettingsDstAddress DstAddress { get; set; }

        public TIec61850SettingsGooosePublisher()
        {
        }
    }

    /// <summary>
    /// Holds the control blocks in GoCBs together with four timer values that are kept once for the
    /// whole group rather than per block. Their units are not fixed by this code. GoCBs starts
    /// null.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class TIec61850SettingsGooosePublishers
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public uint TimerT0 { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public uint TimerT1 { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public uint TimerT2 { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public uint TimerT3 { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public List<TIec61850SettingsGooosePublisher> GoCBs { get; set; }

        public TIec61850SettingsGooosePublishers()
        {
        }
    }

    /// <summary>
    /// The three fields of an 802.1Q tag control word, each kept in its own ushort with no range
    /// check here. The standard packs them into 16 bits as 3 bits of priority, 1 CFI bit and 12
    /// bits of VID. For example, priority 4, CFI 0 and VID 100 give (4 &lt;&lt; 13) | (0 &lt;&lt;
    /// 12) | 100 = 32868, or 0x8064.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class TIec61850SettingsVlanTci
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ushort VID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ushort CFI { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ushort User_priority { get; set; }

        public TIec61850SettingsVlanTci()
        {
        }
    }

    /// <summary>
    /// Attribute tree of an analogue setting. setMag is built three times, under the SP_, SG_ and
    /// SE_ properties, each a separate analogue value subtree. None of these properties carry
    /// DataMember, so DataContract serialization skips them as properties; only members marked
    /// DataMember, here or in the base class, are written.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class TIec61850ModelCDC_ASG_Settings : TIec61850ModelCDC_NodeDO
    {
        public TIec61850ModelCDC_AnalogueValue_Settings SP_setMag { get; set; }

        public TIec61850ModelCDC_AnalogueValue_Settings SG_setMag { get; set; }

        public TIec61850ModelCDC_AnalogueValue_Settings SE_setMag { get; set; }

        public TIec61850ModelCDC_Unit_Settings units { get; set; }

        public TIec61850ModelCDC_ScaledValueConfig_Settings sVC { get; set; }

        public TIec61850ModelCDC_AnalogueValue_Settings minVal { get; set; }

        public TIec61850ModelCDC_AnalogueValue_Settings maxVal { get; set; }

        public TIec61850ModelCDC_AnalogueValue_Settings stepSize { get; set; }

        public TIec61850ModelCDC_NodeDA DataDescription { get; set; }

        public TIec61850ModelCDC_NodeDA DataDescriptionUnicode { get; set; }

        public TIec61850ModelCDC_NodeDA CdcNamespace { get; set; }

        public TIec61850ModelCDC_NodeDA cdcName { get; set; }

        public TIec61850ModelCDC_NodeDA dataNs { get; set; }

        /// <summary>
        /// Builds every child first and appends them to Nodes only at the end, so each object is
        /// fully named before it joins the tree. model is passed only to composite children; plain
        /// attributes are created with object initializers.
        /// </summary>
        public TIec61850ModelCDC_ASG_Settings(Encm3V5Model model)
        {
            // The initializer assigns Name after the child's constructor has run, so that
            // constructor cannot see "setMag" while it builds the i and f leaves.
            SP_setMag = new TIec61850ModelCDC_AnalogueValue_Settings(model)
            {
                Name = "setMag"
            };
            SG_setMag = new TIec61850ModelCDC_AnalogueValue_Settings(model)
            {
                Name = "setMag"
            };
            SE_setMag = new TIec61850ModelCDC_AnalogueValue_Settings(model)
            {
                Name = "setMag"
            };
            // units and sVC are composite subtrees built by their own classes from the same model,
            // not leaves, so they get a Name but no DataType here.
            units = new TIec61850ModelCDC_Unit_Settings(model)
            {
                Name = "units"
            };
            sVC = new TIec61850ModelCDC_ScaledValueConfig_Settings(model)
            {
                Name = "sVC"
            };
            minVal = new TIec61850ModelCDC_AnalogueValue_Settings(model)
            {
                Name = "minVal"
            };
            maxVal = new TIec61850ModelCDC_AnalogueValue_Settings(model)
            {
                Name = "maxVal"
            };
            stepSize = new TIec61850ModelCDC_AnalogueValue_Settings(model)
            {
                Name = "stepSize"
            };
            // Leaf attributes get a DataType as well as a Name. d and dU differ only in encoding:
            // VISIBLE_STRING versus UNICODE_STRING.
            DataDescription = new TIec61850ModelCDC_NodeDA
            {
                Name = "d",
                DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING
            };
            DataDescriptionUnicode = new TIec61850ModelCDC_NodeDA
            {
                Name = "dU",
                DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING
            };
            CdcNamespace = new TIec61850ModelCDC_NodeDA
            {
                Name = "cdcNs",
                DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING
            };
            cdcName = new TIec61850ModelCDC_NodeDA
            {
                Name = "cdcName",
                DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING
            };
            dataNs = new TIec61850ModelCDC_NodeDA
            {
                Name = "dataNs",
                DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING
            };
            // Appends thirteen children in this order. The first three all have Name "setMag", so
            // only their position in Nodes or the typed property tells them apart.
            Nodes.Add(SP_setMag);
            Nodes.Add(SG_setMag);
            Nodes.Add(SE_setMag);
            Nodes.Add(units);
            Nodes.Add(sVC);
            Nodes.Add(minVal);
            Nodes.Add(maxVal);
            Nodes.Add(stepSize);
            Nodes.Add(DataDescription);
            Nodes.Add(DataDescriptionUnicode);
            Nodes.Add(CdcNamespace);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);
        }
    }

    /// <summary>
    /// Attribute tree of a curve shape setting. Under each of the SP_, SG_ and SE_ prefixes it
    /// builds pointZ (FLOAT32), numPts (INT16U) and a crvPts container of point subtrees. Shared
    /// axis units, axis descriptions and the common description attributes follow.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class TIec61850ModelCDC_CSG_Settings : TIec61850ModelCDC_NodeDO
    {
        public TIec61850ModelCDC_NodeDA SP_pointZ { get; set; }

        public TIec61850ModelCDC_NodeDA SP_numPts { get; set; }

        public TIec61850ModelCDC_NodeDO SP_crvPts { get; set; }

        public TIec61850ModelCDC_NodeDA SG_pointZ { get; set; }

        public TIec61850ModelCDC_NodeDA SG_numPts { get; set; }

        public TIec61850ModelCDC_NodeDO SG_crvPts { get; set; }

        public TIec61850ModelCDC_NodeDA SE_pointZ { get; set; }

        public TIec61850ModelCDC_NodeDA SE_numPts { get; set; }

        public TIec61850ModelCDC_NodeDO SE_crvPts { get; set; }

        public TIec61850ModelCDC_Unit_Settings xUnits { get; set; }

        public TIec61850ModelCDC_Unit_Settings yUnits { get; set; }

        public TIec61850ModelCDC_Unit_Settings zUnits { get; set; }

        public TIec61850ModelCDC_NodeDA maxPts { get; set; }

        public TIec61850ModelCDC_NodeDA xd { get; set; }

        public TIec61850ModelCDC_NodeDA xdU { get; set; }

        public TIec61850ModelCDC_NodeDA yd { get; set; }

        public TIec61850ModelCDC_NodeDA ydU { get; set; }

        public TIec61850ModelCDC_NodeDA zd { get; set; }

        public TIec61850ModelCDC_NodeDA zdU { get; set; }

        public TIec61850ModelCDC_NodeDA DataDescription { get; set; }

        public TIec61850ModelCDC_NodeDA DataDescriptionUnicode { get; set; }

        public TIec61850ModelCDC_NodeDA CdcNamespace { get; set; }

        public TIec61850ModelCDC_NodeDA cdcName { get; set; }

        public TIec61850ModelCDC_NodeDA dataNs { get; set; }

        /// <summary>
        /// Builds the three prefixed groups in turn, then the units, maxPts and the string
        /// attributes, and only then appends all of them to Nodes.
        /// </summary>
        public TIec61850ModelCDC_CSG_Settings(Encm3V5Model model)
        {
            SP_pointZ = new TIec61850ModelCDC_NodeDA
            {
                Name = "pointZ",
                DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32
            };
            SP_numPts = new TIec61850ModelCDC_NodeDA
            {
                Name = "numPts",
                DataType = TIec61850ModelCDC_DataTypeEnum.INT16U
            };
            // crvPts is a bare NodeDO with no DataType. It serves only as a container whose own
            // Nodes receive the point subtrees in the loop below.
            SP_crvPts = new TIec61850ModelCDC_NodeDO
            {
                Name = "crvPts"
            };
            // The bound is 1, so the loop runs once and adds a single point named "[0]" via
            // string.Format. With a bound of n the names would run "[0]" to "[n-1]", one subtree
            // per index.
            for (var i = 0; i < 1; i++)
            {
                SP_crvPts.Nodes.Add(new TIec61850ModelCDC_Point_Settings(model)
                {
                    Name = string.Format("[{0}]", i)
                });
            }
            SG_pointZ = new TIec61850ModelCDC_NodeDA
            {
                Name = "pointZ",
                DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32
            };
            SG_numPts = new TIec61850ModelCDC_NodeDA
            {
                Name = "numPts",
                DataType = TIec61850ModelCDC_DataTypeEnum.INT16U
            };
            SG_crvPts = new TIec61850ModelCDC_NodeDO
            {
                Name = "crvPts"
            };
            // Same single-point construction for the SG_ group, so SG_crvPts also holds exactly
            // one child named "[0]".
            for (var j = 0; j < 1; j++)
            {
                SG_crvPts.Nodes.Add(new TIec61850ModelCDC_Point_Settings(model)
                {
                    Name = string.Format("[{0}]", j)
                });
            }
            SE_pointZ = new TIec61850ModelCDC_NodeDA
            {
                Name = "pointZ",
                DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32
            };
            SE_numPts = new TIec61850ModelCDC_NodeDA
            {
                Name = "numPts",
                DataType = TIec61850ModelCDC_DataTypeEnum.INT16U
            };
            SE_crvPts = new TIec61850ModelCDC_NodeDO
            {
                Name = "crvPts"
            };
            // Same again for the SE_ group. Each of the three crvPts containers owns its own point
            // object; none are shared.
            for (var k = 0; k < 1; k++)
            {
                SE_crvPts.Nodes.Add(new TIec61850ModelCDC_Point_Settings(model)
                {
                    Name = string.Format("[{0}]", k)
                });
            }
            // Three separate unit subtrees, one per axis. Each is built from model and named for
            // its axis.
            xUnits = new TIec61850ModelCDC_Unit_Settings(model)
            {
                Name = "xUnits"
            };
            yUnits = new TIec61850ModelCDC_Unit_Settings(model)
            {
                Name = "yUnits"
            };
            zUnits = new TIec61850ModelCDC_Unit_Settings(model)
            {
                Name = "zUnits"
            };
            // maxPts and the three numPts leaves are INT16U, so each holds 0 to 65535. Their
            // values are not set here and are not tied to the one-element crvPts containers.
            maxPts = new TIec61850ModelCDC_NodeDA
            {
                Name = "maxPts",
                DataType = TIec61850ModelCDC_DataTypeEnum.INT16U
            };
            // Each axis gets a description pair: a VISIBLE_STRING leaf and a UNICODE_STRING leaf
            // whose name ends in U.
            xd = new TIec61850ModelCDC_NodeDA
            {
                Name = "xd",
                DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING
            };
            xdU = new TIec61850ModelCDC_NodeDA
            {
                Name = "xdU",
                DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING
            };
            yd = new TIec61850ModelCDC_NodeDA
            {
                Name = "yd",
                DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING
            };
            ydU = new TIec61850ModelCDC_NodeDA
            {
                Name = "ydU",
                DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING
            };
            zd = new TIec61850ModelCDC_NodeDA
            {
                Name = "zd",
                DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING
            };
            zdU = new TIec61850ModelCDC_NodeDA
            {
                Name = "zdU",
                DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING
            };
            DataDescription = new TIec61850ModelCDC_NodeDA
            {
                Name = "d",
                DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING
            };
            DataDescriptionUnicode = new TIec61850ModelCDC_NodeDA
            {
                Name = "dU",
                DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING
            };
            CdcNamespace = new TIec61850ModelCDC_NodeDA
            {
                Name = "cdcNs",
                DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING
            };
            cdcName = new TIec61850ModelCDC_NodeDA
            {
                Name = "cdcName",
                DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING
            };
            dataNs = new TIec61850ModelCDC_NodeDA
            {
                Name = "dataNs",
                DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING
            };
            // Appends twenty-four children in this order: pointZ, numPts and crvPts for SP, then
            // SG, then SE, followed by the three unit subtrees, maxPts, the six axis descriptions
            // and the five common string attributes. Each prefixed triple shares its three Names
            // with the other two.
            Nodes.Add(SP_pointZ);
            Nodes.Add(SP_numPts);
            Nodes.Add(SP_crvPts);
            Nodes.Add(SG_pointZ);
            Nodes.Add(SG_numPts);
            Nodes.Add(SG_crvPts);
            Nodes.Add(SE_pointZ);
            Nodes.Add(SE_numPts);
            Nodes.Add(SE_crvPts);
            Nodes.Add(xUnits);
            Nodes.Add(yUnits);
            Nodes.Add(zUnits);
            Nodes.Add(maxPts);
            Nodes.Add(xd);
            Nodes.Add(xdU);
            Nodes.Add(yd);
            Nodes.Add(ydU);
            Nodes.Add(zd);
            Nodes.Add(zdU);
            Nodes.Add(DataDescription);
            Nodes.Add(DataDescriptionUnicode);
            Nodes.Add(CdcNamespace);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);
        }
    }

    /// <summary>
    /// Attribute tree of a setting curve. Under each of the SP_, SG_ and SE_ prefixes it builds a
    /// characteristic selector (ENUMERATED) and six FLOAT32 parameters, setParA to setParF. The
    /// usual description and namespace strings follow.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class TIec61850ModelCDC_CURVE_Settings : TIec61850ModelCDC_NodeDO
    {
        public TIec61850ModelCDC_NodeDA SP_setCharact { get; set; }

        public TIec61850ModelCDC_NodeDA SP_setParA { get; set; }

        public TIec61850ModelCDC_NodeDA SP_setParB { get; set; }

        public TIec61850ModelCDC_NodeDA SP_setParC { get; set; }

        public TIec61850ModelCDC_NodeDA SP_setParD { get; set; }

        public TIec61850ModelCDC_NodeDA SP_setParE { get; set; }

        public TIec61850ModelCDC_NodeDA SP_setParF { get; set; }

        public TIec61850ModelCDC_NodeDA SG_setCharact { get; set; }

        public TIec61850ModelCDC_NodeDA SG_setParA { get; set; }

        public TIec61850ModelCDC_NodeDA SG_setParB { get; set; }

        public TIec61850ModelCDC_NodeDA SG_setParC { get; set; }

        public TIec61850ModelCDC_NodeDA SG_setParD { get; set; }

        public TIec61850ModelCDC_NodeDA SG_setParE { get; set; }

        public TIec61850ModelCDC_NodeDA SG_setParF { get; set; }

        public TIec61850ModelCDC_NodeDA SE_setCharact { get; set; }

        public TIec61850ModelCDC_NodeDA SE_setParA { get; set; }

        public TIec61850ModelCDC_NodeDA SE_setParB { get; set; }

        public TIec61850ModelCDC_NodeDA SE_setParC { get; set; }

        public TIec61850ModelCDC_NodeDA SE_setParD { get; set; }

        public TIec61850ModelCDC_NodeDA SE_setParE { get; set; }

        public TIec61850ModelCDC_NodeDA SE_setParF { get; set; }

        public TIec61850ModelCDC_NodeDA DataDescription { get; set; }

        public TIec61850ModelCDC_NodeDA DataDescriptionUnicode { get; set; }

        public TIec61850ModelCDC_NodeDA CdcNamespace { get; set; }

        public TIec61850ModelCDC_NodeDA cdcName { get; set; }

        public TIec61850ModelCDC_NodeDA dataNs { get; set; }

        /// <summary>
        /// Unlike the other constructors here, model is not handed to any child, because every
        /// child of this class is a plain leaf attribute.
        /// </summary>
        public TIec61850ModelCDC_CURVE_Settings(Encm3V5Model model)
        {
            // The SP_ group comes first: setCharact as ENUMERATED, then setParA to setParF as
            // FLOAT32. The SG_ and SE_ groups below repeat these exact names and types.
            SP_setCharact = new TIec61850ModelCDC_NodeDA
            {
                Name = "setCharact",
                DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED
            };
            SP_setParA = new TIec61850ModelCDC_NodeDA
            {
                Name = "setParA",
                DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32
            };
            SP_setParB = new TIec61850ModelCDC_NodeDA
            {
                Name = "setParB",
                DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32
            };
            SP_setParC = new TIec61850ModelCDC_NodeDA
            {
                Name = "setParC",
                DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32
            };
            SP_setParD = new TIec61850ModelCDC_NodeDA
            {
                Name = "setParD",
                DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32
            };
            SP_setParE = new TIec61850ModelCDC_NodeDA
            {
                Name = "setParE",
                DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32
            };
            SP_setParF = new TIec61850ModelCDC_NodeDA
            {
                Name = "setParF",
                DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32
            };
            SG_setCharact = new TIec61850ModelCDC_NodeDA
            {
                Name = "setCharact",
                DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED
            };
            SG_setParA = new TIec61850ModelCDC_NodeDA
            {
                Name = "setParA",
                DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32
            };
            SG_setParB = new TIec61850ModelCDC_NodeDA
            {
                Name = "setParB",
                DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32
            };
            SG_setParC = new TIec61850ModelCDC_NodeDA
            {
                Name = "setParC",
                DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32
            };
            SG_setParD = new TIec61850ModelCDC_NodeDA
            {
                Name = "setParD",
                DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32
            };
            SG_setParE = new TIec61850ModelCDC_NodeDA
            {
                Name = "setParE",
                DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32
            };
            SG_setParF = new TIec61850ModelCDC_NodeDA
            {
                Name = "setParF",
                DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32
            };
            SE_setCharact = new TIec61850ModelCDC_NodeDA
            {
                Name = "setCharact",
                DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED
            };
            SE_setParA = new TIec61850ModelCDC_NodeDA
            {
                Name = "setParA",
                DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32
            };
            SE_setParB = new TIec61850ModelCDC_NodeDA
            {
                Name = "setParB",
                DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32
            };
            SE_setParC = new TIec61850ModelCDC_NodeDA
            {
                Name = "setParC",
                DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32
            };
            SE_setParD = new TIec61850ModelCDC_NodeDA
            {
                Name = "setParD",
                DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32
            };
            SE_setParE = new TIec61850ModelCDC_NodeDA
            {
                Name = "setParE",
                DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32
            };
            SE_setParF = new TIec61850ModelCDC_NodeDA
            {
                Name = "setParF",
                DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32
            };
            // The five common attributes (d, dU, cdcNs, cdcName, dataNs) are built identically in
            // the ASG, CSG and CURVE classes. A change to one copy does not reach the others.
            DataDescription = new TIec61850ModelCDC_NodeDA
            {
                Name = "d",
                DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING
            };
            DataDescriptionUnicode = new TIec61850ModelCDC_NodeDA
            {
                Name = "dU",
                DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING
            };
            CdcNamespace = new TIec61850ModelCDC_NodeDA
            {
                Name = "cdcNs",
                DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING
            };
            cdcName = new TIec61850ModelCDC_NodeDA
            {
                Name = "cdcName",
                DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING
            };
            dataNs = new TIec61850ModelCDC_NodeDA
            {
                Name = "dataNs",
                DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING
            };
            // Appends twenty-six children: seven for SP, seven for SG, seven for SE, then the five
            // common strings. Names repeat across the three groups, so position in Nodes is what
            // separates, for example, the SP and SG setParA.
            Nodes.Add(SP_setCharact);
            Nodes.Add(SP_setParA);
            Nodes.Add(SP_setParB);
            Nodes.Add(SP_setParC);
            Nodes.Add(SP_setParD);
            Nodes.Add(SP_setParE);
            Nodes.Add(SP_setParF);
            Nodes.Add(SG_setCharact);
            Nodes.Add(SG_setParA);
            Nodes.Add(SG_setParB);
            Nodes.Add(SG_setParC);
            Nodes.Add(SG_setParD);
            Nodes.Add(SG_setParE);
            Nodes.Add(SG_setParF);
            Nodes.Add(SE_setCharact);
            Nodes.Add(SE_setParA);
            Nodes.Add(SE_setParB);
            Nodes.Add(SE_setParC);
            Nodes.Add(SE_setParD);
            Nodes.Add(SE_setParE);
            Nodes.Add(SE_setParF);
            Nodes.Add(DataDescription);
            Nodes.Add(DataDescriptionUnicode);
            Nodes.Add(CdcNamespace);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);
        }
    }

    /// <summary>
    /// Analogue value subtree with two leaves: integer i (INT32) and float f (FLOAT32). Both are
    /// always created; this code makes no choice between them. The ASG class uses this subtree for
    /// setMag, minVal, maxVal and stepSize.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class TIec61850ModelCDC_AnalogueValue_Settings : TIec61850ModelCDC_NodeDO
    {
        public TIec61850ModelCDC_NodeDA IntegerValue { get; set; }

        public TIec61850ModelCDC_NodeDA FloatValue { get; set; }

        public TIec61850ModelCDC_AnalogueValue_Settings(Encm3V5Model model)
        {
            IntegerValue = new TIec61850ModelCDC_NodeDA
            {
                Name = "i",
                DataType = TIec61850ModelCDC_DataTypeEnum.INT32
            };
            FloatValue = new TIec61850ModelCDC_NodeDA
            {
                Name = "f",
                DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32
            };
            // Integer first, float second. Both leaves are always present in Nodes regardless of
            // which value a setting uses.
            Nodes.Add(IntegerValue);
            Nodes.Add(FloatValue);
        }
    }

    /// <summary>
    /// Calendar time setting with eight leaf attributes. The C# property names differ from the
    /// Names given, for example Occurrence holds "occ" and Hour holds "hr", so the Name string and
    /// not the property name is what appears in Nodes.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class TIec61850ModelCDC_CalendarTime_Settings : TIec61850ModelCDC_NodeDO
    {
        public TIec61850ModelCDC_NodeDA Occurrence { get; set; }

        public TIec61850ModelCDC_NodeDA occType { get; set; }

        public TIec61850ModelCDC_NodeDA occPer { get; set; }

        public TIec61850ModelCDC_NodeDA weekDay { get; set; }

        public TIec61850ModelCDC_NodeDA month { get; set; }

        public TIec61850ModelCDC_NodeDA DayOfMonth { get; set; }

        public TIec61850ModelCDC_NodeDA Hour { get; set; }

        public TIec61850ModelCDC_NodeDA Minute { get; set; }

        public TIec61850ModelCDC_CalendarTime_Settings(Encm3V5Model model)
        {
            // occ is INT16U (0 to 65535), while occType, occPer, weekDay and month are ENUMERATED.
            Occurrence = new TIec61850ModelCDC_NodeDA
            {
                Name = "occ",
                DataType = TIec61850ModelCDC_DataTypeEnum.INT16U
            };
            occType = new TIec61850ModelCDC_NodeDA
            {
                Name = "occType",
                DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED
            };
            occPer = new TIec61850ModelCDC_NodeDA
            {
                Name = "occPer",
                DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED
            };
            weekDay = new TIec61850ModelCDC_NodeDA
            {
                Name = "weekDay",
                DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED
            };
            month = new TIec61850ModelCDC_NodeDA
            {
                Name = "month",
                DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED
            };
            // day, hr and mn are INT8U, so each accepts 0 to 255. No check here limits them to
            // calendar ranges such as 1 to 31 or 0 to 59.
            DayOfMonth = new TIec61850ModelCDC_NodeDA
            {
                Name = "day",
                DataType = TIec61850ModelCDC_DataTypeEnum.INT8U
            };
            Hour = new TIec61850ModelCDC_NodeDA
            {
                Name = "hr",
                DataType = TIec61850ModelCDC_DataTypeEnum.INT8U
            };
            Minute = new TIec61850ModelCDC_NodeDA
            {
                Name = "mn",
                DataType = TIec61850ModelCDC_DataTypeEnum.INT8U
            };
            // Appends the eight leaves in this order, from occ through mn.
            Nodes.Add(Occurrence);
            Nodes.Add(occType);
            Nodes.Add(occPer);
            Nodes.Add(weekDay);
            Nodes.Add(month);
            Nodes.Add(DayOfMonth);
            Nodes.Add(Hour);
            Nodes.Add(Minute);
        }
    }

    /// <summary>
    /// A rectangular cell given by four FLOAT32 bounds, xStart, xEnd, yStart and yEnd. Nothing here
    /// requires start to be below end, so a cell with xStart 5 and xEnd 2 is built the same way.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class TIec61850ModelCDC_Cell_Settings : TIec61850ModelCDC_NodeDO
    {
        public TIec61850ModelCDC_NodeDA xStart { get; set; }

        public TIec61850ModelCDC_NodeDA xEnd { get; set; }

        public TIec61850ModelCDC_NodeDA yStart { get; set; }

        public TIec61850ModelCDC_NodeDA yEnd { get; set; }

        public TIec61850ModelCDC_Cell_Settings(Encm3V5Model model)
        {
            xStart = new TIec61850ModelCDC_NodeDA
            {
                Name = "xStart",
                DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32
            };
            xEnd = new TIec61850ModelCDC_NodeDA
            {
                Name = "xEnd",
                DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32
            };
            yStart = new TIec61850ModelCDC_NodeDA
            {
                Name = "yStart",
                DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32
            };
            yEnd = new TIec61850ModelCDC_NodeDA
            {
                Name = "yEnd",
                DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32
            };
            // Added as x bounds first, then y bounds.
            Nodes.Add(xStart);
            Nodes.Add(xEnd);
            Nodes.Add(yStart);
            Nodes.Add(yEnd);
        }
    }

    /// <summary>
    /// Originator subtree: orCat is an ENUMERATED category and orIdent is an OCTET_STRING, so the
    /// identity is held as raw bytes rather than text.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class TIec61850ModelCDC_Originator_Settings : TIec61850ModelCDC_NodeDO
    {
        public TIec61850ModelCDC_NodeDA orCat { get; set; }

        public TIec61850ModelCDC_NodeDA orIdent { get; set; }

        public TIec61850ModelCDC_Originator_Settings(Encm3V5Model model)
        {
            orCat = new TIec61850ModelCDC_NodeDA
            {
                Name = "orCat",
                DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED
            };
            orIdent = new TIec61850ModelCDC_NodeDA
            {
                Name = "orIdent",
                DataType = TIec61850ModelCDC_DataTypeEnum.OCTET_STRING
            };
            // Category first, then identity. These are the only two children.
            Nodes.Add(orCat);
            Nodes.Add(orIdent);
        }
    }
}
