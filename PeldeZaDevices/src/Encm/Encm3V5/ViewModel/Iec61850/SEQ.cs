using System;
using Es.Devices.Common.Protocols;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    /// <summary>
    /// Sequence-component data group: three complex measured values plus sequence type and phase
    /// reference. Its attribute list is the same for every edition.
    /// </summary>
    public class SEQ : CDC
    {
        public override tCDCEnum cdc
        {
            get
            {
                return tCDCEnum.SEQ;
            }
        }
 
        public ComplexMeasuredValue PositiveSequence { get; set; }
        public ComplexMeasuredValue NegativeSequence { get; set; }
        public ComplexMeasuredValue ZeroSequence { get; set; }
 
        public DA_seqT seqT { get; set; }
        public DA_phsRef phsRef { get; set; }
 
        // Descriptions
        public DA_VISIBLE_STRING Description { get; set; }
        public DA_UNICODE_STRING DescriptionUnicode { get; set; }
        // Ex Attribute Name Definitions for other CDC elements
        public DA_VISIBLE_STRING cdcNs { get; set; }
        public DA_VISIBLE_STRING cdcName { get; set; }
        // Ex Attribute Name Definitions for higher structure building block or a logical node datainstances elements
        public DA_VISIBLE_STRING dataNs { get; set; }
 
        /// <summary>
        /// The shorter constructors pass false for mandatory and isExLN. isExLN is accepted but not
        /// read in this constructor.
        /// </summary>
        public SEQ(ModelNode parentNode, string name) : this(parentNode, name, false, false) { }
        public SEQ(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false) { }
        public SEQ(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            // The three components are created with the mandatory flag set and use the attribute
            // names c1, c2 and c3 rather than the property names.
            PositiveSequence = new ComplexMeasuredValue(this, "c1", true);
            NegativeSequence = new ComplexMeasuredValue(this, "c2", true);
            ZeroSequence = new ComplexMeasuredValue(this, "c3", true);
 
            seqT = new DA_seqT(this, TypeFunctionalConstrain.MX, "seqT", true);
            phsRef = new DA_phsRef(this, TypeFunctionalConstrain.CF, "phsRef") {dchg = true};
 
            // Descriptions
            Description = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            DescriptionUnicode = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
            // Ex Attribute Name Definitions for other CDC elements
            cdcNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            // Ex Attribute Name Definitions for higher structure building block or a logical node datainstances elements
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);
            // Init runs last, because InitNodes reads every attribute field and would meet
            // unassigned ones if called earlier.
            Init();
        }
 
        #region BaseNodes
        /// <summary>
        /// Availability of the extension name attributes follows IsExCDC and IsExData, and it is
        /// recomputed on every rebuild.
        /// </summary>
        public override void InitNodes()
        {
            // Ex Attribute Name Definitions for other CDC elements
            cdcNs.IsUnAvailable = !IsExCDC;
            cdcName.IsUnAvailable = !IsExCDC;
            // Ex Attribute Name Definitions for higher structure building block or a logical node datainstances elements
            dataNs.IsUnAvailable = !IsExData;
 
            // Clearing first lets InitNodes be called again without adding any attribute twice.
            Nodes.Clear();
            Nodes.Add(PositiveSequence);
            Nodes.Add(NegativeSequence);
            Nodes.Add(ZeroSequence);
            Nodes.Add(seqT);
            Nodes.Add(phsRef);
            // Descriptions
            Nodes.Add(Description);
            Nodes.Add(DescriptionUnicode);
            // Ex Attribute Name Definitions for other CDC elements
            Nodes.Add(cdcNs);
            Nodes.Add(cdcName);
            // Ex Attribute Name Definitions for higher structure building block or a logical node datainstances elements
            Nodes.Add(dataNs);
        }
 
        public void Init()
        {
            InitNodes();
        }
 
        /// <summary>
        /// Empty because this group shows the same attributes in every edition, so an edition
        /// change needs no rebuild.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
        }
 
        #endregion
    }
}
