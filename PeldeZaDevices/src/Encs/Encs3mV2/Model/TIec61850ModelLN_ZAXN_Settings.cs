/*
 * Builds the ZAXN logical-node settings. The constructor creates all measured-value, status and
 * setting children with their names. It then fills the inherited Nodes list according to
 * model.Iec61850.Standart. A null standard or edition 1.0 yields just Vol and Amp. Any other
 * edition yields EEName, EEHealth, OpTmh, Vol and Amp. When IsSupportCorporateProfile is also set,
 * ten status children go before Vol and three setting children after Amp, giving eighteen in all.
 */
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model {

    [DataContract]
    public class TIec61850ModelLN_ZAXN_Settings : TIec61850ModelCDC_NodeLN {

        #region MODEL_NODES
        /// <summary>
        /// These properties have no DataMember, so they are not serialized directly; a child shows
        /// up in serialized data only if it was added to Nodes.
        /// </summary>
        public TIec61850ModelCDC_MV_Settings Vol { get; set; }
        public TIec61850ModelCDC_MV_Settings Amp { get; set; }

        //ed2.0
        public TIec61850ModelCDC_DPL_Settings EEName { get; set; }
        public TIec61850ModelCDC_ENS_Settings EEHealth { get; set; }
        public TIec61850ModelCDC_INS_Settings OpTmh { get; set; }
        public TIec61850ModelCDC_SPS_Settings VolLoss { get; set; }
        public TIec61850ModelCDC_SPS_Settings VolHi { get; set; }
        public TIec61850ModelCDC_SPS_Settings VolLo { get; set; }
        public TIec61850ModelCDC_SPS_Settings PulsHi { get; set; }
        public TIec61850ModelCDC_SPS_Settings InsWarn { get; set; }
        public TIec61850ModelCDC_SPS_Settings InsAlm { get; set; }
        public TIec61850ModelCDC_SPS_Settings InsSupFail { get; set; }
        public TIec61850ModelCDC_SPS_Settings Alm { get; set; }
        public TIec61850ModelCDC_SPS_Settings DistAlm { get; set; }
        public TIec61850ModelCDC_SPS_Settings FedFail1 { get; set; }        
        public TIec61850ModelCDC_ASG_Settings VolHiVal { get; set; }
        public TIec61850ModelCDC_ASG_Settings VolLoVal { get; set; }
        public TIec61850ModelCDC_ASG_Settings PulsVal { get; set; }
        #endregion

        #region CONSTRUCTOR

        /// <summary>
        /// model and model.Iec61850 are dereferenced without checks below, so neither may be null.
        /// </summary>
        public TIec61850ModelLN_ZAXN_Settings(Encs3mV2Model model) : base(model) {

            // Common gets a name but is not included in Nodes.
            Common = new TIec61850ModelLN_Common_Settings(model) { Name = "Common" };

            Vol = new TIec61850ModelCDC_MV_Settings(model) { Name = "Vol" };
            Amp = new TIec61850ModelCDC_MV_Settings(model) { Name = "Amp" };

            //ed2.0
            EEName = new TIec61850ModelCDC_DPL_Settings(model) { Name = "EEName" };
            EEHealth = new TIec61850ModelCDC_ENS_Settings(model) { Name = "EEHealth" };
            OpTmh = new TIec61850ModelCDC_INS_Settings(model) { Name = "OpTmh" };
            VolLoss = new TIec61850ModelCDC_SPS_Settings(model) { Name = "VolLoss" };
            VolHi = new TIec61850ModelCDC_SPS_Settings(model) { Name = "VolHi" };
            VolLo = new TIec61850ModelCDC_SPS_Settings(model) { Name = "VolLo" };
            PulsHi = new TIec61850ModelCDC_SPS_Settings(model) { Name = "PulsHi" };
            InsWarn = new TIec61850ModelCDC_SPS_Settings(model) { Name = "InsWarn" };
            InsAlm = new TIec61850ModelCDC_SPS_Settings(model) { Name = "InsAlm" };
            InsSupFail = new TIec61850ModelCDC_SPS_Settings(model) { Name = "InsSupFail" };
            Alm = new TIec61850ModelCDC_SPS_Settings(model) { Name = "Alm" };
            DistAlm = new TIec61850ModelCDC_SPS_Settings(model) { Name = "DistAlm" };
            FedFail1 = new TIec61850ModelCDC_SPS_Settings(model) { Name = "FedFail1" };            
            VolHiVal = new TIec61850ModelCDC_ASG_Settings(model) { Name = "VolHiVal" };
            VolLoVal = new TIec61850ModelCDC_ASG_Settings(model) { Name = "VolLoVal" };
            PulsVal = new TIec61850ModelCDC_ASG_Settings(model) { Name = "PulsVal" };


            // Standart being null counts as edition 1.0, giving a two-child list.
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == IEDEdition.ED1_0) {
                Nodes.Add(Vol);
                Nodes.Add(Amp);
            }
            else {

                //ed2.0
                Nodes.Add(EEName);
                Nodes.Add(EEHealth);
                Nodes.Add(OpTmh);
                
                // The ten alarm and status children are added only for the corporate profile,
                // between OpTmh and Vol. Without the profile, Vol directly follows OpTmh.
                if (IsSupportCorporateProfile) {
                    Nodes.Add(VolLoss);
                    Nodes.Add(VolHi);
                    Nodes.Add(VolLo);
                    Nodes.Add(PulsHi);
                    Nodes.Add(InsWarn);
                    Nodes.Add(InsAlm);
                    Nodes.Add(InsSupFail);
                    Nodes.Add(Alm);
                    Nodes.Add(DistAlm);
                    Nodes.Add(FedFail1);                    
                }
                // Vol and Amp are added in both editions. Under edition 2.0 they sit after the
                // status children instead of at the start.
                Nodes.Add(Vol);
                Nodes.Add(Amp);
                // The three ASG setting children exist in Nodes only for the corporate profile and
                // always come last.
                if (IsSupportCorporateProfile) {
                    Nodes.Add(VolHiVal);
                    Nodes.Add(VolLoVal);
                    Nodes.Add(PulsVal);
                }
            }

        }

        #endregion
    }
}
