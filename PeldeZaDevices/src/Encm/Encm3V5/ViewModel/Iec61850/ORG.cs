using EnsCommon;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    /// <summary>
    /// Object reference setting
    /// </summary>
    public class ORG : CDC
    {
        /// <summary>
        /// CDC
        /// </summary>
        public override tCDCEnum cdc => tCDCEnum.ORG;

        /// <summary>
        /// setSrcRef
        /// SetSrcRef
        /// </summary>
        public DA_INT32 setSrcRef { get; set; }

        /// <summary>
        ///  setTstRef
        /// setTstRef
        /// </summary>
        public DA_INT32 setTstRef { get; set; }

        /// <summary>
        ///  setSrcCB
        /// setSrcCB
        /// </summary>
        public DA_INT32 setSrcCB { get; set; }

        /// <summary>
        ///  setTstCB
        /// setTstCB
        /// </summary>
        public DA_INT32 setTstCB { get; set; }

        /// <summary>
        ///  intAddr
        /// intAddr
        /// </summary>
        public DA_INT32 intAddr { get; set; }

        /// <summary>
        ///  tstEna
        /// tstEna
        /// </summary>
        public DA_INT32 tstEna { get; set; }

        /// <summary>
        /// purpose
        /// purpose
        /// </summary>
        public DA_VISIBLE_STRING purpose { get; set; }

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
        public ORG(ModelNode parentNode, string name) : this(parentNode, name, false, false) { }

        /// <param name="parentNode">Parent of the created model node</param>
        /// <param name="name">The name of new model node</param>
        /// <param name="mandatory">Indicates a mandatory state</param>
        public ORG(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false) { }

        /// <param name="parentNode">Parent of the created model node</param>
        /// <param name="name">The name of new model node</param>
        /// <param name="mandatory">Indicates a mandatory state</param>
        /// <param name="isExLN">Last node is external</param>
        public ORG(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            // All six reference attributes are SP settings flagged dchg. This class has no SG or
            // SE copies, so each name appears only once.
            setSrcRef = new DA_INT32(this, TypeFunctionalConstrain.SP, "setSrcRef") { dchg = true };
            setTstRef = new DA_INT32(this, TypeFunctionalConstrain.SP, "setTstRef") { dchg = true };
            setSrcCB = new DA_INT32(this, TypeFunctionalConstrain.SP, "setSrcCB") { dchg = true };
            setTstCB = new DA_INT32(this, TypeFunctionalConstrain.SP, "setTstCB") { dchg = true };
            intAddr = new DA_INT32(this, TypeFunctionalConstrain.SP, "intAddr") { dchg = true };
            tstEna = new DA_INT32(this, TypeFunctionalConstrain.SP, "tstEna") { dchg = true };
            // purpose is a DC attribute like d and dU and carries no trigger flag.
            purpose = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "purpose");
            Description = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            UnicodeDescription = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
            CdcNamespace = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);

            // Init must follow every assignment, because InitNodes dereferences all twelve
            // attributes.
            Init();
        }

        /// <summary>
        /// Update child nodes
        /// </summary>
        public override void InitNodes()
        {
            // cdcNs and cdcName become unavailable when IsExCDC is not set, and dataNs when
            // IsExData is not set. They are still listed in Nodes.
            CdcNamespace.IsUnAvailable = !IsExCDC;
            cdcName.IsUnAvailable = !IsExCDC;
            dataNs.IsUnAvailable = !IsExData;

            // Clearing first keeps repeated calls from duplicating children. The six SP references
            // come first, then purpose and the description and extension attributes.
            Nodes.Clear();
            Nodes.Add(setSrcRef);
            Nodes.Add(setTstRef);
            Nodes.Add(setSrcCB);
            Nodes.Add(setTstCB);
            Nodes.Add(intAddr);
            Nodes.Add(tstEna);
            Nodes.Add(purpose);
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
        /// The child list has no edition dependence, so nothing is rebuilt.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
        }
    }
}
