/*
 * Defines the LPL common data class: the DC strings vendor, swRev, d, dU and configRev, plus EX
 * namespace strings chosen by two flags. isLLN0 makes configRev carry the true argument and adds
 * ldNs. isExLN adds lnNs, cdcNs, cdcName and dataNs.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    public class LPL : CDC
    {
        public override tCDCEnum cdc => tCDCEnum.LPL;

        public LPL(ModelNode parentNode, string name) :
            this(parentNode, name, false) { }

        public LPL(ModelNode parentNode, string name, bool mandatory) :
            this(parentNode, name, mandatory, false, false) { }

        public LPL(ModelNode parentNode, string name, bool mandatory, bool isLLN0) :
          this(parentNode, name, mandatory, isLLN0, false) { }
        public LPL(ModelNode parentNode, string name, bool mandatory, bool isLLN0, bool isExLN) :
           base(parentNode, name, mandatory)
        {
            Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "vendor", true));
            Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "swRev", true));
            Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d", true));
            Nodes.Add(new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU"));
            // The conditional yields true only when isLLN0 is true, so in that case configRev gets
            // the same flag as vendor, swRev and d.
            Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "configRev", isLLN0 ? true : false));
            // The two flags are independent. With both true, the EX children are ldNs, lnNs,
            // cdcNs, cdcName and dataNs, in that order.
            if (isLLN0) Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "ldNs", true));
            if (isExLN) Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "lnNs"));
            if (isExLN) Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs"));
            if (isExLN) Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName"));
            if (isExLN) Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs"));
        }
    }
}
