/*
 * Models a WYE data object of six CMV sub-objects plus angle reference, phase-to-neutral flag and
 * description attributes. InitNodes builds Nodes per Edition: Ed1 leaves out phsToNeut, and every
 * other edition lists it after angRef. UpdateEditionCurrentNode reruns InitNodes so an edition
 * change takes effect. IsAllowEnable refuses to switch off the last enabled node whose TypeFC is
 * None.
 */
using System;
using System.Linq;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class WYE : CDC
    {
        public override tCDCEnum cdc => tCDCEnum.WYE;


        #region attribute

        public CMV phsA { get; set; }
        public CMV phsB { get; set; }
        public CMV phsC { get; set; }
        public CMV neut { get; set; }
        public CMV net { get; set; }
        public CMV res { get; set; }
        public DA_WYE_angRef angRef { get; set; }
        public DA_BOOLEAN phsToNeut { get; set; }
        public DA_VISIBLE_STRING Description { get; set; }
        public DA_UNICODE_STRING UnicodeDescription { get; set; }
        public DA_VISIBLE_STRING cdcNs { get; set; }
        public DA_VISIBLE_STRING cdcName { get; set; }
        public DA_VISIBLE_STRING dataNs { get; set; }

        #endregion

        #region construct

        public WYE(ModelNode parentNode, string name) : this(parentNode, name, false, false)
        {
        }

        public WYE(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false)
        {
        }

        public WYE(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            // The CMV sub-objects are built without a functional constraint argument and without
            // the extra true flag that SEQ passes for c1 to c3.
            phsA = new CMV(this, "phsA");
            phsB = new CMV(this, "phsB");
            phsC = new CMV(this, "phsC");
            neut = new CMV(this, "neut");
            net = new CMV(this, "net");
            res = new CMV(this, "res");
            angRef = new DA_WYE_angRef(this, TypeFunctionalConstrain.CF, "angRef") { dchg = true };
            // phsToNeut is built for every edition, but only the non-Ed1 list includes it.
            phsToNeut = new DA_BOOLEAN(this, TypeFunctionalConstrain.CF, "phsToNeut") { dchg = true };
            Description = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            UnicodeDescription = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
            cdcNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);

            Init();
        }

        #endregion

        #region UI binding

        public override void InitNodes()
        {
            // Cleared before branching, so an edition switch replaces the list rather than
            // appending to it.
            Nodes.Clear();

            if (Edition == CdcEdition.Ed1)
            {
                cdcNs.IsUnAvailable = !IsExCDC;
                cdcName.IsUnAvailable = !IsExCDC;
                dataNs.IsUnAvailable = !IsExData;

                Nodes.Add(phsA);
                Nodes.Add(phsB);
                Nodes.Add(phsC);
                Nodes.Add(neut);
                Nodes.Add(net);
                Nodes.Add(res);
                Nodes.Add(angRef);
                Nodes.Add(Description);
                Nodes.Add(UnicodeDescription);
                Nodes.Add(cdcNs);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);

                // Stops the Ed1 list here so that phsToNeut is not appended.
                return;
            }

            cdcNs.IsUnAvailable = !IsExCDC;
            cdcName.IsUnAvailable = !IsExCDC;
            dataNs.IsUnAvailable = !IsExData;

            Nodes.Add(phsA);
            Nodes.Add(phsB);
            Nodes.Add(phsC);
            Nodes.Add(neut);
            Nodes.Add(net);
            Nodes.Add(res);
            Nodes.Add(angRef);
            Nodes.Add(phsToNeut);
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

        #region ed2

        /// <summary>
        /// Rebuilds Nodes so that phsToNeut appears or disappears with the current Edition.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
            InitNodes();
        }

        /// <summary>
        /// Refuses only one case: turning off the node that is the single enabled entry whose
        /// TypeFC is None. Example: if phsA were the only such enabled node, IsAllowEnable(phsA,
        /// false) returns false. Enabling it, or disabling it while another such node is enabled,
        /// returns true.
        /// </summary>
        public override bool IsAllowEnable(ModelNode node, bool value)
        {
            // Only entries in Nodes are counted, so attributes left out for the current edition
            // never count.
            var lst = Nodes.Where(n => n.Enable && n.TypeFC == TypeFunctionalConstrain.None).ToList();
            // Both conditions are needed: the count alone would also block disabling a different
            // node while the last one stays on.
            if (lst.Count == 1 && lst.IndexOf(node) >= 0)
            {
                if (value == false)
                {
                    return false;
                }
            }

            return true;
        }

        #endregion
    }
}
