/*
 * Defines the SEQ common data class as three CMV components, c1, c2 and c3, plus seqT, phsRef and
 * descriptions. Each component is a full CMV node built through CMV's three-argument constructor,
 * so it gets CMV's children without EX extras.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    public class SEQ : CDC
    {
        public override tCDCEnum cdc => tCDCEnum.SEQ;

        public SEQ(ModelNode parentNode, string name) :
           this(parentNode, name, false, false) { }

        public SEQ(ModelNode parentNode, string name, bool mandatory) :
           this(parentNode, name, mandatory, false) { }
        public SEQ(ModelNode parentNode, string name, bool mandatory, bool isExLN) :
           base(parentNode, name, mandatory)
        {
            // The third argument is CMV's mandatory flag, which CMV forwards to its base. Unlike
            // DEL, none of these children has Enable set here.
            Nodes.Add(new CMV(this, "c1", true));
            Nodes.Add(new CMV(this, "c2", true));
            Nodes.Add(new CMV(this, "c3", true));
            Nodes.Add(new DA_seqT(this, TypeFunctionalConstrain.MX, "seqT", true));
            Nodes.Add(new DA_phsRef(this, TypeFunctionalConstrain.CF, "phsRef"));
            Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d"));
            Nodes.Add(new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU"));
            if (isExLN) Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs"));
            if (isExLN) Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName"));
            if (isExLN) Nodes.Add(new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs"));
        }
    }
}
