/*
 * Models the delta-connected complex-value data object as a tree of child nodes. The constructor
 * creates three phase-to-phase complex values, the angle reference, two description strings and
 * three extension strings, then calls Init, which fills Nodes in a fixed order. Whether the
 * extension strings are available depends on the inherited IsExCDC and IsExData flags.
 * IsAllowEnable keeps at least one unconstrained child enabled by refusing to switch off the last
 * one.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    /// <summary>
    /// Complex value for delta-connected three-phase elements
    /// </summary>
    public class DEL : CDC
    {
        #region Nodes
        public override tCDCEnum cdc
        {
            get => tCDCEnum.DEL;
        }

        public ComplexMeasuredValue PhaseAB { get; set; }

        public ComplexMeasuredValue PhaseBC { get; set; }

        public ComplexMeasuredValue PhaseCA { get; set; }

        public DA_DEL_angRef angRef { get; set; }
        public DA_VISIBLE_STRING Description { get; set; }
        public DA_UNICODE_STRING DescriptionUnicode { get; set; }
        public DA_VISIBLE_STRING CdcNamespace { get; set; }
        public DA_VISIBLE_STRING cdcName { get; set; }
        public DA_VISIBLE_STRING dataNs { get; set; }
        #endregion
        public DEL(ModelNode parentNode, string name) : this(parentNode, name, false)
        {
        }
        public DEL(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false)
        {

        }
        public DEL(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            // phsAB is the only phase created with Enable set, so a new instance starts with one
            // enabled phase.
            PhaseAB = new ComplexMeasuredValue(this, "phsAB") { Enable = true };
            PhaseBC = new ComplexMeasuredValue(this, "phsBC");
            PhaseCA = new ComplexMeasuredValue(this, "phsCA");
            // angRef is a configuration (CF) attribute with dchg set; d and dU below are
            // description (DC) attributes, and cdcNs, cdcName and dataNs are extension (EX)
            // attributes.
            angRef = new DA_DEL_angRef(this, TypeFunctionalConstrain.CF, "angRef") { dchg = true };
            Description = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            DescriptionUnicode = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
            CdcNamespace = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);
            Init();
        }

        public override void InitNodes()
        {
            // The extension strings are marked unavailable when their flag is off, but they are
            // still added to Nodes below.
            CdcNamespace.IsUnAvailable = !IsExCDC;
            cdcName.IsUnAvailable = !IsExCDC;
            dataNs.IsUnAvailable = !IsExData;
            // Clearing first lets InitNodes run again without duplicating children; the Add calls
            // set the child order.
            Nodes.Clear();
            Nodes.Add(PhaseAB);
            Nodes.Add(PhaseBC);
            Nodes.Add(PhaseCA);
            Nodes.Add(angRef);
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
        /// <summary>
        /// Left empty because the child list of this class is the same for every edition.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
        }
        public override bool IsAllowEnable(ModelNode node, bool value)
        {
            // Only enabled children whose TypeFC is None count here. A request to disable the
            // single such child is refused. For example, with one enabled match,
            // IsAllowEnable(thatNode, false) returns false. If two are enabled, or value is true,
            // or node is not among them, the call returns true.
            var allowEnableNodes = Nodes.Where(n => n.TypeFC == TypeFunctionalConstrain.None && n.Enable).ToList();
            //-** Проверка на то, чтобы был хотя бы один Enable = 1
            if (allowEnableNodes.Count == 1 && allowEnableNodes.IndexOf(node) >= 0 && !value)
                return false;
            return true;

        }
    }
}
