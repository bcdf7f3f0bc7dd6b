using System;
using System.Linq;
using Es.Devices.Common.Protocols;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    /// <summary>
    /// Three-phase wye measurement. Which attributes it shows depends on the selected edition, and
    /// at least one measured value must stay enabled.
    /// </summary>
    public class WyeMeasurement : CDC
    {
        public override tCDCEnum cdc =>  tCDCEnum.WYE;
 
        public ComplexMeasuredValue phsA { get; set; }
        public ComplexMeasuredValue phsB { get; set; }
        public ComplexMeasuredValue phsC { get; set; }
        public ComplexMeasuredValue neut { get; set; }
        public ComplexMeasuredValue net { get; set; }
        public ComplexMeasuredValue res { get; set; }

        public DA_WYE_angRef angRef { get; set; }
        public DA_BOOLEAN phsToNeut { get; set; }

        public DA_VISIBLE_STRING Description { get; set; }
        public DA_UNICODE_STRING DescriptionUnicode { get; set; }

        // Ex Attribute Name Definitions for other CDC elements
        public DA_VISIBLE_STRING cdcNs { get; set; }
        public DA_VISIBLE_STRING cdcName { get; set; }
        // Ex Attribute Name Definitions for higher structure building block or a logical node datainstances elements
        public DA_VISIBLE_STRING dataNs { get; set; }
 
        public WyeMeasurement(ModelNode parentNode, string name) : this(parentNode, name, false, false) { }
        public WyeMeasurement(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false) { }
        public WyeMeasurement(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            phsA = new ComplexMeasuredValue(this, "phsA");
            phsB = new ComplexMeasuredValue(this, "phsB");
            phsC = new ComplexMeasuredValue(this, "phsC");
            neut = new ComplexMeasuredValue(this, "neut");
            net = new ComplexMeasuredValue(this, "net");
            res = new ComplexMeasuredValue(this, "res");

            // angRef and phsToNeut are configuration attributes with data-change triggering set.
            angRef = new DA_WYE_angRef(this, TypeFunctionalConstrain.CF, "angRef") {dchg = true};
            phsToNeut = new DA_BOOLEAN(this, TypeFunctionalConstrain.CF, "phsToNeut") { dchg = true };

            Description = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            DescriptionUnicode = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
            // Ex Attribute Name Definitions for other CDC elements
            cdcNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            // Ex Attribute Name Definitions for higher structure building block or a logical node datainstances elements
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);
            // Init must stay after all fields are assigned, since InitNodes adds every one of them
            // to Nodes.
            Init();
        }
 
        #region BaseNodes
        public override void InitNodes()
        {
            Nodes.Clear();
            // Edition 1 omits phsToNeut. Every other edition, including any added later, falls to
            // the default branch and shows it.
            switch (Edition)
            {
                case EditionEnum.edition1:
                    // Ex Attribute Name Definitions for other CDC elements
                    cdcNs.IsUnAvailable = !IsExCDC;
                    cdcName.IsUnAvailable = !IsExCDC;
                    // Ex Attribute Name Definitions for higher structure building block or a logical node datainstances elements
                    dataNs.IsUnAvailable = !IsExData;

                    Nodes.Add(phsA);
                    Nodes.Add(phsB);
                    Nodes.Add(phsC);
                    Nodes.Add(neut);
                    Nodes.Add(net);
                    Nodes.Add(res);
                    Nodes.Add(angRef);
                    // Descriptions
                    Nodes.Add(Description);
                    Nodes.Add(DescriptionUnicode);
                    // Ex Attribute Name Definitions for other CDC elements
                    Nodes.Add(cdcNs);
                    Nodes.Add(cdcName);
                    // Ex Attribute Name Definitions for higher structure building block or a logical node datainstances elements
                    Nodes.Add(dataNs);
                    break;
                default:
                    // Ex Attribute Name Definitions for other CDC elements
                    cdcNs.IsUnAvailable = !IsExCDC;
                    cdcName.IsUnAvailable = !IsExCDC;
                    // Ex Attribute Name Definitions for higher structure building block or a logical node datainstances elements
                    dataNs.IsUnAvailable = !IsExData;

                    Nodes.Add(phsA);
                    Nodes.Add(phsB);
                    Nodes.Add(phsC);
                    Nodes.Add(neut);
                    Nodes.Add(net);
                    Nodes.Add(res);
                    Nodes.Add(angRef);
                    Nodes.Add(phsToNeut);
                    // Descriptions
                    Nodes.Add(Description);
                    Nodes.Add(DescriptionUnicode);
                    // Ex Attribute Name Definitions for other CDC elements
                    Nodes.Add(cdcNs);
                    Nodes.Add(cdcName);
                    // Ex Attribute Name Definitions for higher structure building block or a logical node datainstances elements
                    Nodes.Add(dataNs);
                    break;
            }
        }

        public void Init()
        {
            InitNodes();
        }
 
        /// <summary>
        /// Rebuilds the list so that phsToNeut appears or disappears when the edition changes.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
            InitNodes();
        }
        /// <summary>
        /// Refuses to disable the last enabled attribute without a functional constraint, meaning
        /// the measured values. This keeps at least one of them on.
        /// </summary>
        public override bool IsAllowEnable(ModelNode node, bool value)
        {
            // Only enabled nodes whose TypeFC is None are counted. In this class those are the six
            // ComplexMeasuredValue children, whose constructors here pass no constraint.
            var lst = Nodes.Where(n => n.Enable && n.TypeFC == TypeFunctionalConstrain.None).ToList();
            // Enabling is always allowed. Disabling is refused only when this node is the single
            // remaining one. For example, with only phsB enabled, turning phsB off returns false.
            if (lst.Count == 1 && lst.IndexOf(node) >= 0 && value == false)
            {
                return false;
            }

            return true;
        }

       
        #endregion
    }
}
