/*
 * Builds the ZAXN logical-node settings. The constructor creates and names an MV, DPL, ENS, INS,
 * SPS or ASG settings object for each data object, then appends those that apply to Nodes. Edition
 * 1 exposes only the two measurements. Other editions add name, health and operating-time objects,
 * and the corporate profile adds ten status flags and three setting values around the
 * measurements.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    [DataContract]
    public class TIec61850ModelLN_ZAXN_Settings : TIec61850ModelCDC_NodeLN
    {
        /// <summary>
        /// These properties lack DataMember, so the serializer does not write them under this
        /// contract. They give typed access to the same instances placed in Nodes.
        /// </summary>
        public TIec61850ModelCDC_MV_Settings Vol { get; set; }

        public TIec61850ModelCDC_MV_Settings Amp { get; set; }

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

        public TIec61850ModelLN_ZAXN_Settings(Encm3V5Model model) : base(model)
        {
            // Common is assigned but never appended to Nodes here.
            Common = new TIec61850ModelLN_Common_Settings(model) { Name = "Common" };
            Vol = new TIec61850ModelCDC_MV_Settings(model) { Name = "Vol" };
            Amp = new TIec61850ModelCDC_MV_Settings(model) { Name = "Amp" };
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

            // A null Standart counts as Edition 1 and is tested first, so Edition is not read on
            // null. In that case only Vol and Amp are appended, giving two children.
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == (int)Iec61850EditionEnum.Edition_1)
            {
                Nodes.Add(Vol);
                Nodes.Add(Amp);
            }
            else
            {
                // Without the corporate profile this branch yields five children: EEName,
                // EEHealth, OpTmh, Vol and Amp. With it, ten SPS flags go before Vol and three ASG
                // values after Amp, giving 18 in all.
                Nodes.Add(EEName);
                Nodes.Add(EEHealth);
                Nodes.Add(OpTmh);
                // IsSupportCorporateProfile is read twice during construction. It decides
                // membership only at this point, so later changes do not rebuild Nodes.
                if (IsSupportCorporateProfile)
                {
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
                // Vol and Amp are the same instances the Edition 1 branch uses. The order in Nodes
                // follows these Add calls, so moving a line reorders the children.
                Nodes.Add(Vol);
                Nodes.Add(Amp);
                if (IsSupportCorporateProfile)
                {
                    Nodes.Add(VolHiVal);
                    Nodes.Add(VolLoVal);
                    Nodes.Add(PulsVal);
                }
            }
        }
    }
}
