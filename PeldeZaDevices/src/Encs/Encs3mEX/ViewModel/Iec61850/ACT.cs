/*
 * Models one IEC 61850 protection-activation data object (cdc ACT) as a tree node whose children
 * are attribute objects tagged with functional constraints ST, CF, DC and EX. The constructor
 * creates every attribute up front, marking the status values and quality with change triggers. It
 * then calls Init, which runs InitNodes to fill Nodes with the subset that matches the inherited
 * Edition. The same InitNodes also switches the namespace attributes between available and
 * unavailable from the inherited IsExCDC and IsExData flags. UpdateEditionCurrentNode reruns that
 * build, so the child list follows later edition changes.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;


namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    public class ACT : CDC
    {
        #region properties
        /// <summary>
        /// Fixed for every instance, so the type code cannot disagree with the attribute set built
        /// below.
        /// </summary>
        public override tCDCEnum cdc { get { return tCDCEnum.ACT; } }
        public DA_BOOLEAN general { get; set; } //ST
        public DA_BOOLEAN PhaseA { get; set; } //ST
        public DA_BOOLEAN PhaseB { get; set; } //ST
        public DA_BOOLEAN PhaseC { get; set; } //ST
        public DA_BOOLEAN Neutral { get; set; } //ST
        public DA_Quality Quality { get; set; } //ST
        public DA_TimeStamp TimeStamp { get; set; } //ST

        public Originator originSrc { get; set; } //ST

        public DA_TimeStamp operTmPhsA { get; set; } //ST
        public DA_TimeStamp operTmPhsB { get; set; } //ST
        public DA_TimeStamp operTmPhsC { get; set; } //ST

        public DA_TimeStamp operTm { get; set; } //CF
        public DA_VISIBLE_STRING Description { get; set; } //DC
        public DA_UNICODE_STRING DescriptionUnicode { get; set; } //DC
        public DA_VISIBLE_STRING CdcNamespace { get; set; } //EX
        public DA_VISIBLE_STRING cdcName { get; set; } //EX

        public DA_VISIBLE_STRING dataNs { get; set; } //EX

        #endregion

        #region constructors

        /// <summary>
        /// Shorthand that chains to the full constructor with mandatory and isExLN both false.
        /// </summary>
        public ACT(ModelNode parentNode, string name)
            : this(parentNode, name, false, false)
        { }
        public ACT(ModelNode parentNode, string name, bool mandatory)
            : this(parentNode, name, mandatory, false)
        { }
        /// <summary>
        /// Every attribute object exists from here on, even those the current edition leaves out of
        /// Nodes, so switching editions later only re-lists existing objects.
        /// </summary>
        public ACT(ModelNode parentNode, string name, bool mandatory, bool isExLN)
            : base(parentNode, name, mandatory)
        {
            // The object initializer sets dchg after the DA_BOOLEAN constructor returns, so the
            // flag is applied on top of whatever that constructor set.
            general = new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "general", true)
            { dchg = true };
            PhaseA = new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "phsA")
            { dchg = true };
            PhaseB = new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "phsB")
            { dchg = true };
            PhaseC = new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "phsC")
            { dchg = true };
            Neutral = new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "neut")
            { dchg = true };
            Quality = new DA_Quality(this, TypeFunctionalConstrain.ST, "q", true)
            { qchg = true };
            TimeStamp = new DA_TimeStamp(this, TypeFunctionalConstrain.ST, "t", true);

            originSrc = new Originator(this, TypeFunctionalConstrain.ST, "originSrc");

            // These three per-phase timestamps, like originSrc, are listed only by the
            // non-edition1 branch of InitNodes.
            operTmPhsA = new DA_TimeStamp(this, TypeFunctionalConstrain.ST, "operTmPhsA");
            operTmPhsB = new DA_TimeStamp(this, TypeFunctionalConstrain.ST, "operTmPhsB");
            operTmPhsC = new DA_TimeStamp(this, TypeFunctionalConstrain.ST, "operTmPhsC");

            // operTm is listed only by the edition1 branch, so it and the per-phase operate times
            // are never children at the same time.
            operTm = new DA_TimeStamp(this, TypeFunctionalConstrain.CF, "operTm");
            Description = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            DescriptionUnicode = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
            CdcNamespace = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);

            // Must stay after every assignment above, because InitNodes dereferences each
            // property; moving it earlier would hit null references.
            Init();
        }
        #endregion

        #region methods



        public override void InitNodes()
        {
            // Clearing first makes InitNodes repeatable; without it a second call in edition1
            // would leave 26 entries instead of 13.
            Nodes.Clear();

            // Only edition1 takes this branch, listing 13 children. Any other Edition value takes
            // the else branch, listing 16 children, with originSrc and operTmPhsA/B/C in place of
            // operTm.
            if (Edition == EditionEnum.edition1)
            {
                // The availability flags are read from the inherited values at call time, so
                // changing IsExCDC or IsExData later has no effect until InitNodes runs again.
                CdcNamespace.IsUnAvailable = !IsExCDC;
                cdcName.IsUnAvailable = !IsExCDC;
                dataNs.IsUnAvailable = !IsExData;

                Nodes.Add(general);
                Nodes.Add(PhaseA);
                Nodes.Add(PhaseB);
                Nodes.Add(PhaseC);
                Nodes.Add(Neutral);
                Nodes.Add(Quality);
                Nodes.Add(TimeStamp);
                Nodes.Add(operTm);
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

                Nodes.Add(general);
                Nodes.Add(PhaseA);
                Nodes.Add(PhaseB);
                Nodes.Add(PhaseC);
                Nodes.Add(Neutral);
                Nodes.Add(Quality);
                Nodes.Add(TimeStamp);
                Nodes.Add(originSrc);
                Nodes.Add(operTmPhsA);
                Nodes.Add(operTmPhsB);
                Nodes.Add(operTmPhsC);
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

        /// <summary>
        /// Rebuilding here is what makes an edition change swap operTm for originSrc and the
        /// per-phase times, and the reverse.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
            InitNodes();
        }

        #endregion
    }
}
