/*
 * Builds the ZBAT logical-node settings. Each data object gets a named settings object of the
 * matching kind, and the edition and corporate-profile checks choose which of them go into Nodes
 * and in what order. Edition 2 keeps all nine Edition 1 objects and adds name, health and
 * operating time. The profile adds four failure flags and two charging currents.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    [DataContract]
    public class TIec61850ModelLN_ZBAT_Settings : TIec61850ModelCDC_NodeLN
    {
        /// <summary>
        /// There is no DataMember on these properties, so this contract leaves them out of
        /// serialization.
        /// </summary>
        public TIec61850ModelCDC_MV_Settings Vol { get; set; }

        public TIec61850ModelCDC_MV_Settings VolChgRte { get; set; }

        public TIec61850ModelCDC_MV_Settings Amp { get; set; }

        public TIec61850ModelCDC_SPC_Settings BatTest { get; set; }

        public TIec61850ModelCDC_SPS_Settings TestRsl { get; set; }

        public TIec61850ModelCDC_SPS_Settings BatHi { get; set; }

        public TIec61850ModelCDC_SPS_Settings BatLo { get; set; }

        public TIec61850ModelCDC_ASG_Settings LoBatVal { get; set; }

        public TIec61850ModelCDC_ASG_Settings HiBatVal { get; set; }

        public TIec61850ModelCDC_DPL_Settings EEName { get; set; }

        public TIec61850ModelCDC_ENS_Settings EEHealth { get; set; }

        public TIec61850ModelCDC_INS_Settings OpTmh { get; set; }

        public TIec61850ModelCDC_SPS_Settings BatFail { get; set; }

        public TIec61850ModelCDC_SPS_Settings ChrgSupFail { get; set; }

        public TIec61850ModelCDC_SPS_Settings ChrgFail { get; set; }

        public TIec61850ModelCDC_SPS_Settings DevFail { get; set; }

        public TIec61850ModelCDC_MV_Settings BatChrgCur { get; set; }

        public TIec61850ModelCDC_MV_Settings ChrgCur { get; set; }

        public TIec61850ModelLN_ZBAT_Settings(Encm3V5Model model) : base(model)
        {
            // Common is created but appended to Nodes in neither branch.
            Common = new TIec61850ModelLN_Common_Settings(model) { Name = "Common" };
            Vol = new TIec61850ModelCDC_MV_Settings(model) { Name = "Vol" };
            VolChgRte = new TIec61850ModelCDC_MV_Settings(model) { Name = "VolChgRte" };
            Amp = new TIec61850ModelCDC_MV_Settings(model) { Name = "Amp" };
            BatTest = new TIec61850ModelCDC_SPC_Settings(model) { Name = "BatTest" };
            TestRsl = new TIec61850ModelCDC_SPS_Settings(model) { Name = "TestRsl" };
            BatHi = new TIec61850ModelCDC_SPS_Settings(model) { Name = "BatHi" };
            BatLo = new TIec61850ModelCDC_SPS_Settings(model) { Name = "BatLo" };
            LoBatVal = new TIec61850ModelCDC_ASG_Settings(model) { Name = "LoBatVal" };
            HiBatVal = new TIec61850ModelCDC_ASG_Settings(model) { Name = "HiBatVal" };
            EEName = new TIec61850ModelCDC_DPL_Settings(model) { Name = "EEName" };
            EEHealth = new TIec61850ModelCDC_ENS_Settings(model) { Name = "EEHealth" };
            OpTmh = new TIec61850ModelCDC_INS_Settings(model) { Name = "OpTmh" };
            BatFail = new TIec61850ModelCDC_SPS_Settings(model) { Name = "BatFail" };
            ChrgSupFail = new TIec61850ModelCDC_SPS_Settings(model) { Name = "ChrgSupFail" };
            ChrgFail = new TIec61850ModelCDC_SPS_Settings(model) { Name = "ChrgFail" };
            DevFail = new TIec61850ModelCDC_SPS_Settings(model) { Name = "DevFail" };
            BatChrgCur = new TIec61850ModelCDC_MV_Settings(model) { Name = "BatChrgCur" };
            ChrgCur = new TIec61850ModelCDC_MV_Settings(model) { Name = "ChrgCur" };

            // A null Standart is checked first and treated as Edition 1. Any Edition other than
            // Edition_1 takes the second branch.
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == (int)Iec61850EditionEnum.Edition_1)
            {
                // Edition 1 order is three MV measurements, the BatTest control, three SPS
                // indications, then the two ASG thresholds, giving nine children.
                Nodes.Add(Vol);
                Nodes.Add(VolChgRte);
                Nodes.Add(Amp);
                Nodes.Add(BatTest);
                Nodes.Add(TestRsl);
                Nodes.Add(BatHi);
                Nodes.Add(BatLo);
                Nodes.Add(LoBatVal);
                Nodes.Add(HiBatVal);
            }
            else
            {
                // Edition 2 yields 12 children, or 18 with IsSupportCorporateProfile, where the
                // four failure flags follow BatLo and the two current measurements follow Amp.
                // Example: without the profile, Nodes holds EEName, EEHealth, OpTmh, TestRsl,
                // BatHi, BatLo, Vol, VolChgRte, Amp, BatTest, LoBatVal and HiBatVal.
                Nodes.Add(EEName);
                Nodes.Add(EEHealth);
                Nodes.Add(OpTmh);
                Nodes.Add(TestRsl);
                Nodes.Add(BatHi);
                Nodes.Add(BatLo);
                if (IsSupportCorporateProfile)
                {
                    Nodes.Add(BatFail);
                    Nodes.Add(ChrgSupFail);
                    Nodes.Add(ChrgFail);
                    Nodes.Add(DevFail);
                }
                Nodes.Add(Vol);
                Nodes.Add(VolChgRte);
                Nodes.Add(Amp);
                if (IsSupportCorporateProfile)
                {
                    Nodes.Add(BatChrgCur);
                    Nodes.Add(ChrgCur);
                }
                // BatTest moves from fourth place in Edition 1 to a spot after the measurements
                // here. An index into Nodes therefore points at different objects depending on the
                // edition.
                Nodes.Add(BatTest);
                Nodes.Add(LoBatVal);
                Nodes.Add(HiBatVal);
            }
        }
    }
}
