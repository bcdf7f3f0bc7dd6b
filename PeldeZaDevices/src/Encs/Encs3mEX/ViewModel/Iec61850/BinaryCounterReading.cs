/*
 * Builds one counter-reading data object (CDC BCR) as a tree of typed data attributes and decides
 * which of them appear as its child nodes. The constructor creates every attribute once, including
 * both a 32-bit and a 64-bit variant of actVal and frVal, then calls Init, which delegates to
 * InitNodes. InitNodes rebuilds Nodes from scratch according to Edition, and
 * UpdateEditionCurrentNode repeats that rebuild when the edition changes. EnableDependentNodes
 * keeps the Enable flag equal across the group frVal, frTm, frEna, strTm, frPd and frRs.
 */
using Belvovex.Common;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    public class BinaryCounterReading : CDC
    {
        #region CDC
        public override tCDCEnum cdc => tCDCEnum.BCR;
        #endregion

        #region DA
        public DA_INT32 actVal { get; set; }

        /// <summary>
        /// Created with the element name "actVal", like actVal, so the attribute keeps the same
        /// name whichever edition is chosen.
        /// </summary>
        public DA_INT64 actVal_ed2_0 { get; set; }

        public DA_INT32 frVal { get; set; }

        /// <summary>
        /// Named "frVal", like frVal, so matching by name in EnableDependentNodes finds it in
        /// either edition.
        /// </summary>
        public DA_INT64 frVal_ed2_0 { get; set; }

        public DA_TimeStamp frTm { get; set; }

        public DA_Quality q { get; set; }

        public DA_TimeStamp t { get; set; }

        public Unit units { get; set; }

        public DA_FLOAT32 pulsQty { get; set; }

        public DA_BOOLEAN frEna { get; set; }

        public DA_TimeStamp strTm { get; set; }

        public DA_INT32 frPd { get; set; }

        public DA_BOOLEAN frRs { get; set; }

        public DA_VISIBLE_STRING d { get; set; }

        public DA_UNICODE_STRING dU { get; set; }

        public DA_VISIBLE_STRING cdcNs { get; set; }

        public DA_VISIBLE_STRING cdcName { get; set; }

        public DA_VISIBLE_STRING dataNs { get; set; }
        #endregion

        #region CostructorProperty

        public BinaryCounterReading(ModelNode parentNode,
             string name)
             : this(parentNode, name, false, false)
        {
        }

        public BinaryCounterReading(ModelNode parentNode,
            string name,
            bool mandatory)
            : this(parentNode,
                  name,
                  mandatory,
                  false)
        {
        }

        public BinaryCounterReading(ModelNode parentNode,
            string name,
            bool mandatory,
            bool isExLN)
            : base(parentNode,
                  name,
                  mandatory)
        {

            actVal = new DA_INT32(this, TypeFunctionalConstrain.ST, "actVal", true) { dchg = true };

            // Both actVal variants are always constructed; only InitNodes decides which one is
            // exposed, so switching edition needs no new objects.
            actVal_ed2_0 = new DA_INT64(this, TypeFunctionalConstrain.ST, "actVal", true)
            {
                dchg = true
            };

            frVal = new DA_INT32(this, TypeFunctionalConstrain.ST, "frVal");

            frVal_ed2_0 = new DA_INT64(this, TypeFunctionalConstrain.ST, "frVal")
            {
                dupd = true
            };

            frTm = new DA_TimeStamp(this, TypeFunctionalConstrain.ST, "frTm");

            q = new DA_Quality(this, TypeFunctionalConstrain.ST, "q", true)
            {
                qchg = true
            };

            t = new DA_TimeStamp(this, TypeFunctionalConstrain.ST, "t", true);

            units = new Unit(this, TypeFunctionalConstrain.CF, "units")
            {
                dchg = true
            };

            pulsQty = new DA_FLOAT32(this, TypeFunctionalConstrain.CF, "pulsQty", true)
            {
                dchg = true
            };

            frEna = new DA_BOOLEAN(this, TypeFunctionalConstrain.CF, "frEna")
            {
                dchg = true
            };

            strTm = new DA_TimeStamp(this, TypeFunctionalConstrain.CF, "strTm")
            {
                dchg = true
            };

            frPd = new DA_INT32(this, TypeFunctionalConstrain.CF, "frPd")
            {
                dchg = true
            };

            frRs = new DA_BOOLEAN(this, TypeFunctionalConstrain.CF, "frRs")
            {
                dchg = true
            };

            d = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");

            dU = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");

            cdcNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");

            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");

            // dataNs, like actVal, q, t and pulsQty, passes true as the fourth argument, the same
            // position the two-argument-shorter overloads use for mandatory.
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);

            // Must run last, because InitNodes adds every field to Nodes and would add nulls for
            // any attribute not yet created.
            Init();
        }

        #endregion

        #region ModelNode

        public override void InitNodes()
        {
            // Clearing first lets this run again on an edition change without duplicating
            // children.
            Nodes.Clear();

            // Edition 0 selects the 32-bit actVal and frVal; any other value, for example 1 or 2,
            // falls to default and selects the 64-bit variants. Every other attribute is added in
            // the same order in both branches.
            switch (Edition)
            {
                case 0:

                    // The three EX attributes are still added to Nodes below; only their
                    // IsUnAvailable flag follows IsExCDC and IsExData.
                    cdcNs.IsUnAvailable = !IsExCDC;
                    cdcName.IsUnAvailable = !IsExCDC;
                    dataNs.IsUnAvailable = !IsExData;

                    Nodes.Add(actVal);
                    Nodes.Add(frVal);
                    Nodes.Add(frTm);
                    Nodes.Add(q);
                    Nodes.Add(t);
                    Nodes.Add(units);
                    Nodes.Add(pulsQty);
                    Nodes.Add(frEna);
                    Nodes.Add(strTm);
                    Nodes.Add(frPd);
                    Nodes.Add(frRs);
                    Nodes.Add(d);
                    Nodes.Add(dU);

                    Nodes.Add(cdcNs);
                    Nodes.Add(cdcName);
                    Nodes.Add(dataNs);
                    break;
                default:

                    cdcNs.IsUnAvailable = !IsExCDC;
                    cdcName.IsUnAvailable = !IsExCDC;
                    dataNs.IsUnAvailable = !IsExData;

                    Nodes.Add(actVal_ed2_0);
                    Nodes.Add(frVal_ed2_0);
                    Nodes.Add(frTm);
                    Nodes.Add(q);
                    Nodes.Add(t);
                    Nodes.Add(units);
                    Nodes.Add(pulsQty);
                    Nodes.Add(frEna);
                    Nodes.Add(strTm);
                    Nodes.Add(frPd);
                    Nodes.Add(frRs);
                    Nodes.Add(d);
                    Nodes.Add(dU);

                    Nodes.Add(cdcNs);
                    Nodes.Add(cdcName);
                    Nodes.Add(dataNs);
                    break;
            }
        }

        /// <summary>
        /// Kept separate from InitNodes so the constructor has a single entry point for building
        /// the child list.
        /// </summary>
        public void Init()
        {
            InitNodes();

        }

        /// <summary>
        /// Re-runs InitNodes so Nodes swaps between the 32-bit and 64-bit variants to match the
        /// current Edition.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
            InitNodes();
        }

        public override void EnableDependentNodes(ModelNode node, bool value)
        {
            // Collects the group members currently in Nodes by name; in both editions this finds
            // six nodes, since the 64-bit frVal variant is also named "frVal".
            var list = Nodes.Where(n => n.Name == "frVal" ||
                                        n.Name == "frTm" ||
                                        n.Name == "frEna" ||
                                        n.Name == "strTm" ||
                                        n.Name == "frPd" ||
                                        n.Name == "frRs")
                                        .ToList();

            // Acts only when the given node's name belongs to the group; a call for "q" or
            // "actVal" changes nothing.
            if (list.Where(n => n.Name == node.Name).ToList().Count > 0)
            {
                if (list.Count > 0)
                {
                    // Sets the other members to value and leaves the passed node itself untouched.
                    // For example, node frEna with value false disables frVal, frTm, strTm, frPd
                    // and frRs; members already at false are skipped.
                    list.Where(n => n.Name != node.Name && n.Enable != value).ToList().ForEach(n =>
                    {
                        n.Enable = value;
                    });
                }
            }
        }
        #endregion
    }
}
