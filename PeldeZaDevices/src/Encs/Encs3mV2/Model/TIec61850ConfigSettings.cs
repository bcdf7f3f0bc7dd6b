/*
 * Describes IEC 61850 configuration in two groups: plain data-contract records for data sets,
 * GOOSE publishers and their Ethernet destinations, and settings-variant common data class nodes
 * that build their own attribute tree. The records carry no logic: a publisher set holds
 * publishers, each publisher holds a destination address, which holds a VLAN tag, and a data set
 * holds parameter paths. Each node class derives from TIec61850ModelCDC_NodeDO, and its
 * constructor creates named, typed children and adds them to the inherited Nodes collection,
 * nesting other node classes for structured attributes. One Encs3mV2Model is handed down every
 * constructor chain, and the point and range configuration classes read its IEC 61850 edition to
 * decide whether to add one more attribute.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// A data set definition: an enable flag, a name, the Ld, Ln and Ln_i bytes it is placed under,
    /// and the list of members it contains.
    /// </summary>
    [DataContract]
    public class TIec61850SettingsDataSet
    {
        [DataMember] public bool Enable { get; set; }
        [DataMember] public byte Ld { get; set; }
        [DataMember] public byte Ln { get; set; }
        [DataMember] public byte Ln_i { get; set; }
        /// <summary>
        /// No initializer and no constructor set this list, and a data contract serializer does not
        /// run constructors, so it is null unless assigned or present in the serialized data;
        /// callers must check before iterating.
        /// </summary>
        [DataMember] public List<TIec61850SettingsDataSetParameter> Parameters { get; set; }
        [DataMember] public string Name { get; set; }
    }

    [DataContract]
    public class TIec61850SettingsDataSetParameter
    {
        /// <summary>
        /// Typed as ushort here, while the owning data set's Ld is a byte, so values above 255 fit
        /// in a parameter but not in a data set.
        /// </summary>
        [DataMember] public ushort Ld { get; set; }
        [DataMember] public string Path { get; set; }
    }

    [DataContract]
    public class TIec61850SettingsDstAddress
    {
        /// <summary>
        /// The bytes are stored as given; nothing here checks their count, so a destination with
        /// too few or too many bytes is accepted.
        /// </summary>
        [DataMember] public List<byte> Addr { get; set; }
        /// <summary>
        /// Can be null after deserialization when the data has no VLAN entry, so readers of the tag
        /// should check it first.
        /// </summary>
        [DataMember] public TIec61850SettingsVlanTci VLAN { get; set; }
        [DataMember] public ushort APPID { get; set; }
    }

    [DataContract]
    public class TIec61850SettingsGooosePublisher
    {
        /// <summary>
        /// Each publisher names its Ethernet interface, its Ld, Ln and Ln_i placement, its
        /// identifiers and revision, a byte selecting its data set, and the destination its
        /// messages go to.
        /// </summary>
        [DataMember] public byte EthIndex { get; set; }
        [DataMember] public byte Ld { get; set; }
        [DataMember] public byte Ln { get; set; }
        [DataMember] public byte Ln_i { get; set; }
        [DataMember] public bool Enable { get; set; }
        [DataMember] public string Name { get; set; }
        [DataMember] public string GoID { get; set; }
        /// <summary>
        /// Only a byte is stored, not a data set object, so the link to a TIec61850SettingsDataSet
        /// is resolved by whatever reads this value; nothing here checks that it points at an
        /// existing entry.
        /// </summary>
        [DataMember] public byte DataSet { get; set; }
        [DataMember] public uint ConfRev { get; set; }
        [DataMember] public TIec61850SettingsDstAddress DstAddress { get; set; }
    }

    /// <summary>
    /// Groups all publishers with the four timer values TimerT0 to TimerT3, which are shared by
    /// every entry in GoCBs rather than set per publisher.
    /// </summary>
    [DataContract]
    public class TIec61850SettingsGooosePublishers
    {
        [DataMember] public uint TimerT0 { get; set; }
        [DataMember] public uint TimerT1 { get; set; }
        [DataMember] public uint TimerT2 { get; set; }
        [DataMember] public uint TimerT3 { get; set; }
        /// <summary>
        /// Like the data set parameter list, null unless assigned or present in the serialized
        /// data.
        /// </summary>
        [DataMember] public List<TIec61850SettingsGooosePublisher> GoCBs { get; set; }
    }

    [DataContract]
    public class TIec61850SettingsVlanTci
    {
        /// <summary>
        /// Each field is a ushort, wider than the 12-bit VID, 1-bit CFI and 3-bit priority fields
        /// of an 802.1Q tag, so out-of-range values are held without complaint.
        /// </summary>
        [DataMember] public ushort VID { get; set; }
        [DataMember] public ushort CFI { get; set; }
        [DataMember] public ushort User_priority { get; set; }
    }

    /// <summary>
    /// The analogue setting node: setMag in three variants, units, scaled value configuration, min,
    /// max and step size as nested nodes, then five string attributes, thirteen children in all.
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_ASG_Settings : TIec61850ModelCDC_NodeDO
    {
        /// <summary>
        /// These properties carry no DataMember attribute, so the data contract serializer does not
        /// write them; they are shortcuts to the same objects also placed in Nodes.
        /// </summary>
        public TIec61850ModelCDC_AnalogueValue_Settings SP_setMag { get; set; }
        public TIec61850ModelCDC_AnalogueValue_Settings SG_setMag { get; set; }
        public TIec61850ModelCDC_AnalogueValue_Settings SE_setMag { get; set; }
        public TIec61850ModelCDC_Unit_Settings units { get; set; }
        public TIec61850ModelCDC_ScaledValueConfig_Settings sVC { get; set; }
        public TIec61850ModelCDC_AnalogueValue_Settings minVal { get; set; }
        public TIec61850ModelCDC_AnalogueValue_Settings maxVal { get; set; }
        public TIec61850ModelCDC_AnalogueValue_Settings stepSize { get; set; }
        public TIec61850ModelCDC_NodeDA d { get; set; }
        public TIec61850ModelCDC_NodeDA dU { get; set; }
        public TIec61850ModelCDC_NodeDA cdcNs { get; set; }
        public TIec61850ModelCDC_NodeDA cdcName { get; set; }
        public TIec61850ModelCDC_NodeDA dataNs { get; set; }

        /// <summary>
        /// The child tree exists only when this constructor runs; an instance created by a data
        /// contract serializer skips it and gets none of these children.
        /// </summary>
        public TIec61850ModelCDC_ASG_Settings(Encs3mV2Model model)
        {
            // All three setMag variants share the Name "setMag", so within Nodes they are told
            // apart only by position or by the property holding them, not by name.
            SP_setMag = new TIec61850ModelCDC_AnalogueValue_Settings(model) {Name = "setMag"};
            SG_setMag = new TIec61850ModelCDC_AnalogueValue_Settings(model) {Name = "setMag"};
            SE_setMag = new TIec61850ModelCDC_AnalogueValue_Settings(model) {Name = "setMag"};
            // The same model is passed to every nested constructor, so the whole subtree is built
            // against one model.
            units = new TIec61850ModelCDC_Unit_Settings(model) {Name = "units"};
            sVC = new TIec61850ModelCDC_ScaledValueConfig_Settings(model) {Name = "sVC"};
            minVal = new TIec61850ModelCDC_AnalogueValue_Settings(model) {Name = "minVal"};
            maxVal = new TIec61850ModelCDC_AnalogueValue_Settings(model) {Name = "maxVal"};
            stepSize = new TIec61850ModelCDC_AnalogueValue_Settings(model) {Name = "stepSize"};
            // d, cdcNs, cdcName and dataNs are VISIBLE_STRING while dU is UNICODE_STRING; the same
            // five attributes close the CURVE node.
            d = new TIec61850ModelCDC_NodeDA {Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING};
            dU = new TIec61850ModelCDC_NodeDA {Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING};
            cdcNs = new TIec61850ModelCDC_NodeDA
                {Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING};
            cdcName = new TIec61850ModelCDC_NodeDA
                {Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING};
            dataNs = new TIec61850ModelCDC_NodeDA
                {Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING};

            // The Add order fixes the child sequence: the three setMag nodes, units, sVC, minVal,
            // maxVal, stepSize, then the five strings, with no edition check here.
            Nodes.Add(SP_setMag);
            Nodes.Add(SG_setMag);
            Nodes.Add(SE_setMag);
            Nodes.Add(units);
            Nodes.Add(sVC);
            Nodes.Add(minVal);
            Nodes.Add(maxVal);
            Nodes.Add(stepSize);
            Nodes.Add(d);
            Nodes.Add(dU);
            Nodes.Add(cdcNs);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);
        }
    }

    /// <summary>
    /// The curve setting node: for each of the SP, SG and SE prefixes a setCharact enumeration and
    /// six FLOAT32 parameters A to F, then the five string attributes, giving 3 × 7 + 5 = 26
    /// children.
    /// </summary>
    [DataContract]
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
        public TIec61850ModelCDC_NodeDA d { get; set; }
        public TIec61850ModelCDC_NodeDA dU { get; set; }
        public TIec61850ModelCDC_NodeDA cdcNs { get; set; }
        public TIec61850ModelCDC_NodeDA cdcName { get; set; }
        public TIec61850ModelCDC_NodeDA dataNs { get; set; }

        public TIec61850ModelCDC_CURVE_Settings(Encs3mV2Model model)
        {
            // Children of the three prefixes share names, such as three "setCharact" and three
            // "setParA", so the prefix exists only in the property name and the position in Nodes.
            SP_setCharact = new TIec61850ModelCDC_NodeDA
                {Name = "setCharact", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED};
            SP_setParA = new TIec61850ModelCDC_NodeDA
                {Name = "setParA", DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32};
            SP_setParB = new TIec61850ModelCDC_NodeDA
                {Name = "setParB", DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32};
            SP_setParC = new TIec61850ModelCDC_NodeDA
                {Name = "setParC", DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32};
            SP_setParD = new TIec61850ModelCDC_NodeDA
                {Name = "setParD", DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32};
            SP_setParE = new TIec61850ModelCDC_NodeDA
                {Name = "setParE", DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32};
            SP_setParF = new TIec61850ModelCDC_NodeDA
                {Name = "setParF", DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32};
            SG_setCharact = new TIec61850ModelCDC_NodeDA
                {Name = "setCharact", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED};
            SG_setParA = new TIec61850ModelCDC_NodeDA
                {Name = "setParA", DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32};
            SG_setParB = new TIec61850ModelCDC_NodeDA
                {Name = "setParB", DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32};
            SG_setParC = new TIec61850ModelCDC_NodeDA
                {Name = "setParC", DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32};
            SG_setParD = new TIec61850ModelCDC_NodeDA
                {Name = "setParD", DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32};
            SG_setParE = new TIec61850ModelCDC_NodeDA
                {Name = "setParE", DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32};
            SG_setParF = new TIec61850ModelCDC_NodeDA
                {Name = "setParF", DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32};
            SE_setCharact = new TIec61850ModelCDC_NodeDA
                {Name = "setCharact", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED};
            SE_setParA = new TIec61850ModelCDC_NodeDA
                {Name = "setParA", DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32};
            SE_setParB = new TIec61850ModelCDC_NodeDA
                {Name = "setParB", DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32};
            SE_setParC = new TIec61850ModelCDC_NodeDA
                {Name = "setParC", DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32};
            SE_setParD = new TIec61850ModelCDC_NodeDA
                {Name = "setParD", DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32};
            SE_setParE = new TIec61850ModelCDC_NodeDA
                {Name = "setParE", DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32};
            SE_setParF = new TIec61850ModelCDC_NodeDA
                {Name = "setParF", DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32};
            d = new TIec61850ModelCDC_NodeDA {Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING};
            dU = new TIec61850ModelCDC_NodeDA {Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING};
            cdcNs = new TIec61850ModelCDC_NodeDA
                {Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING};
            cdcName = new TIec61850ModelCDC_NodeDA
                {Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING};
            dataNs = new TIec61850ModelCDC_NodeDA
                {Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING};

            // Added prefix by prefix, SP first, then SG, then SE, each as setCharact followed by A
            // to F, with the strings last.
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
            Nodes.Add(d);
            Nodes.Add(dU);
            Nodes.Add(cdcNs);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);
        }
    }

    /// <summary>
    /// The analogue value node with an INT32 attribute i and a FLOAT32 attribute f; it takes its
    /// Name from the object initializer of whoever creates it, as in the ASG, range and vector
    /// nodes.
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_AnalogueValue_Settings : TIec61850ModelCDC_NodeDO
    {
        public TIec61850ModelCDC_NodeDA i { get; set; }
        public TIec61850ModelCDC_NodeDA f { get; set; }

        public TIec61850ModelCDC_AnalogueValue_Settings(Encs3mV2Model model)
        {
            // Both attributes are always added, i before f; the model argument is not read here,
            // so the edition has no effect on this node.
            i = new TIec61850ModelCDC_NodeDA {Name = "i", DataType = TIec61850ModelCDC_DataTypeEnum.INT32};
            f = new TIec61850ModelCDC_NodeDA {Name = "f", DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32};

            Nodes.Add(i);
            Nodes.Add(f);
        }
    }

    /// <summary>
    /// A point with FLOAT32 coordinates, two or three of them depending on the edition.
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_Point_Settings : TIec61850ModelCDC_NodeDO
    {
        public TIec61850ModelCDC_NodeDA xVal { get; set; }
        public TIec61850ModelCDC_NodeDA yVal { get; set; }
        public TIec61850ModelCDC_NodeDA zVal { get; set; }

        public TIec61850ModelCDC_Point_Settings(Encs3mV2Model model)
        {
            // zVal is created in every case but added to Nodes only for a later edition, so on
            // Edition 1 the property is non-null while the node tree has no zVal.
            xVal = new TIec61850ModelCDC_NodeDA {Name = "xVal", DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32};
            yVal = new TIec61850ModelCDC_NodeDA {Name = "yVal", DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32};
            zVal = new TIec61850ModelCDC_NodeDA {Name = "zVal", DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32};

            // Dereferences model and model.Iec61850, so both must be non-null; a null Standart
            // counts as Edition 1. For example a null Standart gives children xVal and yVal, and
            // any edition other than Edition1 gives xVal, yVal and zVal.
            if (model.Iec61850.Standart == null ||
                model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition1)
            {
                Nodes.Add(xVal);
                Nodes.Add(yVal);
            }
            else
            {
                Nodes.Add(xVal);
                Nodes.Add(yVal);
                Nodes.Add(zVal);
            }
        }
    }

    [DataContract]
    public class TIec61850ModelCDC_PulseConfig_Settings : TIec61850ModelCDC_NodeDO
    {
        /// <summary>
        /// Four attributes, added in this order: an ENUMERATED cmdQual and three INT32U values
        /// onDur, offDur and numPls.
        /// </summary>
        public TIec61850ModelCDC_NodeDA cmdQual { get; set; }
        public TIec61850ModelCDC_NodeDA onDur { get; set; }
        public TIec61850ModelCDC_NodeDA offDur { get; set; }
        public TIec61850ModelCDC_NodeDA numPls { get; set; }

        public TIec61850ModelCDC_PulseConfig_Settings(Encs3mV2Model model)
        {
            cmdQual = new TIec61850ModelCDC_NodeDA
                {Name = "cmdQual", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED};
            onDur = new TIec61850ModelCDC_NodeDA {Name = "onDur", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U};
            offDur = new TIec61850ModelCDC_NodeDA {Name = "offDur", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U};
            numPls = new TIec61850ModelCDC_NodeDA {Name = "numPls", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U};

            Nodes.Add(cmdQual);
            Nodes.Add(onDur);
            Nodes.Add(offDur);
            Nodes.Add(numPls);
        }
    }

    /// <summary>
    /// Range limits hhLim, hLim, lLim, llLim, min and max, each a nested analogue value with i and
    /// f, plus an INT32U limDb that depends on the edition.
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_RangeConfig_Settings : TIec61850ModelCDC_NodeDO
    {
        public TIec61850ModelCDC_AnalogueValue_Settings hhLim { get; set; }
        public TIec61850ModelCDC_AnalogueValue_Settings hLim { get; set; }
        public TIec61850ModelCDC_AnalogueValue_Settings lLim { get; set; }
        public TIec61850ModelCDC_AnalogueValue_Settings llLim { get; set; }
        public TIec61850ModelCDC_AnalogueValue_Settings min { get; set; }
        public TIec61850ModelCDC_AnalogueValue_Settings max { get; set; }
        public TIec61850ModelCDC_NodeDA limDb { get; set; }

        public TIec61850ModelCDC_RangeConfig_Settings(Encs3mV2Model model)
        {
            hhLim = new TIec61850ModelCDC_AnalogueValue_Settings(model) {Name = "hhLim"};
            hLim = new TIec61850ModelCDC_AnalogueValue_Settings(model) {Name = "hLim"};
            lLim = new TIec61850ModelCDC_AnalogueValue_Settings(model) {Name = "lLim"};
            llLim = new TIec61850ModelCDC_AnalogueValue_Settings(model) {Name = "llLim"};
            min = new TIec61850ModelCDC_AnalogueValue_Settings(model) {Name = "min"};
            max = new TIec61850ModelCDC_AnalogueValue_Settings(model) {Name = "max"};
            // As with zVal in the point node, limDb always exists as a property but joins the tree
            // only when the edition check allows it.
            limDb = new TIec61850ModelCDC_NodeDA {Name = "limDb", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U};

            // Same rule as the point node: a null Standart or Edition1 gives six children, and any
            // other edition gives seven with limDb last, after max.
            if (model.Iec61850.Standart == null ||
                model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition1)
            {
                Nodes.Add(hhLim);
                Nodes.Add(hLim);
                Nodes.Add(lLim);
                Nodes.Add(llLim);
                Nodes.Add(min);
                Nodes.Add(max);
            }
            else
            {
                Nodes.Add(hhLim);
                Nodes.Add(hLim);
                Nodes.Add(lLim);
                Nodes.Add(llLim);
                Nodes.Add(min);
                Nodes.Add(max);
                Nodes.Add(limDb);
            }
        }
    }

    [DataContract]
    public class TIec61850ModelCDC_ScaledValueConfig_Settings : TIec61850ModelCDC_NodeDO
    {
        /// <summary>
        /// Two FLOAT32 attributes, scaleFactor then offset, always added in that order and nested
        /// under the ASG node as sVC.
        /// </summary>
        public TIec61850ModelCDC_NodeDA scaleFactor { get; set; }
        public TIec61850ModelCDC_NodeDA offset { get; set; }

        public TIec61850ModelCDC_ScaledValueConfig_Settings(Encs3mV2Model model)
        {
            scaleFactor = new TIec61850ModelCDC_NodeDA
                {Name = "scaleFactor", DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32};
            offset = new TIec61850ModelCDC_NodeDA {Name = "offset", DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32};

            Nodes.Add(scaleFactor);
            Nodes.Add(offset);
        }
    }

    [DataContract]
    public class TIec61850ModelCDC_Unit_Settings : TIec61850ModelCDC_NodeDO
    {
        /// <summary>
        /// SIUnit and multiplier are both ENUMERATED; this node is nested under the ASG node as
        /// units.
        /// </summary>
        public TIec61850ModelCDC_NodeDA SIUnit { get; set; }
        public TIec61850ModelCDC_NodeDA multiplier { get; set; }

        public TIec61850ModelCDC_Unit_Settings(Encs3mV2Model model)
        {
            SIUnit = new TIec61850ModelCDC_NodeDA
                {Name = "SIUnit", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED};
            multiplier = new TIec61850ModelCDC_NodeDA
                {Name = "multiplier", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED};

            Nodes.Add(SIUnit);
            Nodes.Add(multiplier);
        }
    }

    [DataContract]
    public class TIec61850ModelCDC_ValWithTrans_Settings : TIec61850ModelCDC_NodeDO
    {
        /// <summary>
        /// An INT8 posVal followed by a BOOLEAN transInd, both always present.
        /// </summary>
        public TIec61850ModelCDC_NodeDA posVal { get; set; }
        public TIec61850ModelCDC_NodeDA transInd { get; set; }

        public TIec61850ModelCDC_ValWithTrans_Settings(Encs3mV2Model model)
        {
            posVal = new TIec61850ModelCDC_NodeDA {Name = "posVal", DataType = TIec61850ModelCDC_DataTypeEnum.INT8};
            transInd = new TIec61850ModelCDC_NodeDA
                {Name = "transInd", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN};

            Nodes.Add(posVal);
            Nodes.Add(transInd);
        }
    }

    [DataContract]
    public class TIec61850ModelCDC_Vector_Settings : TIec61850ModelCDC_NodeDO
    {
        /// <summary>
        /// A vector built from two nested analogue values, so it has two direct children and four
        /// leaves: mag.i, mag.f, ang.i and ang.f.
        /// </summary>
        public TIec61850ModelCDC_AnalogueValue_Settings mag { get; set; }
        public TIec61850ModelCDC_AnalogueValue_Settings ang { get; set; }

        public TIec61850ModelCDC_Vector_Settings(Encs3mV2Model model)
        {
            // The Name given in each initializer is what distinguishes the two children, since
            // both are the same analogue value type.
            mag = new TIec61850ModelCDC_AnalogueValue_Settings(model) {Name = "mag"};
            ang = new TIec61850ModelCDC_AnalogueValue_Settings(model) {Name = "ang"};

            Nodes.Add(mag);
            Nodes.Add(ang);
        }
    }
}
