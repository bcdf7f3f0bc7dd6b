/*
 * Models the single harmonic-value data object, which has one harmonic array instead of per-phase
 * arrays. The constructor creates quality, timestamp, the har array, configuration attributes
 * (numHar, numCyc, evalTm, units, smpRate, frequency, hvRef, rmsCyc) and description and extension
 * strings, then calls Init to build Nodes. For edition1 the list holds q, t and units; for other
 * editions those three are left out. UpdateEditionCurrentNode rebuilds the list whenever the
 * edition changes, and this class has no angRef child.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    /// <summary>
    /// Harmonic  value for WYE and Delta
    /// </summary>
    public class HarmonicMeasuredValue : CDC
    {
        #region Nodes
        public override tCDCEnum cdc
        {
            get => tCDCEnum.HMV;
        }
        public DA_Quality Quality { get; set; }

        public DA_TimeStamp Timestamp { get; set; }

        public ARRAY Harmonics { get; set; }

        public DA_INT16U numHar { get; set; }

        public DA_INT16U numCyc { get; set; }

        public DA_INT16U evalTm { get; set; }

        public Unit units { get; set; }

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
        public HarmonicMeasuredValue(ModelNode parentNode, string name) : this(parentNode, name, false)
        {
        }
        public HarmonicMeasuredValue(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false)
        {

        }
        public HarmonicMeasuredValue(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            // q and t are created for every edition but appear in Nodes only under edition1.
            Quality = new DA_Quality(this, TypeFunctionalConstrain.MX, "q", true);
            Timestamp = new DA_TimeStamp(this, TypeFunctionalConstrain.MX, "t", true);
            Harmonics = new ARRAY(this, TypeFunctionalConstrain.MX, "har", true);
            numHar = new DA_INT16U(this, TypeFunctionalConstrain.CF, "numHar", true) { dchg = true };
            numCyc = new DA_INT16U(this, TypeFunctionalConstrain.CF, "numCyc", true) { dchg = true };
            evalTm = new DA_INT16U(this, TypeFunctionalConstrain.CF, "evalTm", true) { dchg = true };
            // Here units has dchg set, unlike the units attribute in HDEL and HarmonicWye.
            units = new Unit(this, TypeFunctionalConstrain.CF, "units") { dchg = true };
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
            // The list is cleared before either branch runs, so calling InitNodes again does not
            // duplicate children.
            Nodes.Clear();
            // The edition1 list is the other branch's list plus q and t at the front and units
            // after evalTm.
            if (Edition == EditionEnum.edition1)
            {
                // Both branches set extension availability the same way; the extension strings are
                // added to Nodes even when they are unavailable.
                CdcNamespace.IsUnAvailable = !IsExCDC;
                cdcName.IsUnAvailable = !IsExCDC;
                dataNs.IsUnAvailable = !IsExData;

                Nodes.Add(Quality);
                Nodes.Add(Timestamp);
                Nodes.Add(Harmonics);
                Nodes.Add(numHar);
                Nodes.Add(numCyc);
                Nodes.Add(evalTm);
                Nodes.Add(units);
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
                // Other editions leave out q, t and units and keep the relative order of the
                // remaining children.
                CdcNamespace.IsUnAvailable = !IsExCDC;
                cdcName.IsUnAvailable = !IsExCDC;
                dataNs.IsUnAvailable = !IsExData;

                Nodes.Add(Harmonics);
                Nodes.Add(numHar);
                Nodes.Add(numCyc);
                Nodes.Add(evalTm);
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
        /// Rebuilds Nodes from the current Edition, so an edition switch adds or removes q, t and
        /// units.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
            InitNodes();
        }
    }
}
