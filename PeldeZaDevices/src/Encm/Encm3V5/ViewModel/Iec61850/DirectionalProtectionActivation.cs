/*
 * Models a directional protection activation object: a general flag and a flag for each phase and
 * the neutral, each paired with a direction attribute, plus quality, timestamp, descriptions and
 * extension attributes. The constructor creates every attribute with this object as its parent and
 * then calls Init, which fills Nodes through InitNodes. The node list is the same for every
 * Edition, so UpdateEditionCurrentNode has nothing to rebuild. EnableDependentNodes keeps each
 * phase or neutral flag and its direction attribute enabled or disabled together.
 */
using System;
using System.Linq;
using Es.Devices.Common.Protocols;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
 
namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    public class DirectionalProtectionActivation : CDC
    {
        public override tCDCEnum cdc
        {
            get
            {
                return tCDCEnum.ACD;
            }
        }

        // Status Information
        public DA_BOOLEAN general { get; set; }
        public DA_dirGeneral dirGeneral { get; set; }
        public DA_BOOLEAN phsA { get; set; }
        public DA_dirPhs dirPhsA { get; set; }
        public DA_BOOLEAN phsB { get; set; }
        public DA_dirPhs dirPhsB { get; set; }
        public DA_BOOLEAN phsC { get; set; }
        public DA_dirPhs dirPhsC { get; set; }
        public DA_BOOLEAN neut { get; set; }
        public DA_dirPhs dirNeut { get; set; }

        // Common Data Class Attributes
        // Status Information
        public DA_Quality Quality { get; set; }
        public DA_TimeStamp Timestamp { get; set; }

        // Descriptions
        public DA_VISIBLE_STRING Description { get; set; }
        public DA_UNICODE_STRING DescriptionUnicode { get; set; }
        // Ex Attribute Name Definitions for other CDC elements
        public DA_VISIBLE_STRING cdcNs { get; set; }
        public DA_VISIBLE_STRING cdcName { get; set; }
        // Ex Attribute Name Definitions for higher structure building block or a logical node datainstances elements
        public DA_VISIBLE_STRING dataNs { get; set; }
 
        public DirectionalProtectionActivation(ModelNode parentNode, string name) : this(parentNode, name, false, false) { }
        public DirectionalProtectionActivation(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false) { }
        /// <summary>
        /// The two shorter overloads forward here with mandatory and isExLN set to false.
        /// </summary>
        public DirectionalProtectionActivation(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            // Status Information
            general = new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "general", true) { dchg = true };
            dirGeneral = new DA_dirGeneral(this, TypeFunctionalConstrain.ST, "dirGeneral", true) { dchg = true };
            // Every status attribute sets dchg, so a data change on any of them can trigger a
            // report; q below sets qchg instead, for quality changes.
            phsA = new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "phsA") { dchg = true };
            dirPhsA = new DA_dirPhs(this, TypeFunctionalConstrain.ST, "dirPhsA") { dchg = true };
            phsB = new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "phsB") { dchg = true };
            dirPhsB = new DA_dirPhs(this, TypeFunctionalConstrain.ST, "dirPhsB") { dchg = true };
            phsC = new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "phsC") { dchg = true };
            dirPhsC = new DA_dirPhs(this, TypeFunctionalConstrain.ST, "dirPhsC") { dchg = true };
            neut = new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "neut") { dchg = true };
            dirNeut = new DA_dirPhs(this, TypeFunctionalConstrain.ST, "dirNeut") { dchg = true };



            // Common Data Class Attributes
            Quality = new DA_Quality(this, TypeFunctionalConstrain.ST, "q", true) {qchg = true};
            Timestamp = new DA_TimeStamp(this, TypeFunctionalConstrain.ST, "t", true);
            // Descriptions
            Description = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            DescriptionUnicode = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
            // Ex Attribute Name Definitions for other CDC elements
            cdcNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            // Ex Attribute Name Definitions for higher structure building block or a logical node datainstances elements
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);
            // Init has to be the last step because InitNodes reads cdcNs, cdcName and dataNs and
            // adds every attribute. If it were called any earlier, those properties would still be
            // null.
            Init();
        }
        

        #region BaseNodes
        public override void InitNodes()
        {
            // Ex Attribute Name Definitions for other CDC elements
            cdcNs.IsUnAvailable = !IsExCDC;
            cdcName.IsUnAvailable = !IsExCDC;
            // Ex Attribute Name Definitions for higher structure building block or a logical node datainstances elements
            dataNs.IsUnAvailable = !IsExData;

            // Clearing first means a repeated call rebuilds the list instead of adding duplicates.
            // The order of the Add calls sets the order of the child nodes.
            Nodes.Clear();
            Nodes.Add(general);
            Nodes.Add(dirGeneral);
            Nodes.Add(phsA);
            Nodes.Add(dirPhsA);
            Nodes.Add(phsB);
            Nodes.Add(dirPhsB);
            Nodes.Add(phsC);
            Nodes.Add(dirPhsC);
            Nodes.Add(neut);
            Nodes.Add(dirNeut);
            Nodes.Add(Quality);
            Nodes.Add(Timestamp);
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
        /// This is empty because the node set does not depend on Edition, so there is nothing to
        /// rebuild when the edition changes.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
        }

        public override void EnableDependentNodes(ModelNode node, bool value)
        {
            // Each list holds a flag and its direction attribute, looked up by name among the
            // current Nodes.
            var aList = Nodes.Where(n => n.Name == "phsA" || n.Name == "dirPhsA").ToList();
            var bList = Nodes.Where(n => n.Name == "phsB" || n.Name == "dirPhsB").ToList();
            var cList = Nodes.Where(n => n.Name == "phsC" || n.Name == "dirPhsC").ToList();
            var nList = Nodes.Where(n => n.Name == "neut" || n.Name == "dirNeut").ToList();
            var lst = new System.Collections.Generic.List<ModelNode>();
            // The checks run in sequence and the last match wins. Because the four name pairs do
            // not overlap, at most one list can match. A node outside the pairs, such as general
            // or q, leaves lst empty, and nothing changes.
            if (aList.Where(n => n.Name == node.Name).ToList().Count > 0)
                lst = aList;
            if (bList.Where(n => n.Name == node.Name).ToList().Count > 0)
                lst = bList;
            if (cList.Where(n => n.Name == node.Name).ToList().Count > 0)
                lst = cList;
            if (nList.Where(n => n.Name == node.Name).ToList().Count > 0)
                lst = nList;

            if (lst.Count > 0)
            {
                // Example: when phsB is disabled (value false), dirPhsB.Enable is set to false
                // unless it is already false. phsB itself is left to the caller.
                lst.Where(n => n.Name != node.Name && n.Enable != value).ToList().ForEach(n => { n.Enable = value; });
            }
        }

        #endregion
    }
}
