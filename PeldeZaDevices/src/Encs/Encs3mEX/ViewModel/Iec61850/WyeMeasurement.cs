/*
 * Models the wye-connected complex-value data object as a tree of child nodes. The constructor
 * creates six complex values (phases A, B and C, neutral, net and residual), angRef, phsToNeut,
 * description strings and extension strings, then calls Init to build Nodes. Under edition1 the
 * list omits phsToNeut; under other editions it is inserted after angRef. UpdateEditionCurrentNode
 * rebuilds the list when the edition changes. IsAllowEnable refuses to disable the last enabled
 * child whose TypeFC is None.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    /// <summary>
    /// Complex value for WYE-connected three-phase elements
    /// </summary>
    public class WyeMeasurement : CDC
    {
        #region Nodes
        public override tCDCEnum cdc
        {
            get => tCDCEnum.WYE;
        }
        public ComplexMeasuredValue PhaseA { get; set; }

        public ComplexMeasuredValue PhaseB { get; set; }

        public ComplexMeasuredValue PhaseC { get; set; }

        public ComplexMeasuredValue Neutral { get; set; }

        public ComplexMeasuredValue NetTotal { get; set; }

        public ComplexMeasuredValue Residual { get; set; }

        public DA_WYE_angRef angRef { get; set; }

        public DA_BOOLEAN phsToNeut { get; set; }
        public DA_VISIBLE_STRING Description { get; set; }
        public DA_UNICODE_STRING DescriptionUnicode { get; set; }
        public DA_VISIBLE_STRING CdcNamespace { get; set; }
        public DA_VISIBLE_STRING cdcName { get; set; }
        public DA_VISIBLE_STRING dataNs { get; set; }
        #endregion
        public WyeMeasurement(ModelNode parentNode, string name) : this(parentNode, name, false)
        {
        }
        public WyeMeasurement(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false)
        {

        }
        public WyeMeasurement(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            PhaseA = new ComplexMeasuredValue(this, "phsA");
            PhaseB = new ComplexMeasuredValue(this, "phsB");
            PhaseC = new ComplexMeasuredValue(this, "phsC");
            Neutral = new ComplexMeasuredValue(this, "neut");
            NetTotal = new ComplexMeasuredValue(this, "net");
            Residual = new ComplexMeasuredValue(this, "res");
            angRef = new DA_WYE_angRef(this, TypeFunctionalConstrain.CF, "angRef") { dchg = true };
            // phsToNeut is created for every edition but appears in Nodes only outside edition1.
            phsToNeut = new DA_BOOLEAN(this, TypeFunctionalConstrain.CF, "phsToNeut") { dchg = true };
            Description = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            DescriptionUnicode = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
            CdcNamespace = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);
            Init();
        }

        public override void InitNodes()
        {
            // The list is cleared before either branch runs, so an edition rebuild leaves no stale
            // or duplicate children.
            Nodes.Clear();
            if (Edition == EditionEnum.edition1)
            {
                // Both branches set extension availability the same way; the extension strings are
                // listed whether or not they are available.
                CdcNamespace.IsUnAvailable = !IsExCDC;
                cdcName.IsUnAvailable = !IsExCDC;
                dataNs.IsUnAvailable = !IsExData;
                Nodes.Add(PhaseA);
                Nodes.Add(PhaseB);
                Nodes.Add(PhaseC);
                Nodes.Add(Neutral);
                Nodes.Add(NetTotal);
                Nodes.Add(Residual);
                Nodes.Add(angRef);
                Nodes.Add(Description);
                Nodes.Add(DescriptionUnicode);
                Nodes.Add(CdcNamespace);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
            else
            {
                CdcNamespace.IsUnAvailable = !IsExCDC;
                cdcName.IsUnAvailable = !IsExCDC;
                dataNs.IsUnAvailable = !IsExData;
                Nodes.Add(PhaseA);
                Nodes.Add(PhaseB);
                Nodes.Add(PhaseC);
                Nodes.Add(Neutral);
                Nodes.Add(NetTotal);
                Nodes.Add(Residual);
                Nodes.Add(angRef);
                // phsToNeut appears only in this branch, so the lists differ by this single child.
                Nodes.Add(phsToNeut);
                Nodes.Add(Description);
                Nodes.Add(DescriptionUnicode);
                Nodes.Add(CdcNamespace);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);

            }
        }
        public void Init()
        {
            InitNodes();
        }
        public override void UpdateEditionCurrentNode()
        {
            // Rebuilds Nodes from the current Edition, which adds or removes phsToNeut.
            InitNodes();
        }
        public override bool IsAllowEnable(ModelNode node, bool value)
        {
            // Only enabled children whose TypeFC is None count here. Disabling the single such
            // child returns false. For example, with two enabled matches, disabling either returns
            // true, and afterwards disabling the remaining one returns false. Enabling a child is
            // always allowed.
            var allowEnableNodes = Nodes.Where(n => n.TypeFC == TypeFunctionalConstrain.None && n.Enable).ToList();
            //-** Проверка на то, чтобы был хотя бы один Enable = 1
            if (allowEnableNodes.Count == 1 && allowEnableNodes.IndexOf(node) >= 0 && !value)
                return false;
            return true;

        }
    }
}
