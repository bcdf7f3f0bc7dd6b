/*
 * Models one IEC 61850 complex measured value data object (cdc CMV) as a tree node whose children
 * are attribute objects across the MX, SV, BL, CF, DC and EX functional constraints. The
 * constructor builds all of them, setting dchg, qchg or dupd triggers on the reported and
 * configuration values. It ends with Init, which calls InitNodes. InitNodes clears Nodes and
 * re-adds the attributes valid for the inherited Edition, after setting the namespace attributes'
 * availability from IsExCDC and IsExData. UpdateEditionCurrentNode reruns InitNodes, so the
 * exposed attribute set follows edition changes.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;


namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    public class ComplexMeasuredValue : CDC
    {
        #region properties
        /// <summary>
        /// Always reports CMV, independent of the edition or the flags.
        /// </summary>
        public override tCDCEnum cdc { get { return tCDCEnum.CMV; } }

        public Vector instCVal { get; set; } //MX

        public Vector cVal { get; set; } //MX

        public DA_range range { get; set; } //MX

        public DA_range rangeAng { get; set; } //MX

        public DA_Quality Quality { get; set; } //MX
        public DA_TimeStamp TimeStamp { get; set; } //MX
        public DA_BOOLEAN subEna { get; set; } //SV

        public Vector subCVal { get; set; } //SV

        public DA_Quality subQ { get; set; } //SV
        public DA_VISIBLE_STRING subID { get; set; } //SV
        public DA_BOOLEAN BlockEnabled { get; set; } //BL
        public Unit units { get; set; } //CF
        public DA_INT32U Deadband { get; set; } //CF
        public DA_INT32U AngleDeadband { get; set; } //CF

        public DA_INT32U zeroDb { get; set; } //CF

        public RangeConfig rangeC { get; set; } //CF

        public RangeConfig rangeAngC { get; set; } //CF


        public ScaledValueConfig MagnitudeScaleConfiguration { get; set; } //CF
        public ScaledValueConfig AngleScaleConfiguration { get; set; } //CF
        public DA_CMV_angRef angRef { get; set; } //CF


        public DA_INT32U smpRate { get; set; } //CF

        public DA_VISIBLE_STRING Description { get; set; } //DC
        public DA_UNICODE_STRING DescriptionUnicode { get; set; } //DC
        public DA_VISIBLE_STRING CdcNamespace { get; set; } //EX
        public DA_VISIBLE_STRING cdcName { get; set; } //EX

        public DA_VISIBLE_STRING dataNs { get; set; } //EX

        #endregion

        #region constructors

        /// <summary>
        /// Chains to the full constructor with mandatory and isExLN false; the three-argument form
        /// keeps isExLN false as well.
        /// </summary>
        public ComplexMeasuredValue(ModelNode parentNode, string name)
            : this(parentNode, name, false, false)
        { }
        public ComplexMeasuredValue(ModelNode parentNode, string name, bool mandatory)
            : this(parentNode, name, mandatory, false)
        { }
        /// <summary>
        /// All attributes are created here whether or not the current edition lists them, so
        /// InitNodes can later show or hide them without reconstructing anything.
        /// </summary>
        public ComplexMeasuredValue(ModelNode parentNode, string name, bool mandatory, bool isExLN)
            : base(parentNode, name, mandatory)
        {
            instCVal = new Vector(this, TypeFunctionalConstrain.MX, "instCVal");

            // cVal is the one attribute here that gets both dchg and dupd, so it is marked for
            // value changes and also for updates.
            cVal = new Vector(this, TypeFunctionalConstrain.MX, "cVal", true)
            { dchg = true, dupd = true };

            range = new DA_range(this, TypeFunctionalConstrain.MX, "range")
            { dchg = true };

            // rangeAng, like BlockEnabled, AngleDeadband and rangeAngC, is created for every
            // edition but appears in Nodes only outside edition1.
            rangeAng = new DA_range(this, TypeFunctionalConstrain.MX, "rangeAng")
            { dchg = true };

            Quality = new DA_Quality(this, TypeFunctionalConstrain.MX, "q", true)
            { qchg = true };
            TimeStamp = new DA_TimeStamp(this, TypeFunctionalConstrain.MX, "t", true);
            subEna = new DA_BOOLEAN(this, TypeFunctionalConstrain.SV, "subEna");
            subCVal = new Vector(this, TypeFunctionalConstrain.SV, "subCVal");
            subQ = new DA_Quality(this, TypeFunctionalConstrain.SV, "subQ");
            subID = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.SV, "subID");
            // blkEna is the only BL-constrained attribute in this class, and edition1 never lists
            // it.
            BlockEnabled = new DA_BOOLEAN(this, TypeFunctionalConstrain.BL, "blkEna");

            units = new Unit(this, TypeFunctionalConstrain.CF, "units")
            { dchg = true };

            // Deadband and zeroDb are listed in both editions; AngleDeadband is not listed for
            // edition1.
            Deadband = new DA_INT32U(this, TypeFunctionalConstrain.CF, "db")
            { dchg = true };

            AngleDeadband = new DA_INT32U(this, TypeFunctionalConstrain.CF, "dbAng")
            { dchg = true };
            zeroDb = new DA_INT32U(this, TypeFunctionalConstrain.CF, "zeroDb") //Separate Zero-Sequence Magnitude (Net or Neutral) for 3ph Wyes
            { dchg = true };

            rangeC = new RangeConfig(this, TypeFunctionalConstrain.CF, "rangeC")
            { dchg = true };

            rangeAngC = new RangeConfig(this, TypeFunctionalConstrain.CF, "rangeAngC")
            { dchg = true };

            // Magnitude and angle scaling each have their own ScaledValueConfig under distinct
            // names, and both are listed in every edition.
            MagnitudeScaleConfiguration = new ScaledValueConfig(this, TypeFunctionalConstrain.CF, "magSVC")
            { dchg = true };
            AngleScaleConfiguration = new ScaledValueConfig(this, TypeFunctionalConstrain.CF, "angSVC")
            { dchg = true };
            angRef = new DA_CMV_angRef(this, TypeFunctionalConstrain.CF, "angRef")
            { dchg = true };

            smpRate = new DA_INT32U(this, TypeFunctionalConstrain.CF, "smpRate")
            { dchg = true };

            Description = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            DescriptionUnicode = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");

            CdcNamespace = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            // dataNs is the only EX attribute built with the extra true argument; cdcNs and
            // cdcName omit it.
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);

            // Kept last so that InitNodes finds every property assigned; calling it earlier would
            // dereference null entries.
            Init();
        }
        #endregion

        #region methods



        public override void InitNodes()
        {
            // Clearing first means each call rebuilds the list from scratch rather than appending
            // duplicates.
            Nodes.Clear();

            // edition1 lists 22 children. Every other edition lists 26, adding rangeAng, blkEna,
            // dbAng and rangeAngC, each placed next to its magnitude counterpart.
            if (Edition == EditionEnum.edition1)
            {
                // These assignments are the same in both branches and use the inherited flags as
                // they are at this moment. For example, with IsExCDC false and IsExData true,
                // cdcNs and cdcName are flagged unavailable and dataNs is not.
                CdcNamespace.IsUnAvailable = !IsExCDC;
                cdcName.IsUnAvailable = !IsExCDC;
                dataNs.IsUnAvailable = !IsExData;

                Nodes.Add(instCVal);
                Nodes.Add(cVal);
                Nodes.Add(range);
                Nodes.Add(Quality);
                Nodes.Add(TimeStamp);
                Nodes.Add(subEna);
                Nodes.Add(subCVal);
                Nodes.Add(subQ);
                Nodes.Add(subID);
                Nodes.Add(units);
                Nodes.Add(Deadband);
                Nodes.Add(zeroDb);
                Nodes.Add(rangeC);
                Nodes.Add(MagnitudeScaleConfiguration);
                Nodes.Add(AngleScaleConfiguration);
                Nodes.Add(angRef);
                Nodes.Add(smpRate);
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

                // The order here interleaves the four extra attributes with the shared ones
                // instead of appending them, so the shared attributes sit at different positions
                // than in the edition1 list.
                Nodes.Add(instCVal);
                Nodes.Add(cVal);
                Nodes.Add(range);
                Nodes.Add(rangeAng);
                Nodes.Add(Quality);
                Nodes.Add(TimeStamp);
                Nodes.Add(subEna);
                Nodes.Add(subCVal);
                Nodes.Add(subQ);
                Nodes.Add(subID);
                Nodes.Add(BlockEnabled);
                Nodes.Add(units);
                Nodes.Add(Deadband);
                Nodes.Add(AngleDeadband);
                Nodes.Add(zeroDb);
                Nodes.Add(rangeC);
                Nodes.Add(rangeAngC);
                Nodes.Add(MagnitudeScaleConfiguration);
                Nodes.Add(AngleScaleConfiguration);
                Nodes.Add(angRef);
                Nodes.Add(smpRate);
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
        /// Rebuilds the child list so the four angle and block attributes appear or disappear when
        /// Edition changes.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
            InitNodes();
        }

        #endregion
    }
}
