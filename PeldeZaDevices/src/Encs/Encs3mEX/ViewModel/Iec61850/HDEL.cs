/*
 * Models the delta harmonic data object as a tree of child nodes. The constructor creates quality
 * and timestamp, three phase-to-phase harmonic arrays, configuration attributes such as numHar,
 * numCyc, evalTm, angRef, smpRate, frequency and hvRef, and description and extension strings,
 * then calls Init to build Nodes. The list depends on the inherited Edition: for edition1 it also
 * holds q, t and units, and for other editions those three are left out. UpdateEditionCurrentNode
 * reruns the same build, so changing the edition changes the child list.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    /// <summary>
    /// Harmonic  value for delta
    /// </summary>
    public class HDEL : CDC
    {
        #region Nodes
        public override tCDCEnum cdc
        {
            get => tCDCEnum.HDEL;
        }

        public DA_Quality Quality { get; set; }

        public DA_TimeStamp Timestamp { get; set; }

        public ARRAY PhaseABHarmonics { get; set; }

        public ARRAY PhaseBCHarmonics { get; set; }

        public ARRAY PhaseCAHarmonics { get; set; }

        public DA_INT16U numHar { get; set; }

        public DA_INT16U numCyc { get; set; }

        public DA_INT16U evalTm { get; set; }

        public Unit units { get; set; }
        public DA_DEL_angRef angRef { get; set; }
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
        public HDEL(ModelNode parentNode, string name) : this(parentNode, name, false)
        {
        }
        public HDEL(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false)
        {

        }
        public HDEL(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            // q and t are created for every edition but appear in Nodes only under edition1.
            Quality = new DA_Quality(this, TypeFunctionalConstrain.MX, "q", true);
            Timestamp = new DA_TimeStamp(this, TypeFunctionalConstrain.MX, "t", true);
            PhaseABHarmonics = new ARRAY(this, TypeFunctionalConstrain.MX, "phsABHar", true);
            PhaseBCHarmonics = new ARRAY(this, TypeFunctionalConstrain.MX, "phsBCHar", false);
            PhaseCAHarmonics = new ARRAY(this, TypeFunctionalConstrain.MX, "phsCAHar", false);
            // These are configuration (CF) attributes; every one of them except units has dchg
            // set.
            numHar = new DA_INT16U(this, TypeFunctionalConstrain.CF, "numHar", true) { dchg = true };
            numCyc = new DA_INT16U(this, TypeFunctionalConstrain.CF, "numCyc", true) { dchg = true };
            evalTm = new DA_INT16U(this, TypeFunctionalConstrain.CF, "evalTm", true) { dchg = true };
            units = new Unit(this, TypeFunctionalConstrain.CF, "units");
            angRef = new DA_DEL_angRef(this, TypeFunctionalConstrain.CF, "angRef") { dchg = true };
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
            // The list is cleared before either branch runs, so a rebuild after an edition change
            // leaves no stale or duplicate children.
            Nodes.Clear();
            // The edition1 list has the same children as the other branch plus q and t at the
            // front and units between evalTm and angRef.
            if (Edition == EditionEnum.edition1)
            {
                // Both branches set extension availability the same way; the extension strings are
                // listed whether or not they are available.
                CdcNamespace.IsUnAvailable = !IsExCDC;
                cdcName.IsUnAvailable = !IsExCDC;
                dataNs.IsUnAvailable = !IsExData;
                Nodes.Add(Quality);
                Nodes.Add(Timestamp);
                Nodes.Add(PhaseABHarmonics);
                Nodes.Add(PhaseBCHarmonics);
                Nodes.Add(PhaseCAHarmonics);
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
                Nodes.Add(PhaseABHarmonics);
                Nodes.Add(PhaseBCHarmonics);
                Nodes.Add(PhaseCAHarmonics);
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
        /// Rebuilds Nodes so the children match the current Edition; Init does the same during
        /// construction.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
            InitNodes();
        }
    }
}
