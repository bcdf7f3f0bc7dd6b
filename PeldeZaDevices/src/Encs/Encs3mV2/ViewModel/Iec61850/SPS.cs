/*
 * Builds view-model trees for IEC 61850 common data classes. Each CDC subclass creates all of its
 * data attributes once in its constructor, giving each a functional constraint and a name, and
 * then InitNodes fills the inherited Nodes collection in a fixed order. The extension attributes
 * cdcNs, cdcName and dataNs are added in every CDC class here, but they are flagged unavailable
 * according to the inherited IsExCDC and IsExData flags. SinglePointStatus and IntegerSettingGroup
 * leave out one attribute when Edition is 0, and only those two rebuild their list in
 * UpdateEditionCurrentNode. ClientClass is separate: it holds an MmsClass and a collection of
 * report entries, and it can take a copy of another client.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using EnsCommon;
using System.Collections.ObjectModel;
namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    /// <summary>
    /// Reports tcdcEnum.SPS. It has a state group under ST, a substitution group under SV, blkEna
    /// under BL, the descriptions under DC and the extension strings under EX. Which of these
    /// appear as children depends on Edition.
    /// </summary>
    public class SinglePointStatus : CDC
    {

        /// <summary>
        /// The base class reads this value to identify the class. Every CDC subclass in this file
        /// returns a different enum member.
        /// </summary>
        public override tCDCEnum cdc { get { return tCDCEnum.SPS; } }
        #region Data Attributes
        // state
        public DA_BOOLEAN stVal { get; set; }
        // quality
        public DA_Quality Quality { get; set; }
        // timestamp
        public DA_TimeStamp Timestamp { get; set; }
        // substitution
        public DA_BOOLEAN subEna { get; set; }
        /// <summary>
        /// subEna, subVal, subQ and subID all use the SV constraint. None of them sets a change
        /// flag, unlike the ST attributes above.
        /// </summary>
        public DA_BOOLEAN subVal { get; set; }
        public DA_Quality subQ { get; set; }
        public DA_VISIBLE_STRING subID { get; set; }
        // Config
        public DA_BOOLEAN BlockEnabled { get; set; }
        // description
        public DA_VISIBLE_STRING Description { get; set; }
        public DA_UNICODE_STRING UnicodeDescription { get; set; }
        // extension
        public DA_VISIBLE_STRING CdcNamespace { get; set; }
        public DA_VISIBLE_STRING cdcName { get; set; }
        public DA_VISIBLE_STRING dataNs { get; set; }
        #endregion

        /// <summary>
        /// Both shorter overloads forward to the four-argument constructor, with false filling the
        /// missing flags. Every attribute is therefore built in one place.
        /// </summary>
        public SinglePointStatus(ModelNode parentNode, string name) : this(parentNode, name, false, false) { }

        public SinglePointStatus(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false) { }

        /// <summary>
        /// mandatory is passed to the base CDC constructor. The body then creates every attribute
        /// before it builds the child list.
        /// </summary>
        public SinglePointStatus(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            // stVal, q and t share the ST constraint and get the extra true argument. stVal is
            // created with dchg set and q with qchg set, so these two are the ST attributes that
            // carry a change flag.
            stVal = new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "stVal", true) { dchg = true };
            Quality = new DA_Quality(this, TypeFunctionalConstrain.ST, "q", true) { qchg = true };
            Timestamp = new DA_TimeStamp(this, TypeFunctionalConstrain.ST, "t", true);

            // The substitution attributes are created with the three-argument form, so their
            // fourth argument takes the default of the DA constructor.
            subEna = new DA_BOOLEAN(this, TypeFunctionalConstrain.SV, "subEna");
            subVal = new DA_BOOLEAN(this, TypeFunctionalConstrain.SV, "subVal");
            subQ = new DA_Quality(this, TypeFunctionalConstrain.SV, "subQ");
            subID = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.SV, "subID");

            // blkEna is always constructed, even though InitNodes lists it only when Edition is
            // non-zero. Switching the edition therefore only re-adds an existing object and never
            // needs a new one.
            BlockEnabled = new DA_BOOLEAN(this, TypeFunctionalConstrain.BL, "blkEna");

            // In each CDC class here, d and dU are the DC pair that closes the normal attributes
            // and comes just before the extension strings.
            Description = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            UnicodeDescription = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");

            // cdcNs and cdcName are gated together on IsExCDC in InitNodes, while dataNs is gated
            // on IsExData.
            CdcNamespace = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            // dataNs is the one extension attribute built with the extra true argument. The same
            // is done in every CDC class in this file.
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);

            // Init must run last. InitNodes dereferences every attribute property, so calling it
            // before they are assigned would throw a NullReferenceException.
            Init();
        }
        /// <summary>
        /// Rebuilds Nodes from the current Edition, IsExCDC and IsExData. It can be called again
        /// safely, because the list is cleared first and then refilled in the same order.
        /// </summary>
        public override void InitNodes()
        {
            // Clearing first means a rebuild never leaves duplicates. For example, calling this
            // twice with Edition 1 still yields 13 children.
            Nodes.Clear();
            // The extension attributes stay in Nodes in every case. When IsExCDC is false, cdcNs
            // and cdcName are only marked unavailable, not removed.
            CdcNamespace.IsUnAvailable = !IsExCDC;
            cdcName.IsUnAvailable = !IsExCDC;
            dataNs.IsUnAvailable = !IsExData;

            Nodes.Add(stVal);
            Nodes.Add(Quality);
            Nodes.Add(Timestamp);
            Nodes.Add(subEna);
            Nodes.Add(subVal);
            Nodes.Add(subQ);
            Nodes.Add(subID);
            // With Edition 0 the list has 12 children and blkEna is missing. With any other
            // edition it has 13, and blkEna sits after subID.
            if (Edition != 0)
                Nodes.Add(BlockEnabled);
            Nodes.Add(Description);
            Nodes.Add(UnicodeDescription);
            Nodes.Add(CdcNamespace);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);
        }
        /// <summary>
        /// Init is a public entry point that runs the same rebuild as InitNodes.
        /// </summary>
        public void Init()
        {
            InitNodes();
        }
        /// <summary>
        /// The child list depends on Edition, so a change of edition must rebuild it to add or drop
        /// blkEna.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
            InitNodes();
        }

    } //SinglePointStatus
    /// <summary>
    /// Reports tCDCEnum.ENG. It holds an Int32 setVal three times, once each under the SP, SG and
    /// SE constraints, followed by the descriptions and the extension strings. Edition has no
    /// effect on its children.
    /// </summary>
    public class EnumSettingGroup : CDC
    {

        public override tCDCEnum cdc { get { return tCDCEnum.ENG; } }
        #region Data Attributes
        public DA_INT32 SP_setVal { get; set; }
        public DA_INT32 SG_setVal { get; set; }
        public DA_INT32 SE_setVal { get; set; }

        public DA_VISIBLE_STRING Description { get; set; }
        public DA_UNICODE_STRING UnicodeDescription { get; set; }

        // extension
        public DA_VISIBLE_STRING CdcNamespace { get; set; }
        public DA_VISIBLE_STRING cdcName { get; set; }
        public DA_VISIBLE_STRING dataNs { get; set; }
        #endregion

        public EnumSettingGroup(ModelNode parentNode, string name) : this(parentNode, name, false, false) { }
        public EnumSettingGroup(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false) { }
        public EnumSettingGroup(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            // All three attributes are named setVal and are told apart only by their constraint.
            // Of the three, only the SP one sets dchg.
            SP_setVal = new DA_INT32(this, TypeFunctionalConstrain.SP, "setVal") { dchg = true };
            SG_setVal = new DA_INT32(this, TypeFunctionalConstrain.SG, "setVal");
            SE_setVal = new DA_INT32(this, TypeFunctionalConstrain.SE, "setVal");

            Description = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            UnicodeDescription = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");

            CdcNamespace = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);

            Init();
        }
        /// <summary>
        /// The unavailable flags are set before Clear here, unlike in SinglePointStatus. The order
        /// makes no difference, because the flags live on the attribute objects and not on the
        /// list.
        /// </summary>
        public override void InitNodes()
        {
            CdcNamespace.IsUnAvailable = !IsExCDC;
            cdcName.IsUnAvailable = !IsExCDC;
            dataNs.IsUnAvailable = !IsExData;
            Nodes.Clear();
            Nodes.Add(SP_setVal);
            Nodes.Add(SG_setVal);
            Nodes.Add(SE_setVal);
            Nodes.Add(Description);
            Nodes.Add(UnicodeDescription);
            Nodes.Add(CdcNamespace);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);
        }
        public void Init()
        {
            InitNodes();
        }
        /// <summary>
        /// No child of this class depends on Edition, so there is nothing to rebuild when the
        /// edition changes.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {

        }

    } //EnumSettingGroup
    /// <summary>
    /// Reports tCDCEnum.CUG. It follows the same SP/SG/SE layout as EnumSettingGroup, but with a
    /// DA_Currency attribute named cur in each slot.
    /// </summary>
    public class CurrencySettingGroup : CDC
    {

        public override tCDCEnum cdc { get { return tCDCEnum.CUG; } }
        #region Data Attributes
        public DA_Currency SP_cur { get; set; }
        public DA_Currency SG_cur { get; set; }
        public DA_Currency SE_cur { get; set; }

        public DA_VISIBLE_STRING Description { get; set; }
        public DA_UNICODE_STRING UnicodeDescription { get; set; }

        // extension
        public DA_VISIBLE_STRING CdcNamespace { get; set; }
        public DA_VISIBLE_STRING cdcName { get; set; }
        public DA_VISIBLE_STRING dataNs { get; set; }
        #endregion

        public CurrencySettingGroup(ModelNode parentNode, string name) : this(parentNode, name, false, false) { }
        public CurrencySettingGroup(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false) { }
        public CurrencySettingGroup(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            // Only the SP cur sets dchg. The SG and SE copies share the name cur and differ only
            // by constraint.
            SP_cur = new DA_Currency(this, TypeFunctionalConstrain.SP, "cur") { dchg = true };
            SG_cur = new DA_Currency(this, TypeFunctionalConstrain.SG, "cur");
            SE_cur = new DA_Currency(this, TypeFunctionalConstrain.SE, "cur");

            Description = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            UnicodeDescription = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");

            CdcNamespace = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);

            Init();
        }
        public override void InitNodes()
        {
            CdcNamespace.IsUnAvailable = !IsExCDC;
            cdcName.IsUnAvailable = !IsExCDC;
            dataNs.IsUnAvailable = !IsExData;
            Nodes.Clear();
            Nodes.Add(SP_cur);
            Nodes.Add(SG_cur);
            Nodes.Add(SE_cur);
            Nodes.Add(Description);
            Nodes.Add(UnicodeDescription);
            Nodes.Add(CdcNamespace);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);
        }
        public void Init()
        {
            InitNodes();
        }
        public override void UpdateEditionCurrentNode()
        {

        }

    } //CurrencySettingGroup
    /// <summary>
    /// Reports tCDCEnum.VSG. It has the same three-constraint setVal layout, with visible-string
    /// values. Its child list always has 8 entries.
    /// </summary>
    public class VisibleStringSettingGroup : CDC
    {

        public override tCDCEnum cdc { get { return tCDCEnum.VSG; } }
        #region Data Attributes
        public DA_VISIBLE_STRING SP_setVal { get; set; }
        public DA_VISIBLE_STRING SG_setVal { get; set; }
        public DA_VISIBLE_STRING SE_setVal { get; set; }

        public DA_VISIBLE_STRING Description { get; set; }
        public DA_UNICODE_STRING UnicodeDescription { get; set; }

        // extension
        public DA_VISIBLE_STRING CdcNamespace { get; set; }
        public DA_VISIBLE_STRING cdcName { get; set; }
        public DA_VISIBLE_STRING dataNs { get; set; }
        #endregion

        public VisibleStringSettingGroup(ModelNode parentNode, string name) : this(parentNode, name, false, false) { }
        public VisibleStringSettingGroup(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false) { }
        public VisibleStringSettingGroup(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            // SP_setVal is the only setVal here that sets dchg.
            SP_setVal = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.SP, "setVal") { dchg = true };
            SG_setVal = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.SG, "setVal");
            SE_setVal = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.SE, "setVal");

            Description = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            UnicodeDescription = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");

            CdcNamespace = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);

            Init();
        }
        public override void InitNodes()
        {
            CdcNamespace.IsUnAvailable = !IsExCDC;
            cdcName.IsUnAvailable = !IsExCDC;
            dataNs.IsUnAvailable = !IsExData;
            Nodes.Clear();
            Nodes.Add(SP_setVal);
            Nodes.Add(SG_setVal);
            Nodes.Add(SE_setVal);
            Nodes.Add(Description);
            Nodes.Add(UnicodeDescription);
            Nodes.Add(CdcNamespace);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);
        }
        public void Init()
        {
            InitNodes();
        }
        public override void UpdateEditionCurrentNode()
        {

        }

    } //VisibleStringSettingGroup
    /// <summary>
    /// Reports tCDCEnum.TSG. Each of the SP, SG and SE constraints holds a pair of attributes, a
    /// DA_TimeStamp setTm and a CalendarTime setCal, which gives 11 children in all.
    /// </summary>
    public class TimestampSettingGroup : CDC
    {

        public override tCDCEnum cdc { get { return tCDCEnum.TSG; } }
        #region Data Attributes
        public DA_TimeStamp SP_setTm { get; set; }
        public CalendarTime SP_setCal { get; set; }
        public DA_TimeStamp SG_setTm { get; set; }
        public CalendarTime SG_setCal { get; set; }
        public DA_TimeStamp SE_setTm { get; set; }
        public CalendarTime SE_setCal { get; set; }

        public DA_VISIBLE_STRING Description { get; set; }
        public DA_UNICODE_STRING UnicodeDescription { get; set; }

        // extension
        public DA_VISIBLE_STRING CdcNamespace { get; set; }
        public DA_VISIBLE_STRING cdcName { get; set; }
        public DA_VISIBLE_STRING dataNs { get; set; }
        #endregion

        public TimestampSettingGroup(ModelNode parentNode, string name) : this(parentNode, name, false, false) { }
        public TimestampSettingGroup(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false) { }
        public TimestampSettingGroup(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            // In the SP pair both setTm and setCal set dchg. The SG and SE pairs set no flag.
            SP_setTm = new DA_TimeStamp(this, TypeFunctionalConstrain.SP, "setTm") { dchg = true };
            SP_setCal = new CalendarTime(this, TypeFunctionalConstrain.SP, "setCal") { dchg = true };
            SG_setTm = new DA_TimeStamp(this, TypeFunctionalConstrain.SG, "setTm");
            SG_setCal = new CalendarTime(this, TypeFunctionalConstrain.SG, "setCal");
            SE_setTm = new DA_TimeStamp(this, TypeFunctionalConstrain.SE, "setTm");
            SE_setCal = new CalendarTime(this, TypeFunctionalConstrain.SE, "setCal");

            Description = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            UnicodeDescription = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");

            CdcNamespace = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);

            Init();
        }
        /// <summary>
        /// The children are listed pair by pair: SP setTm and setCal, then SG, then SE. The pairs
        /// are not grouped by attribute type.
        /// </summary>
        public override void InitNodes()
        {
            CdcNamespace.IsUnAvailable = !IsExCDC;
            cdcName.IsUnAvailable = !IsExCDC;
            dataNs.IsUnAvailable = !IsExData;
            Nodes.Clear();
            Nodes.Add(SP_setTm);
            Nodes.Add(SP_setCal);
            Nodes.Add(SG_setTm);
            Nodes.Add(SG_setCal);
            Nodes.Add(SE_setTm);
            Nodes.Add(SE_setCal);
            Nodes.Add(Description);
            Nodes.Add(UnicodeDescription);
            Nodes.Add(CdcNamespace);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);
        }
        public void Init()
        {
            InitNodes();
        }
        public override void UpdateEditionCurrentNode()
        {

        }

    } //TimestampSettingGroup
    /// <summary>
    /// Reports tCDCEnum.ORG. It has six Int32 attributes under SP and a purpose string under DC,
    /// followed by the descriptions and the extension strings, for 12 children in all.
    /// </summary>
    public class ORG : CDC
    {

        public override tCDCEnum cdc { get { return tCDCEnum.ORG; } }
        #region Data Attributes
        public DA_INT32 setSrcRef { get; set; }
        public DA_INT32 setTstRef { get; set; }
        public DA_INT32 setSrcCB { get; set; }
        public DA_INT32 setTstCB { get; set; }
        public DA_INT32 intAddr { get; set; }
        public DA_INT32 TestEnabled { get; set; }
        public DA_VISIBLE_STRING purpose { get; set; }
        public DA_VISIBLE_STRING Description { get; set; }
        public DA_UNICODE_STRING UnicodeDescription { get; set; }

        // extension
        public DA_VISIBLE_STRING CdcNamespace { get; set; }
        public DA_VISIBLE_STRING cdcName { get; set; }
        public DA_VISIBLE_STRING dataNs { get; set; }
        #endregion

        public ORG(ModelNode parentNode, string name) : this(parentNode, name, false, false) { }
        public ORG(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false) { }
        public ORG(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            // Every SP attribute in this class sets dchg. This differs from the setting groups,
            // where only the SP setVal sets it.
            setSrcRef = new DA_INT32(this, TypeFunctionalConstrain.SP, "setSrcRef") { dchg = true };
            setTstRef = new DA_INT32(this, TypeFunctionalConstrain.SP, "setTstRef") { dchg = true };
            setSrcCB = new DA_INT32(this, TypeFunctionalConstrain.SP, "setSrcCB") { dchg = true };
            setTstCB = new DA_INT32(this, TypeFunctionalConstrain.SP, "setTstCB") { dchg = true };
            intAddr = new DA_INT32(this, TypeFunctionalConstrain.SP, "intAddr") { dchg = true };
            TestEnabled = new DA_INT32(this, TypeFunctionalConstrain.SP, "tstEna") { dchg = true };
            // purpose is a DC attribute like d and dU, but it is listed before them.
            purpose = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "purpose");

            Description = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            UnicodeDescription = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");

            CdcNamespace = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);

            Init();
        }
        public override void InitNodes()
        {
            CdcNamespace.IsUnAvailable = !IsExCDC;
            cdcName.IsUnAvailable = !IsExCDC;
            dataNs.IsUnAvailable = !IsExData;
            Nodes.Clear();
            Nodes.Add(setSrcRef);
            Nodes.Add(setTstRef);
            Nodes.Add(setSrcCB);
            Nodes.Add(setTstCB);
            Nodes.Add(intAddr);
            Nodes.Add(TestEnabled);
            Nodes.Add(purpose);
            Nodes.Add(Description);
            Nodes.Add(UnicodeDescription);
            Nodes.Add(CdcNamespace);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);
        }
        public void Init()
        {
            InitNodes();
        }
        public override void UpdateEditionCurrentNode()
        {

        }

    } //ORG
    /// <summary>
    /// Reports tCDCEnum.ING. It adds four CF attributes, minVal, maxVal, stepSize and units, to the
    /// three-constraint setVal layout. Whether units appears depends on Edition.
    /// </summary>
    public class IntegerSettingGroup : CDC
    {

        public override tCDCEnum cdc { get { return tCDCEnum.ING; } }
        #region Data Attributes
        public DA_INT32 SP_setVal { get; set; }
        public DA_INT32 SG_setVal { get; set; }
        public DA_INT32 SE_setVal { get; set; }

        public DA_INT32 minVal { get; set; }
        public DA_INT32 maxVal { get; set; }
        public DA_INT32U stepSize { get; set; }
        public Unit units { get; set; }

        public DA_VISIBLE_STRING Description { get; set; }
        public DA_UNICODE_STRING UnicodeDescription { get; set; }

        // extension
        public DA_VISIBLE_STRING CdcNamespace { get; set; }
        public DA_VISIBLE_STRING cdcName { get; set; }
        public DA_VISIBLE_STRING dataNs { get; set; }
        #endregion

        public IntegerSettingGroup(ModelNode parentNode, string name) : this(parentNode, name, false, false) { }
        public IntegerSettingGroup(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false) { }
        public IntegerSettingGroup(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            SP_setVal = new DA_INT32(this, TypeFunctionalConstrain.SP, "setVal") { dchg = true };
            SG_setVal = new DA_INT32(this, TypeFunctionalConstrain.SG, "setVal");
            SE_setVal = new DA_INT32(this, TypeFunctionalConstrain.SE, "setVal");

            // All four CF attributes set dchg. stepSize is an unsigned DA_INT32U, while the
            // setVal, minVal and maxVal attributes are signed DA_INT32.
            minVal = new DA_INT32(this, TypeFunctionalConstrain.CF, "minVal") { dchg = true };
            maxVal = new DA_INT32(this, TypeFunctionalConstrain.CF, "maxVal") { dchg = true };
            stepSize = new DA_INT32U(this, TypeFunctionalConstrain.CF, "stepSize") { dchg = true };
            units = new Unit(this, TypeFunctionalConstrain.CF, "units") { dchg = true };

            Description = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            UnicodeDescription = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");

            CdcNamespace = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);

            Init();
        }
        public override void InitNodes()
        {
            Nodes.Clear();
            CdcNamespace.IsUnAvailable = !IsExCDC;
            cdcName.IsUnAvailable = !IsExCDC;
            dataNs.IsUnAvailable = !IsExData;

            Nodes.Add(SP_setVal);
            Nodes.Add(SG_setVal);
            Nodes.Add(SE_setVal);
            Nodes.Add(minVal);
            Nodes.Add(maxVal);
            Nodes.Add(stepSize);
            // With Edition 0 there are 12 children and units is missing. With any other edition
            // there are 13, and units follows stepSize.
            if (Edition != 0)
                Nodes.Add(units);
            Nodes.Add(Description);
            Nodes.Add(UnicodeDescription);
            Nodes.Add(CdcNamespace);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);
        }
        public void Init()
        {
            InitNodes();
        }
        /// <summary>
        /// units depends on Edition, so unlike the other setting groups this class must rebuild its
        /// child list when the edition changes.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
            InitNodes();
        }

    } //IntegerSettingGroup
    /// <summary>
    /// Reports tCDCEnum.SPG. It has a boolean setVal under each of SP, SG and SE and always lists 8
    /// children.
    /// </summary>
    public class SinglePointSettingGroup : CDC
    {

        public override tCDCEnum cdc { get { return tCDCEnum.SPG; } }
        #region Data Attributes
        public DA_BOOLEAN SP_setVal { get; set; }
        public DA_BOOLEAN SG_setVal { get; set; }
        public DA_BOOLEAN SE_setVal { get; set; }

        public DA_VISIBLE_STRING Description { get; set; }
        public DA_UNICODE_STRING UnicodeDescription { get; set; }

        // extension
        public DA_VISIBLE_STRING CdcNamespace { get; set; }
        public DA_VISIBLE_STRING cdcName { get; set; }
        public DA_VISIBLE_STRING dataNs { get; set; }
        #endregion

        public SinglePointSettingGroup(ModelNode parentNode, string name) : this(parentNode, name, false, false) { }
        public SinglePointSettingGroup(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false) { }
        public SinglePointSettingGroup(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            // The boolean setVal attributes follow the rule of the other setting groups: only the
            // SP one sets dchg.
            SP_setVal = new DA_BOOLEAN(this, TypeFunctionalConstrain.SP, "setVal") { dchg = true };
            SG_setVal = new DA_BOOLEAN(this, TypeFunctionalConstrain.SG, "setVal");
            SE_setVal = new DA_BOOLEAN(this, TypeFunctionalConstrain.SE, "setVal");

            Description = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            UnicodeDescription = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");

            CdcNamespace = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);

            Init();
        }
        public override void InitNodes()
        {
            CdcNamespace.IsUnAvailable = !IsExCDC;
            cdcName.IsUnAvailable = !IsExCDC;
            dataNs.IsUnAvailable = !IsExData;
            Nodes.Clear();
            Nodes.Add(SP_setVal);
            Nodes.Add(SG_setVal);
            Nodes.Add(SE_setVal);
            Nodes.Add(Description);
            Nodes.Add(UnicodeDescription);
            Nodes.Add(CdcNamespace);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);
        }
        public void Init()
        {
            InitNodes();
        }
        public override void UpdateEditionCurrentNode()
        {

        }

    } //SinglePointSettingGroup
    /// <summary>
    /// Groups one client's MmsClass with an observable list of report entries, so that a bound view
    /// sees those reports being added or removed.
    /// </summary>
    public class ClientClass : NotifyPropertyChanged
    {
        /// <summary>
        /// This reference is passed to each ClientReportClass that Copy creates, so the copies
        /// belong to this client's view model.
        /// </summary>
        protected Encs3mV2ViewModel _viewModel;
        public MmsClass Mms { get; set; }
        public ObservableCollection<ClientReportClass> Reports { get; set; }
        /// <summary>
        /// The constructor creates an empty Mms and an empty Reports collection, so both can be
        /// used, and copied into, straight away.
        /// </summary>
        public ClientClass(Encs3mV2ViewModel viewModel)
        {
            _viewModel = viewModel;
            Mms = new MmsClass();
            Reports = new ObservableCollection<ClientReportClass>();
        }

        /// <summary>
        /// Copy fills this client from the given one in place. A null client throws a
        /// NullReferenceException at the first dereference.
        /// </summary>
        public void Copy(ClientClass client)
        {
            // Mms.Copy is called on the existing Mms instance instead of replacing it, so anything
            // holding a reference to this Mms stays attached.
            Mms.Copy(client.Mms);

            // Clearing first means the result matches the source list exactly. For example, 3 old
            // reports and 2 source reports leave 2 reports here. On an ObservableCollection, Clear
            // raises a Reset notification and each Add raises its own change notification.
            Reports.Clear();
            foreach (ClientReportClass sourceReport in client.Reports)
            {
                // Each source report is copied into a new ClientReportClass built with this
                // client's view model. The two clients never share report objects, so later edits
                // to one client do not show up in the other.
                ClientReportClass reportCopy = new ClientReportClass(_viewModel);
                reportCopy.Copy(sourceReport);
                Reports.Add(reportCopy);
            }
        }
    }
}
