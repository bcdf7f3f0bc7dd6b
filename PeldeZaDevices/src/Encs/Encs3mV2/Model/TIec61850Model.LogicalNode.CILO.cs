/*
 * Describes the interlocking settings node: it builds three single-point-status children sharing
 * the device model, and publishes two or three of them in Nodes, depending on the
 * corporate-profile flag.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    [DataContract]
    public class TIec61850ModelLN_CILO_Settings : TIec61850ModelCDC_NodeLN
    {
        public TIec61850ModelCDC_SPS_Settings EnaOpn { get; set; }
        public TIec61850ModelCDC_SPS_Settings EnaCls { get; set; }
        public TIec61850ModelCDC_SPS_Settings RelOp { get; set; }

        public TIec61850ModelLN_CILO_Settings(Encs3mV2Model model) : base(model)
        {
            Common = new TIec61850ModelLN_Common_Settings(model) { Name = "Common" };
            EnaOpn = new TIec61850ModelCDC_SPS_Settings(model) { Name = "EnaOpn" };
            EnaCls = new TIec61850ModelCDC_SPS_Settings(model) { Name = "EnaCls" };
            RelOp = new TIec61850ModelCDC_SPS_Settings(model) { Name = "RelOp" };

            Nodes.Add(EnaOpn);
            Nodes.Add(EnaCls);
            // RelOp is always created and reachable through its property, but joins Nodes only
            // when the inherited IsSupportCorporateProfile flag is true, so with the flag off the
            // node lists just EnaOpn and EnaCls.
            if (IsSupportCorporateProfile)
                Nodes.Add(RelOp);
        }
    }
}
