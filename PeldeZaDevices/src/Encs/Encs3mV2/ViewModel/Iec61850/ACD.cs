/*
 * Models an ACD data object as a tree of attribute nodes. The constructor creates each attribute
 * with its functional constraint and trigger flags, then Init fills Nodes in a fixed order through
 * InitNodes. The general, phase and neutral flags each have a paired direction attribute, and
 * EnableDependentNodes keeps each phase or neutral pair switched on or off together. Nodes is
 * rebuilt from the properties, so the properties hold the attributes and Nodes is only their
 * ordered view.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class ACD : CDC
    {
        public override tCDCEnum cdc => tCDCEnum.ACD;

        #region attribute 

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

        public DA_Quality q { get; set; }
        public DA_TimeStamp t { get; set; }

        public DA_VISIBLE_STRING Description { get; set; }
        public DA_UNICODE_STRING UnicodeDescription { get; set; }

        public DA_VISIBLE_STRING cdcNs { get; set; }
        public DA_VISIBLE_STRING cdcName { get; set; }
        public DA_VISIBLE_STRING dataNs { get; set; }
        #endregion

        #region construct

        public ACD(ModelNode parentNode, string name) : this(parentNode, name, false, false)
        {

        }

        public ACD(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false)
        {

        }

        public ACD(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            // Status attributes use the ST constraint and dchg, the IEC 61850 data-change trigger
            // option. general and dirGeneral pass the extra true flag that the per-phase and
            // neutral pairs below omit.
            general = new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "general", true) { dchg = true };
            dirGeneral = new DA_dirGeneral(this, TypeFunctionalConstrain.ST, "dirGeneral", true) { dchg = true };

            phsA = new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "phsA") { dchg = true };
            dirPhsA = new DA_dirPhs(this, TypeFunctionalConstrain.ST, "dirPhsA") { dchg = true };
            phsB = new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "phsB") { dchg = true };
            dirPhsB = new DA_dirPhs(this, TypeFunctionalConstrain.ST, "dirPhsB") { dchg = true };
            phsC = new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "phsC") { dchg = true };
            dirPhsC = new DA_dirPhs(this, TypeFunctionalConstrain.ST, "dirPhsC") { dchg = true };

            neut = new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "neut") { dchg = true };
            dirNeut = new DA_dirPhs(this, TypeFunctionalConstrain.ST, "dirNeut") { dchg = true };

            // q is marked qchg (quality change) rather than dchg, and t carries no trigger flag.
            q = new DA_Quality(this, TypeFunctionalConstrain.ST, "q", true) { qchg = true };
            t = new DA_TimeStamp(this, TypeFunctionalConstrain.ST, "t", true);
            Description = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            UnicodeDescription = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
            // The EX attributes are created in every case; whether they count as available is
            // decided later in InitNodes.
            cdcNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);

            // Must stay last: InitNodes reads every property, so calling it before the assignments
            // above would dereference nulls.
            Init();
        }

        #endregion

        #region UI binding

        public override void InitNodes()
        {
            // Availability is set before the list is rebuilt: cdcNs and cdcName follow IsExCDC,
            // and dataNs follows IsExData. These nodes are still added below and are only flagged.
            cdcNs.IsUnAvailable = !IsExCDC;
            cdcName.IsUnAvailable = !IsExCDC;
            dataNs.IsUnAvailable = !IsExData;

            // Clearing first lets InitNodes run again without duplicating entries.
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
        /// Leaves Nodes as it is, because ACD's list does not depend on Edition and there is
        /// nothing to rebuild.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
        }


        /// <summary>
        /// Keeps a phase or neutral flag and its direction attribute in the same enabled state.
        /// Example: disabling dirPhsB matches the phsB/dirPhsB group and sets phsB.Enable to false.
        /// A node outside the four groups, such as general or q, leaves lstNeed empty, and nothing
        /// changes.
        /// </summary>
        public override void EnableDependentNodes(ModelNode node, bool value)
        {
            // Groups are looked up by name in Nodes, so only nodes currently in the list are
            // found.
            var lstPhsA = Nodes.Where(n => n.Name == "phsA" || n.Name == "dirPhsA").ToList();
            var lstPhsB = Nodes.Where(n => n.Name == "phsB" || n.Name == "dirPhsB").ToList();
            var lstPhsC = Nodes.Where(n => n.Name == "phsC" || n.Name == "dirPhsC").ToList();
            var lstNeut = Nodes.Where(n => n.Name == "neut" || n.Name == "dirNeut").ToList();

            var lstNeed = new List<ModelNode>() { };

            // The names are distinct across the four groups, so at most one of these checks
            // matches and the later assignments never override an earlier match.
            if (lstPhsA.Where(n => n.Name == node.Name).ToList().Count > 0)
            {
                lstNeed = lstPhsA;
            }
            if (lstPhsB.Where(n => n.Name == node.Name).ToList().Count > 0)
            {
                lstNeed = lstPhsB;
            }
            if (lstPhsC.Where(n => n.Name == node.Name).ToList().Count > 0)
            {
                lstNeed = lstPhsC;
            }
            if (lstNeut.Where(n => n.Name == node.Name).ToList().Count > 0)
            {
                lstNeed = lstNeut;
            }

            if (lstNeed.Count > 0)
            {
                // The node passed in is skipped, and nodes already at the requested state are left
                // untouched.
                lstNeed.Where(n => n.Name != node.Name && n.Enable != value).ToList().ForEach(n => n.Enable = value);
            }
        }
    }
}
