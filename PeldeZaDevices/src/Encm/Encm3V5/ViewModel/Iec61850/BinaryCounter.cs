using System;
using System.Linq;
using Es.Devices.Common.Protocols;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
 
namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    /// <summary>
    /// Binary counter group. Edition 1 uses 32-bit actual and frozen values, while later editions
    /// use 64-bit ones. All freeze-related attributes are enabled together.
    /// </summary>
    public class BinaryCounter : CDC
    {
        public override tCDCEnum cdc
        {
            get
            {
                return tCDCEnum.BCR;
            }
        }

        // Status Information
        public DA_INT32 actVal { get; set; }
        /// <summary>
        /// This is a separate 64-bit instance that shares the name actVal. Only one of the two is
        /// listed at any time, so exported names do not collide.
        /// </summary>
        public DA_INT64 actVal_ed2_0 { get; set; }

        public DA_INT32 frVal { get; set; }
        public DA_INT64 frVal_ed2_0 { get; set; }
        public DA_TimeStamp frTm { get; set; }

        // Common Data Class Attributes
        // Status Information
        public DA_Quality Quality { get; set; }
        public DA_TimeStamp Timestamp { get; set; }

        // Configuration, description and extension
        public Unit units { get; set; }
        public DA_FLOAT32 pulsQty { get; set; }

        // Controls
        public DA_BOOLEAN frEna { get; set; }
        public DA_TimeStamp strTm { get; set; }
        public DA_INT32 frPd { get; set; }
        public DA_BOOLEAN frRs { get; set; }
        // Descriptions
        public DA_VISIBLE_STRING Description { get; set; }
        public DA_UNICODE_STRING DescriptionUnicode { get; set; }
        // Ex Attribute Name Definitions for other CDC elements
        public DA_VISIBLE_STRING cdcNs { get; set; }
        public DA_VISIBLE_STRING cdcName { get; set; }
        // Ex Attribute Name Definitions for higher structure building block or a logical node datainstances elements
        public DA_VISIBLE_STRING dataNs { get; set; }
 
        public BinaryCounter(ModelNode parentNode, string name) : this(parentNode, name, false, false) { }
        public BinaryCounter(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false) { }
        public BinaryCounter(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            // Status Information
            actVal = new DA_INT32(this, TypeFunctionalConstrain.ST, "actVal", true){dchg = true};
            // Both the later-edition actVal and the 32-bit one have dchg set.
            actVal_ed2_0 = new DA_INT64(this, TypeFunctionalConstrain.ST, "actVal", true){dchg = true};
            frVal = new DA_INT32(this, TypeFunctionalConstrain.ST, "frVal");
            // The later-edition frVal triggers on data update (dupd), not on data change. The
            // 32-bit frVal sets no trigger.
            frVal_ed2_0 = new DA_INT64(this, TypeFunctionalConstrain.ST, "frVal") { dupd = true };

            frTm = new DA_TimeStamp(this, TypeFunctionalConstrain.ST, "frTm");

            // Common Data Class Attributes
            // Status Information
            Quality = new DA_Quality(this, TypeFunctionalConstrain.ST, "q", true) {qchg = true};
            Timestamp = new DA_TimeStamp(this, TypeFunctionalConstrain.ST, "t", true);

            // Configuration, description and extension
            units = new Unit(this, TypeFunctionalConstrain.CF, "units"){dchg = true};
            pulsQty = new DA_FLOAT32(this, TypeFunctionalConstrain.CF, "pulsQty", true) {dchg = true};

            // Controls
            frEna = new DA_BOOLEAN(this, TypeFunctionalConstrain.CF, "frEna") {dchg = true};
            strTm = new DA_TimeStamp(this, TypeFunctionalConstrain.CF, "strTm") { dchg = true };
            frPd = new DA_INT32(this, TypeFunctionalConstrain.CF, "frPd") { dchg = true };
            frRs = new DA_BOOLEAN(this, TypeFunctionalConstrain.CF, "frRs") { dchg = true };
            // Descriptions
            Description = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            DescriptionUnicode = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
            // Ex Attribute Name Definitions for other CDC elements
            cdcNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            // Ex Attribute Name Definitions for higher structure building block or a logical node datainstances elements
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);
            // Init must stay after every field is assigned, since InitNodes reads them all.
            Init();
        }

        #region BaseNodes
        public override void InitNodes()
        {
            Nodes.Clear();

            // Ed101 lists the INT32 actVal and frVal. Every other edition lists the INT64
            // versions, and all other attributes are the same in both branches.
            switch (Edition)
            {
                case EditionEnum.edition1:
                    // Ex Attribute Name Definitions for other CDC elements
                    cdcNs.IsUnAvailable = !IsExCDC;
                    cdcName.IsUnAvailable = !IsExCDC;
                    // Ex Attribute Name Definitions for higher structure building block or a logical node datainstances elements
                    dataNs.IsUnAvailable = !IsExData;

                    // Status Information
                    Nodes.Add(actVal);

                    Nodes.Add(frVal);
                    Nodes.Add(frTm);

                    // Common Data Class Attributes
                    // Status Information
                    Nodes.Add(Quality);
                    Nodes.Add(Timestamp);

                    // Configuration, description and extension
                    Nodes.Add(units);
                    Nodes.Add(pulsQty);

                    // Controls
                    Nodes.Add(frEna);
                    Nodes.Add(strTm);
                    Nodes.Add(frPd);
                    Nodes.Add(frRs);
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

                    Nodes.Add(actVal_ed2_0);
                    Nodes.Add(frVal_ed2_0);
                    Nodes.Add(frTm);

                    // Common Data Class Attributes
                    // Status Information
                    Nodes.Add(Quality);
                    Nodes.Add(Timestamp);

                    // Configuration, description and extension
                    Nodes.Add(units);
                    Nodes.Add(pulsQty);

                    // Controls
                    Nodes.Add(frEna);
                    Nodes.Add(strTm);
                    Nodes.Add(frPd);
                    Nodes.Add(frRs);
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
        /// Rebuilds the list so the 32-bit and 64-bit value attributes swap when the edition
        /// changes.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
            InitNodes();
        }

        /// <summary>
        /// Treats frVal, frTm, frEna, strTm, frPd and frRs as one group. Toggling any one of them
        /// sets the others to the same state, while changes to actVal, q and the rest have no
        /// effect here.
        /// </summary>
        public override void EnableDependentNodes(ModelNode node, bool value)
        {
            // Matching is by name, so the frVal picked up is whichever width is currently listed
            // for the edition.
            var lst = Nodes.Where(n => n.Name =="frVal" || n.Name == "frTm" || n.Name =="frEna" || n.Name =="strTm"||
                n.Name == "frPd" || n.Name =="frRs").ToList();
            if (lst.Where(n => n.Name == node.Name).ToList().Count > 0)
            {
                if (lst.Count > 0)
                {
                    // Only members whose state differs are changed. This avoids redundant sets if
                    // each change triggers this method again.
                    lst.Where(n => n.Name != node.Name && n.Enable != value).ToList().ForEach(n => { n.Enable = value; });
                }
            }
        }

        #endregion
    }
}
