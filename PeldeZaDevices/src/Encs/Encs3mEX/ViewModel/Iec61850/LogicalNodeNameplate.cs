/*
 * Models the IEC 61850 logical node nameplate data object (cdc LPL) as a tree node with DC, ST and
 * EX attributes. The constructor records IsLLN0 and IsExLN first, then builds every attribute,
 * using isLLN0 to decide the extra argument for configRev. It finishes with Init, which calls
 * InitNodes. InitNodes flags the namespace attributes as available or not from IsLLN0, IsExLN,
 * IsExCDC and IsExData, then lists 10 children for edition1 or 12 otherwise.
 * UpdateEditionCurrentNode reruns that build after edition changes.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;


namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    public class LogicalNodeNameplate : CDC
    {
        #region properties
        public override tCDCEnum cdc { get { return tCDCEnum.LPL; } }
        /// <summary>
        /// A plain settable flag; a later change affects ldNs availability only after InitNodes
        /// runs again.
        /// </summary>
        public bool IsLLN0 { get; set; }
        public DA_VISIBLE_STRING vendor { get; set; } //DC
        public DA_VISIBLE_STRING SoftwareRevision { get; set; } //DC
        public DA_VISIBLE_STRING Description { get; set; } //DC
        public DA_UNICODE_STRING DescriptionUnicode { get; set; } //DC
        public DA_VISIBLE_STRING configRev { get; set; } //DC

        public DA_INT32 paramRev { get; set; } //ST
        public DA_INT32 valRev { get; set; } //ST

        public DA_VISIBLE_STRING LogicalDeviceNamespace { get; set; } //EX
        public DA_VISIBLE_STRING LogicalNodeNamespace { get; set; } //EX
        public DA_VISIBLE_STRING CdcNamespace { get; set; } //EX
        public DA_VISIBLE_STRING cdcName { get; set; } //EX

        public DA_VISIBLE_STRING dataNs { get; set; } //EX

        #endregion

        #region constructors

        /// <summary>
        /// Chains with mandatory false, which then chains with isLLN0 and isExLN both false.
        /// </summary>
        public LogicalNodeNameplate(ModelNode parentNode, string name)
            : this(parentNode, name, false)
        { }
        public LogicalNodeNameplate(ModelNode parentNode, string name, bool mandatory)
            : this(parentNode, name, mandatory, false, false)
        { }
        /// <summary>
        /// Leaves isExLN false, so lnNs starts flagged unavailable unless IsExLN is set and
        /// InitNodes rerun.
        /// </summary>
        public LogicalNodeNameplate(ModelNode parentNode, string name, bool mandatory, bool isLLN0)
            : this(parentNode, name, mandatory, isLLN0, false)
        { }
        /// <summary>
        /// IsLLN0 and IsExLN must be set before Init, because InitNodes reads them for ldNs and
        /// lnNs.
        /// </summary>
        public LogicalNodeNameplate(ModelNode parentNode, string name, bool mandatory, bool isLLN0, bool isExLN)
            : base(parentNode, name, mandatory)
        {
            IsLLN0 = isLLN0;
            IsExLN = isExLN;
            vendor = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "vendor", true);
            SoftwareRevision = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "swRev", true);
            Description = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d", true);
            DescriptionUnicode = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
            // The ternary simply passes isLLN0 through, so configRev gets true as this argument
            // only for an LLN0 nameplate.
            configRev = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "configRev", isLLN0 ? true : false);

            // paramRev and valRev are the only ST attributes here, and only the non-edition1 list
            // includes them.
            paramRev = new DA_INT32(this, TypeFunctionalConstrain.ST, "paramRev")
            { dchg = true };
            valRev = new DA_INT32(this, TypeFunctionalConstrain.ST, "valRev")
            { dchg = true };

            // ldNs is built with the extra true argument, yet InitNodes still flags it unavailable
            // whenever IsLLN0 is false.
            LogicalDeviceNamespace = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "ldNs", true);
            LogicalNodeNamespace = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "lnNs");
            CdcNamespace = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");

            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);

            // Must follow the IsLLN0 and IsExLN assignments and every attribute creation, because
            // InitNodes reads both flags and dereferences each attribute.
            Init();
        }
        #endregion

        #region methods



        public override void InitNodes()
        {
            // Clearing first keeps repeated calls from accumulating duplicate children.
            Nodes.Clear();

            // edition1 lists 10 children. Any other edition lists 12, inserting paramRev and
            // valRev after configRev.
            if (Edition == EditionEnum.edition1)
            {
                // Example: a non-LLN0 node with isExLN true gets ldNs flagged unavailable and lnNs
                // available, while cdcNs, cdcName and dataNs depend on the inherited flags at this
                // moment.
                LogicalDeviceNamespace.IsUnAvailable = !IsLLN0;
                LogicalNodeNamespace.IsUnAvailable = !IsExLN;
                CdcNamespace.IsUnAvailable = !IsExCDC;
                cdcName.IsUnAvailable = !IsExCDC;
                dataNs.IsUnAvailable = !IsExData;

                Nodes.Add(vendor);
                Nodes.Add(SoftwareRevision);
                Nodes.Add(Description);
                Nodes.Add(DescriptionUnicode);
                Nodes.Add(configRev);
                Nodes.Add(LogicalDeviceNamespace);
                Nodes.Add(LogicalNodeNamespace);
                Nodes.Add(CdcNamespace);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
            else
            {
                LogicalDeviceNamespace.IsUnAvailable = !IsLLN0;
                LogicalNodeNamespace.IsUnAvailable = !IsExLN;
                CdcNamespace.IsUnAvailable = !IsExCDC;
                cdcName.IsUnAvailable = !IsExCDC;
                dataNs.IsUnAvailable = !IsExData;

                Nodes.Add(vendor);
                Nodes.Add(SoftwareRevision);
                Nodes.Add(Description);
                Nodes.Add(DescriptionUnicode);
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

        public void Init()
        {
            InitNodes();
        }

        /// <summary>
        /// Rebuilding here adds or removes paramRev and valRev when Edition changes, and re-reads
        /// every availability flag.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
            InitNodes();
        }

        #endregion
    }
}
