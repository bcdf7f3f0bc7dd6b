using EnsCommon;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    /// <summary>
    /// Time status setting
    /// </summary>
    public class TimestampSetting : CDC
    {
        /// <summary>
        /// CDC
        /// </summary>
        public override tCDCEnum cdc => tCDCEnum.TSG;

        /// <summary>
        /// SP_setTm
        /// Time status setting 
        /// </summary>
        public DA_TimeStamp SP_setTm { get; set; }

        /// <summary>
        /// SP_setCal
        /// Calendar time status setting 
        /// </summary>
        public CalendarTime SP_setCal { get; set; }

        /// <summary>
        /// SG_setTm
        /// Time status setting 
        /// </summary>
        public DA_TimeStamp SG_setTm { get; set; }

        /// <summary>
        /// SG_setCal
        /// Calendar time status setting 
        /// </summary>
        public CalendarTime SG_setCal { get; set; }

        /// <summary>
        /// SE_setTm
        /// Time status setting 
        /// </summary>
        public DA_TimeStamp SE_setTm { get; set; }

        /// <summary>
        /// SE_setCal
        /// Calendar time status setting 
        /// </summary>
        public CalendarTime SE_setCal { get; set; }

        /// <summary>
        /// d
        /// Description
        /// </summary>
        public DA_VISIBLE_STRING Description { get; set; }

        /// <summary>
        /// dU
        /// UTF-8 string description
        /// </summary>
        public DA_UNICODE_STRING UnicodeDescription { get; set; }

        /// <summary>
        /// cdcNs
        /// Namespace for CDC
        /// </summary>
        public DA_VISIBLE_STRING CdcNamespace { get; set; }

        /// <summary>
        /// cdcName
        /// Name of CDC
        /// </summary>
        public DA_VISIBLE_STRING cdcName { get; set; }

        /// <summary>
        /// dataNs
        /// Namespace for data attributes added as SDI/DAI extensions
        /// </summary>
        public DA_VISIBLE_STRING dataNs { get; set; }

        /// <param name="parentNode">Parent of the created model node</param>
        /// <param name="name">The name of new model node</param>
        public TimestampSetting(ModelNode parentNode, string name) : this(parentNode, name, false, false) { }

        /// <param name="parentNode">Parent of the created model node</param>
        /// <param name="name">The name of new model node</param>
        /// <param name="mandatory">Indicates a mandatory state</param>
        public TimestampSetting(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false) { }

        /// <param name="parentNode">Parent of the created model node</param>
        /// <param name="name">The name of new model node</param>
        /// <param name="mandatory">Indicates a mandatory state</param>
        /// <param name="isExLN">Last node is external</param>
        public TimestampSetting(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            // Each functional constraint gets both a setTm and a setCal attribute, giving six
            // setting attributes in all. Only the SP pair is flagged dchg.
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

            // Init runs last because InitNodes dereferences every attribute created above.
            Init();
        }

        /// <summary>
        /// Update child nodes
        /// </summary>
        public override void InitNodes()
        {
            // cdcNs and cdcName follow IsExCDC, and dataNs follows IsExData. They are marked
            // unavailable but still listed.
            CdcNamespace.IsUnAvailable = !IsExCDC;
            cdcName.IsUnAvailable = !IsExCDC;
            dataNs.IsUnAvailable = !IsExData;

            // Clearing first keeps repeated calls from duplicating entries. The order is SP, SG,
            // SE, with setTm before setCal within each, followed by the description and extension
            // attributes.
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

        /// <summary>
        /// Initialize the node    
        /// </summary>
        public void Init()
        {
            InitNodes();
        }

        /// <summary>
        /// No edition-dependent children exist in this class, so nothing changes on an edition
        /// switch.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
        }
    }
}
