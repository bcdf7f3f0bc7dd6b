/*
 * Builds a measurement node's settings from a Common object and eight children bound to the model:
 * seven use the MV settings type and Imp uses CMV. All eight go into Nodes in declaration order,
 * whatever the edition or profile. ParametersCount is left as the base class holds it.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    [DataContract]
    public class TIec61850ModelLN_MMXN_Settings : TIec61850ModelCDC_NodeLN
    {
        public TIec61850ModelCDC_MV_Settings Amp { get; set; }
        public TIec61850ModelCDC_MV_Settings Vol { get; set; }
        public TIec61850ModelCDC_MV_Settings Watt { get; set; }
        public TIec61850ModelCDC_MV_Settings VolAmpr { get; set; }
        public TIec61850ModelCDC_MV_Settings VolAmp { get; set; }
        public TIec61850ModelCDC_MV_Settings PwrFact { get; set; }
        public TIec61850ModelCDC_CMV_Settings Imp { get; set; }
        public TIec61850ModelCDC_MV_Settings Hz { get; set; }

        public TIec61850ModelLN_MMXN_Settings(Encs3mV2Model model) : base(model)
        {
            // Common goes only to the inherited property; Nodes is not given it here.
            Common = new TIec61850ModelLN_Common_Settings(model) { Name = "Common" };
            Amp = new TIec61850ModelCDC_MV_Settings(model) { Name = "Amp" };
            Vol = new TIec61850ModelCDC_MV_Settings(model) { Name = "Vol" };
            Watt = new TIec61850ModelCDC_MV_Settings(model) { Name = "Watt" };
            VolAmpr = new TIec61850ModelCDC_MV_Settings(model) { Name = "VolAmpr" };
            VolAmp = new TIec61850ModelCDC_MV_Settings(model) { Name = "VolAmp" };
            PwrFact = new TIec61850ModelCDC_MV_Settings(model) { Name = "PwrFact" };
            // Imp is the only child built with the CMV settings type; the other seven use MV.
            Imp = new TIec61850ModelCDC_CMV_Settings(model) { Name = "Imp" };
            Hz = new TIec61850ModelCDC_MV_Settings(model) { Name = "Hz" };

            Nodes.Add(Amp);
            Nodes.Add(Vol);
            Nodes.Add(Watt);
            Nodes.Add(VolAmpr);
            Nodes.Add(VolAmp);
            Nodes.Add(PwrFact);
            Nodes.Add(Imp);
            Nodes.Add(Hz);
        }
    }
}
