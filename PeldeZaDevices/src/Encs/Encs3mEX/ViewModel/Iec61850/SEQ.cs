/*
 * Models the sequence data object: three complex components c1, c2 and c3, the measured seqT, the
 * configured phsRef, description strings and extension strings. The constructor creates these
 * children and calls Init, which rebuilds Nodes in a fixed order. The extension strings are marked
 * available only when the inherited IsExCDC or IsExData flags are set. The list does not depend on
 * the edition, so UpdateEditionCurrentNode does nothing.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    /// <summary>
    /// Sequence with supplementary attribute.
    /// </summary>
    public class SEQ : CDC
    {
        #region Nodes
        public override tCDCEnum cdc
        {
            get => tCDCEnum.SEQ;
        }
        public ComplexMeasuredValue Component1 { get; set; }

        public ComplexMeasuredValue Component2 { get; set; }

        public ComplexMeasuredValue Component3 { get; set; }

        public DA_seqT seqT { get; set; }

        public DA_phsRef phsRef { get; set; }

        public DA_VISIBLE_STRING Description { get; set; }

        public DA_UNICODE_STRING DescriptionUnicode { get; set; }


        public DA_VISIBLE_STRING CdcNamespace { get; set; }

        public DA_VISIBLE_STRING cdcName { get; set; }

        public DA_VISIBLE_STRING dataNs { get; set; }
        #endregion
        public SEQ(ModelNode parentNode, string name) : this(parentNode, name, false)
        {
        }
        public SEQ(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false)
        {

        }
        public SEQ(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            // The three components are created with true as their third argument, which DEL and
            // WyeMeasurement do not pass for their complex values.
            Component1 = new ComplexMeasuredValue(this, "c1", true);
            Component2 = new ComplexMeasuredValue(this, "c2", true);
            Component3 = new ComplexMeasuredValue(this, "c3", true);
            // seqT is a measurand (MX) attribute; phsRef is a configuration (CF) attribute with
            // dchg set.
            seqT = new DA_seqT(this, TypeFunctionalConstrain.MX, "seqT", true);
            phsRef = new DA_phsRef(this, TypeFunctionalConstrain.CF, "phsRef") { dchg = true };
            Description = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            DescriptionUnicode = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
            CdcNamespace = new DA_VISIBLE_STRING(this , TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);
            Init();
        }

        public override void InitNodes()
        {
            // The availability flags are set before the list is rebuilt; unavailable extension
            // strings are still added.
            CdcNamespace.IsUnAvailable = !IsExCDC;
            cdcName.IsUnAvailable = !IsExCDC;
            dataNs.IsUnAvailable= !IsExData;

            // Clearing first keeps repeated InitNodes calls from duplicating children; the Add
            // calls set the child order.
            Nodes.Clear();
            Nodes.Add(Component1);
            Nodes.Add(Component2);
            Nodes.Add(Component3);
            Nodes.Add(seqT);
            Nodes.Add(phsRef);
            Nodes.Add(Description);
            Nodes.Add(DescriptionUnicode);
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
    }
}
