/*
 * Defines the HDEL common data class. Its constructor adds quality, time stamp and three
 * per-phase-pair ARRAY harmonic attributes under MX. It then adds harmonic configuration under CF,
 * such as numHar, numCyc, evalTm and frequency. It differs from HMV by splitting har into
 * phase-pair arrays and by adding a DA_DEL_angRef angRef.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    /// <summary>
    /// Harmonic delta data class. Only phsABHar is a mandatory harmonic array; the other two phases
    /// are optional.
    /// </summary>
    public class HDEL : CDC
    {
        public override tCDCEnum cdc => tCDCEnum.HDEL;

        public HDEL(ModelNode parentNode, string name) :
           this(parentNode, name, false, false) { }

        public HDEL(ModelNode parentNode, string name, bool mandatory) :
           this(parentNode, name, mandatory, false) { }

        /// <summary>
        /// The two- and three-argument constructors forward false for isExLN, so EX attributes
        /// appear only when a caller passes true explicitly.
        /// </summary>
        public HDEL(ModelNode parentNode, string name, bool mandatory, bool isExLN) :
           base(parentNode, name, mandatory)
        {
            Nodes.Add(new DA_Quality(this, TypeFunctionalConstrain.MX, "q", true));
            Nodes.Add(new DA_TimeStamp(this, TypeFunctionalConstrain.MX, "t", true));
            Nodes.Add(new ARRAY(this, TypeFunctionalConstrain.MX, "phsABHar", true));
            Nodes.Add(new ARRAY(this, TypeFunctionalConstrain.MX, "phsBCHar"));
            Nodes.Add(new ARRAY(this, TypeFunctionalConstrain.MX, "phsCAHar"));
            // Among the CF children, numHar, numCyc, evalTm and frequency carry the trailing true
            // argument; units, angRef, smpRate, hvRef and rmsCyc do not.
            Nodes.Add(new DA_INT16U(this, TypeFunctionalConstrain.CF, "numHar", true));
            Nodes.Add(new DA_INT16U(this, TypeFunctionalConstrain.CF, "numCyc", true));
            Nodes.Add(new DA_INT16U(this, TypeFunctionalConstrain.CF, "evalTm", true));
            Nodes.Add(new Unit(this, TypeFunctionalConstrain.CF, "units"));
            Nodes.Add(new DA_DEL_angRef(this, TypeFunctionalConstrain.CF, "angRef"));
            Nodes.Add(new DA_INT32U(this, TypeFunctionalConstrain.CF, "smpRate"));
            Nodes.Add(new DA_FLOAT32(this, TypeFunctionalConstrain.CF, "frequency", true));
            Nodes.Add(new DA_hvRef(this, TypeFunctionalConstrain.CF, "hvRef"));
            Nodes.Add(new DA_INT16U(this, TypeFunctionalConstrain.CF, "rmsCyc"));
            Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d"));
            Nodes.Add(new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU"));
            if (isExLN) Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs"));
            if (isExLN) Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName"));
            if (isExLN) Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs"));
        }
    }
}
