/*
 * Defines the HWYE common data class for the model tree. Under MX it adds per-phase harmonic ARRAY
 * attributes for phases A, B, C, neutral, net and residual, together with quality and time stamp.
 * It then adds harmonic configuration under CF and descriptions under DC. It mirrors HDEL and HMV
 * but uses DA_WYE_angRef for angRef, and EX extras are added only when isExLN is true.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    public class HWYE : CDC
    {
        public override tCDCEnum cdc => tCDCEnum.HWYE;

        public HWYE(ModelNode parentNode, string name) :
           this(parentNode, name, false, false) { }

        public HWYE(ModelNode parentNode, string name, bool mandatory) :
           this(parentNode, name, mandatory, false) { }

        /// <summary>
        /// Without isExLN the node gets 19 children; with it, 22.
        /// </summary>
        public HWYE(ModelNode parentNode, string name, bool mandatory, bool isExLN) :
           base(parentNode, name, mandatory)
        {
            // q and t use the same DA_Quality and DA_TimeStamp types
            // used by HDEL and HMV.
            Nodes.Add(new DA_Quality(this, TypeFunctionalConstrain.MX, "q", true));
            Nodes.Add(new DA_TimeStamp(this, TypeFunctionalConstrain.MX, "t", true));
            // phsAHar is the only harmonic array built with the trailing true argument; the other
            // five arrays are not.
            Nodes.Add(new ARRAY(this, TypeFunctionalConstrain.MX, "phsAHar", true));
            Nodes.Add(new ARRAY(this, TypeFunctionalConstrain.MX, "phsBHar"));
            Nodes.Add(new ARRAY(this, TypeFunctionalConstrain.MX, "phsCHar"));
            Nodes.Add(new ARRAY(this, TypeFunctionalConstrain.MX, "neutHar"));
            Nodes.Add(new ARRAY(this, TypeFunctionalConstrain.MX, "netHar"));
            Nodes.Add(new ARRAY(this, TypeFunctionalConstrain.MX, "resHar"));
            // As in HDEL and HMV, numHar, numCyc, evalTm and frequency are the CF children given
            // the trailing true argument.
            Nodes.Add(new DA_INT16U(this, TypeFunctionalConstrain.CF, "numHar", true));
            Nodes.Add(new DA_INT16U(this, TypeFunctionalConstrain.CF, "numCyc", true));
            Nodes.Add(new DA_INT16U(this, TypeFunctionalConstrain.CF, "evalTm", true));
            Nodes.Add(new Unit(this, TypeFunctionalConstrain.CF, "units"));
            Nodes.Add(new DA_WYE_angRef(this, TypeFunctionalConstrain.CF, "angRef"));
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
