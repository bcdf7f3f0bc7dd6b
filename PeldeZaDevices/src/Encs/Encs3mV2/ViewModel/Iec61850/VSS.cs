/*
 * Models a VSS data object: a visible-string status value with quality and time stamp, plus
 * description and EX attributes. The constructor builds them, and Init lists them in Nodes in a
 * fixed order with no edition-specific variant.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class VSS : CDC
    {
        public override tCDCEnum cdc => tCDCEnum.VSS;


        #region attribute

        public DA_VISIBLE_STRING stVal { get; set; }
        public DA_Quality q { get; set; }
        public DA_TimeStamp t { get; set; }
        public DA_VISIBLE_STRING Description { get; set; }
        public DA_UNICODE_STRING UnicodeDescription { get; set; }
        public DA_VISIBLE_STRING cdcNs { get; set; }
        public DA_VISIBLE_STRING cdcName { get; set; }
        public DA_VISIBLE_STRING dataNs { get; set; }

        #endregion

        #region construct

        public VSS(ModelNode parentNode, string name) : this(parentNode, name, false, false)
        {
        }

        public VSS(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false)
        {
        }

        public VSS(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            // stVal is marked dchg and q is marked qchg; t has neither flag.
            stVal = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.ST, "stVal", true) { dchg = true };
            q = new DA_Quality(this, TypeFunctionalConstrain.ST, "q", true) { qchg = true };
            t = new DA_TimeStamp(this, TypeFunctionalConstrain.ST, "t", true);
            Description = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            UnicodeDescription = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
            cdcNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);

            // Must follow the assignments, because InitNodes reads each property.
            Init();
        }

        #endregion

        #region UI binding

        public override void InitNodes()
        {
            // cdcNs and cdcName follow IsExCDC, and dataNs follows IsExData; the nodes are listed
            // either way.
            cdcNs.IsUnAvailable = !IsExCDC;
            cdcName.IsUnAvailable = !IsExCDC;
            dataNs.IsUnAvailable = !IsExData;

            Nodes.Clear();
            Nodes.Add(stVal);
            Nodes.Add(q);
            Nodes.Add(t);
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
        /// The list does not depend on Edition, so this leaves Nodes unchanged.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
        }
    }
}
