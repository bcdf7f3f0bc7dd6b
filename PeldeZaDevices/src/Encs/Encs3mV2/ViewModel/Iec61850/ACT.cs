/*
 * Models an ACT data object whose visible attribute set depends on Edition. The constructor builds
 * every attribute once, and InitNodes chooses which of them appear in Nodes. Ed1 shows operTm,
 * while any other edition shows originSrc and the three per-phase operate times instead.
 * UpdateEditionCurrentNode calls InitNodes again, so after an edition change it swaps the listed
 * attributes without creating new objects.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class ACT : CDC
    {
        public override tCDCEnum cdc => tCDCEnum.ACT;


        #region attribute 

        public DA_BOOLEAN general { get; set; }
        public DA_BOOLEAN phsA { get; set; }
        public DA_BOOLEAN phsB { get; set; }
        public DA_BOOLEAN phsC { get; set; }
        public DA_BOOLEAN neut { get; set; }

        public DA_Quality q { get; set; }
        public DA_TimeStamp t { get; set; }

        public Originator originSrc { get; set; }
        public DA_TimeStamp operTmPhsA { get; set; }
        public DA_TimeStamp operTmPhsB { get; set; }
        public DA_TimeStamp operTmPhsC { get; set; }
        public DA_TimeStamp operTm { get; set; }

        public DA_VISIBLE_STRING Description { get; set; }
        public DA_UNICODE_STRING UnicodeDescription { get; set; }

        public DA_VISIBLE_STRING cdcNs { get; set; }
        public DA_VISIBLE_STRING cdcName { get; set; }
        public DA_VISIBLE_STRING dataNs { get; set; }

        #endregion

        #region construct

        public ACT(ModelNode parentNode, string name) : this(parentNode, name, false, false)
        {

        }

        public ACT(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false)
        {

        }

        public ACT(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            general = new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "general", true) { dchg = true };
            phsA = new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "phsA") { dchg = true };
            phsB = new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "phsB") { dchg = true };
            phsC = new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "phsC") { dchg = true };
            neut = new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "neut") { dchg = true };
            q = new DA_Quality(this, TypeFunctionalConstrain.ST, "q", true) { qchg = true };
            t = new DA_TimeStamp(this, TypeFunctionalConstrain.ST, "t", true);

            // originSrc and the per-phase operate times are built for every edition even though
            // only the non-Ed1 list includes them, so switching edition reuses the same objects.
            originSrc = new Originator(this, TypeFunctionalConstrain.ST, "originSrc");
            operTmPhsA = new DA_TimeStamp(this, TypeFunctionalConstrain.ST, "operTmPhsA");
            operTmPhsB = new DA_TimeStamp(this, TypeFunctionalConstrain.ST, "operTmPhsB");
            operTmPhsC = new DA_TimeStamp(this, TypeFunctionalConstrain.ST, "operTmPhsC");
            // operTm is the only attribute here under the CF constraint, and only the Ed1 list
            // includes it.
            operTm = new DA_TimeStamp(this, TypeFunctionalConstrain.CF, "operTm");

            Description = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            UnicodeDescription = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
            cdcNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);

            // Runs after every property is assigned, because InitNodes dereferences all of them.
            Init();
        }

        #endregion

        #region UI binding

        public override void InitNodes()
        {
            // Cleared before either branch, so repeated calls after an edition change rebuild the
            // list from scratch.
            Nodes.Clear();

            // Only Ed1 takes this branch; every other edition value falls through to the longer
            // list below.
            if (Edition == CdcEdition.Ed1)
            {
                cdcNs.IsUnAvailable = !IsExCDC;
                cdcName.IsUnAvailable = !IsExCDC;
                dataNs.IsUnAvailable = !IsExData;

                Nodes.Add(general);
                Nodes.Add(phsA);
                Nodes.Add(phsB);
                Nodes.Add(phsC);
                Nodes.Add(neut);
                Nodes.Add(q);
                Nodes.Add(t);
                Nodes.Add(operTm);
                Nodes.Add(Description);
                Nodes.Add(UnicodeDescription);
                Nodes.Add(cdcNs);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);

                // Returning here keeps the Ed1 list from also receiving the non-Ed1 attributes.
                return;
            }

            // Same availability rules as the Ed1 branch: cdcNs and cdcName follow IsExCDC, and
            // dataNs follows IsExData.
            cdcNs.IsUnAvailable = !IsExCDC;
            cdcName.IsUnAvailable = !IsExCDC;
            dataNs.IsUnAvailable = !IsExData;

            Nodes.Add(general);
            Nodes.Add(phsA);
            Nodes.Add(phsB);
            Nodes.Add(phsC);
            Nodes.Add(neut);
            Nodes.Add(q);
            Nodes.Add(t);
            Nodes.Add(originSrc);
            Nodes.Add(operTmPhsA);
            Nodes.Add(operTmPhsB);
            Nodes.Add(operTmPhsC);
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
        /// Rebuilds Nodes so the attribute set matches the current Edition.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
            InitNodes();
        }

        #endregion
    }
}
