/*
 * Models the wye harmonic data object as a tree of child nodes. The constructor creates quality,
 * timestamp, harmonic arrays for phases A, B and C and for neutral, net and residual,
 * configuration attributes including a wye-type angRef, and description and extension strings,
 * then calls Init. InitNodes puts the phase A, B and C arrays, the configuration attributes and
 * the string attributes into Nodes. Under edition1 it also adds q, t and units, and under other
 * editions it leaves those three out. UpdateEditionCurrentNode repeats this build so the list
 * follows the current Edition.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    /// <summary>
    /// Harmonic  value for WYE
    /// </summary>
    public class HarmonicWye : CDC
    {
        #region Nodes
        public override tCDCEnum cdc
        {
            get => tCDCEnum.HWYE ;
        }

        public DA_Quality Quality { get; set; }

        public DA_TimeStamp Timestamp { get; set; }

        public ARRAY PhaseAHarmonics { get; set; }

        public ARRAY PhaseBHarmonics { get; set; }

        public ARRAY PhaseCHarmonics { get; set; }

        public ARRAY neutHar { get; set; }

        public ARRAY netHar { get; set; }

        public ARRAY resHar { get; set; }

        public DA_INT16U numHar { get; set; }

        public DA_INT16U numCyc { get; set; }

        public DA_INT16U evalTm { get; set; }

        public Unit units { get; set; }
        public DA_WYE_angRef angRef { get; set; }
        public DA_INT32U smpRate { get; set; }
        public DA_FLOAT32 frequency { get; set; }
        public DA_hvRef hvRef { get; set; }
        public DA_INT16U RmsCycles { get; set; }
        public DA_VISIBLE_STRING Description { get; set; }

        public DA_UNICODE_STRING DescriptionUnicode { get; set; }


        public DA_VISIBLE_STRING CdcNamespace { get; set; }

        public DA_VISIBLE_STRING cdcName { get; set; }

        public DA_VISIBLE_STRING dataNs { get; set; }
        #endregion
        public HarmonicWye(ModelNode parentNode, string name) : this(parentNode, name, false)
        {
        }
        public HarmonicWye(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false)
        {

        }
        public HarmonicWye(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            // q and t are created for every edition but appear in Nodes only under edition1.
            Quality = new DA_Quality(this, TypeFunctionalConstrain.MX, "q", true);
            Timestamp = new DA_TimeStamp(this, TypeFunctionalConstrain.MX, "t", true);
            // Of the harmonic arrays, only phsAHar gets true as its last argument; the others get
            // false.
            PhaseAHarmonics = new ARRAY(this, TypeFunctionalConstrain.MX, "phsAHar", true);
            PhaseBHarmonics = new ARRAY(this, TypeFunctionalConstrain.MX, "phsBHar", false);
            PhaseCHarmonics = new ARRAY(this, TypeFunctionalConstrain.MX, "phsCHar", false);
            neutHar = new ARRAY(this, TypeFunctionalConstrain.MX, "neutHar", false);
            netHar = new ARRAY(this, TypeFunctionalConstrain.MX, "netHar", false);
            resHar = new ARRAY(this, TypeFunctionalConstrain.MX, "resHar", false);
            numHar = new DA_INT16U(this, TypeFunctionalConstrain.CF, "numHar", true) { dchg = true };
            numCyc = new DA_INT16U(this, TypeFunctionalConstrain.CF, "numCyc", true) { dchg = true };
            evalTm = new DA_INT16U(this, TypeFunctionalConstrain.CF, "evalTm", true) { dchg = true };
            // units is the only configuration attribute here without dchg set.
            units = new Unit(this, TypeFunctionalConstrain.CF, "units") ;
            // This uses the wye angle-reference type, while HDEL and DEL use DA_DEL_angRef.
            angRef = new DA_WYE_angRef(this, TypeFunctionalConstrain.CF, "angRef") { dchg = true };
            smpRate = new DA_INT32U(this, TypeFunctionalConstrain.CF, "smpRate") { dchg = true };
            frequency = new DA_FLOAT32(this, TypeFunctionalConstrain.CF, "frequency", true) { dchg = true };
            hvRef = new DA_hvRef(this, TypeFunctionalConstrain.CF, "hvRef") { dchg = true };
            // The property is named RmsCycles, but the node name in the model is rmsCyc.
            RmsCycles = new DA_INT16U(this, TypeFunctionalConstrain.CF, "rmsCyc") { dchg = true };
            Description = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            DescriptionUnicode = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
            CdcNamespace = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);
            Init();
        }

        public override void InitNodes()
        {
            // The list is cleared before either branch runs, so an edition rebuild starts from an
            // empty list.
            Nodes.Clear();
            // The edition1 list is the other branch's list plus q and t at the front and units
            // between evalTm and angRef.
            if (Edition == EditionEnum.edition1)
            {
                // Both branches set extension availability the same way; the three extension
                // strings are always listed.
                CdcNamespace.IsUnAvailable = !IsExCDC;
                cdcName.IsUnAvailable = !IsExCDC;
                dataNs.IsUnAvailable = !IsExData;

                Nodes.Add(Quality);
                Nodes.Add(Timestamp);
                Nodes.Add(PhaseAHarmonics);
                Nodes.Add(PhaseBHarmonics);
                Nodes.Add(PhaseCHarmonics);
                Nodes.Add(numHar);
                Nodes.Add(numCyc);
                Nodes.Add(evalTm);
                Nodes.Add(units);
                Nodes.Add(angRef);
                Nodes.Add(smpRate);
                Nodes.Add(frequency);
                Nodes.Add(hvRef);
                Nodes.Add(RmsCycles);
                Nodes.Add(Description);
                Nodes.Add(DescriptionUnicode);
                Nodes.Add(CdcNamespace);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
            else
            {
                // Other editions leave out q, t and units and keep the same order for the
                // remaining children.
                CdcNamespace.IsUnAvailable = !IsExCDC;
                cdcName.IsUnAvailable = !IsExCDC;
                dataNs.IsUnAvailable = !IsExData;

                Nodes.Add(PhaseAHarmonics);
                Nodes.Add(PhaseBHarmonics);
                Nodes.Add(PhaseCHarmonics);
                Nodes.Add(numHar);
                Nodes.Add(numCyc);
                Nodes.Add(evalTm);
                Nodes.Add(angRef);
                Nodes.Add(smpRate);
                Nodes.Add(frequency);
                Nodes.Add(hvRef);
                Nodes.Add(RmsCycles);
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
        /// Rebuilds Nodes from the current Edition, so the presence of q, t and units follows
        /// edition changes.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
            InitNodes();
        }
    }
}
