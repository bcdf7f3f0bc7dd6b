/*
 * Defines the HMV common data class. It holds a single har ARRAY under MX with its quality and
 * time stamp, the CF attributes that configure harmonic evaluation, and DC descriptions, plus EX
 * extras when isExLN is true. Constructors with fewer arguments chain to the four-argument one,
 * passing false for each omitted flag.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    public class HMV : CDC
    {
        public override tCDCEnum cdc => tCDCEnum.HMV;

        public HMV(ModelNode parentNode, string name) :
           this(parentNode, name, false, false) { }

        public HMV(ModelNode parentNode, string name, bool mandatory) :
           this(parentNode, name, mandatory, false) { }
        public HMV(ModelNode parentNode, string name, bool mandatory, bool isExLN) :
           base(parentNode, name, mandatory)
        {
            Nodes.Add(new DA_Quality(this, TypeFunctionalConstrain.MX, "q", true));
            Nodes.Add(new DA_TimeStamp(this, TypeFunctionalConstrain.MX, "t", true));
            // har is the one measured array, and unlike HDEL and HWYE there is no angRef among the
            // CF children.
            Nodes.Add(new ARRAY(this, TypeFunctionalConstrain.MX, "har", true));
            Nodes.Add(new DA_INT16U(this, TypeFunctionalConstrain.CF, "numHar", true));
            Nodes.Add(new DA_INT16U(this, TypeFunctionalConstrain.CF, "numCyc", true));
            Nodes.Add(new DA_INT16U(this, TypeFunctionalConstrain.CF, "evalTm", true));
            Nodes.Add(new Unit(this, TypeFunctionalConstrain.CF, "units"));
            Nodes.Add(new DA_INT32U(this, TypeFunctionalConstrain.CF, "smpRate"));
            Nodes.Add(new DA_FLOAT32(this, TypeFunctionalConstrain.CF, "frequency", true));
            Nodes.Add(new DA_hvRef(this, TypeFunctionalConstrain.CF, "hvRef"));
            Nodes.Add(new DA_INT16U(this, TypeFunctionalConstrain.CF, "rmsCyc"));
            Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d"));
            Nodes.Add(new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU"));
            // cdcNs, cdcName and dataNs are appended after dU only when isExLN is true.
            if (isExLN) Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs"));
            if (isExLN) Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName"));
            if (isExLN) Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs"));
        }
    }
}
