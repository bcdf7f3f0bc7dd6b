/*
 * Models a SEQ data object made of three CMV components plus sequence type, phase reference and
 * description attributes. The constructor creates them, and Init places them in Nodes in a fixed
 * order that does not vary by edition. The EX attributes are flagged unavailable from IsExCDC and
 * IsExData.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class SEQ : CDC
    {
        public override tCDCEnum cdc => tCDCEnum.SEQ;


        #region attribute

        public CMV Component1 { get; set; }
        public CMV Component2 { get; set; }
        public CMV Component3 { get; set; }
        public DA_seqT seqT { get; set; }
        public DA_phsRef phsRef { get; set; }
        public DA_VISIBLE_STRING Description { get; set; }
        public DA_UNICODE_STRING UnicodeDescription { get; set; }
        public DA_VISIBLE_STRING cdcNs { get; set; }
        public DA_VISIBLE_STRING cdcName { get; set; }
        public DA_VISIBLE_STRING dataNs { get; set; }

        #endregion

        #region construct

        public SEQ(ModelNode parentNode, string name) : this(parentNode, name, false, false)
        {
        }

        public SEQ(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false)
        {
        }

        public SEQ(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            // The properties Component1 to Component3 appear in the model under the names c1, c2
            // and c3. These CMV nodes take no functional constraint argument, unlike the
            // attributes below.
            Component1 = new CMV(this, "c1", true);
            Component2 = new CMV(this, "c2", true);
            Component3 = new CMV(this, "c3", true);
            // seqT is a measured (MX) attribute; phsRef is configuration (CF) and is marked dchg.
            seqT = new DA_seqT(this, TypeFunctionalConstrain.MX, "seqT", true);
            phsRef = new DA_phsRef(this, TypeFunctionalConstrain.CF, "phsRef") { dchg = true };
            Description = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            UnicodeDescription = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
            cdcNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);

            // Kept last because InitNodes dereferences every property.
            Init();
        }

        #endregion

        #region UI binding

        public override void InitNodes()
        {
            // Availability only: cdcNs and cdcName follow IsExCDC, dataNs follows IsExData, and
            // all of them are still listed.
            cdcNs.IsUnAvailable = !IsExCDC;
            cdcName.IsUnAvailable = !IsExCDC;
            dataNs.IsUnAvailable = !IsExData;

            Nodes.Clear();

            Nodes.Add(Component1);
            Nodes.Add(Component2);
            Nodes.Add(Component3);
            Nodes.Add(seqT);
            Nodes.Add(phsRef);
            Nodes.Add(Description);
            Nodes.Add(UnicodeDescription);
            Nodes.Add(cdcNs);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);
        }

        public void Init()
        {
            InitNodes();
        }

        #endregion

        /// <summary>
        /// Nothing to rebuild, because InitNodes ignores Edition.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
        }
    }
}
