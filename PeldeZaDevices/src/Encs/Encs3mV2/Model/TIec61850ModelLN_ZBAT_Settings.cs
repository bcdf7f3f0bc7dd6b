/*
 * Builds the ZBAT logical-node settings. The constructor creates every child with its name and
 * then fills the inherited Nodes list by edition. A null model.Iec61850.Standart or edition 1.0
 * gives nine children, measured values first. Any other edition gives twelve, with EEName,
 * EEHealth and OpTmh in front and the statuses ahead of the measured values. When
 * IsSupportCorporateProfile is set, edition 2.0 gets six more children: four failure statuses
 * after BatLo and two currents after Amp, for eighteen.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model {

    [DataContract]
    public class TIec61850ModelLN_ZBAT_Settings : TIec61850ModelCDC_NodeLN {

        #region MODEL_NODES
        /// <summary>
        /// None of these properties is a DataMember, so only what is added to Nodes is serialized.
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

        //ed2.0
        public TIec61850ModelCDC_DPL_Settings EEName { get; set; }
        public TIec61850ModelCDC_ENS_Settings EEHealth { get; set; }
        public TIec61850ModelCDC_INS_Settings OpTmh { get; set; }
        public TIec61850ModelCDC_SPS_Settings BatFail { get; set; }
        public TIec61850ModelCDC_SPS_Settings ChrgSupFail { get; set; }
        public TIec61850ModelCDC_SPS_Settings ChrgFail { get; set; }
        public TIec61850ModelCDC_SPS_Settings DevFail { get; set; }
        public TIec61850ModelCDC_MV_Settings BatChrgCur { get; set; }
        public TIec61850ModelCDC_MV_Settings ChrgCur { get; set; }
        #endregion

        #region CONSTRUCTOR

        /// <summary>
        /// Requires model and model.Iec61850 to be non-null, since the edition test reads
        /// model.Iec61850.Standart directly.
        /// </summary>
        public TIec61850ModelLN_ZBAT_Settings(Encs3mV2Model model) : base(model) {

            // Common is named but not added to Nodes.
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

            //ed2.0
            EEName = new TIec61850ModelCDC_DPL_Settings(model) { Name = "EEName" };
            EEHealth = new TIec61850ModelCDC_ENS_Settings(model) { Name = "EEHealth" };
            OpTmh = new TIec61850ModelCDC_INS_Settings(model) { Name = "OpTmh" };
            BatFail = new TIec61850ModelCDC_SPS_Settings(model) { Name = "BatFail" };
            ChrgSupFail = new TIec61850ModelCDC_SPS_Settings(model) { Name = "ChrgSupFail" };
            ChrgFail = new TIec61850ModelCDC_SPS_Settings(model) { Name = "ChrgFail" };
            DevFail = new TIec61850ModelCDC_SPS_Settings(model) { Name = "DevFail" };
            BatChrgCur = new TIec61850ModelCDC_MV_Settings(model) { Name = "BatChrgCur" };
            ChrgCur = new TIec61850ModelCDC_MV_Settings(model) { Name = "ChrgCur" };


            // A null Standart selects this edition 1.0 branch.
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == IEDEdition.ED1_0) {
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
            else {

                //ed2.0
                Nodes.Add(EEName);
                Nodes.Add(EEHealth);
                Nodes.Add(OpTmh);
                // In edition 2.0, TestRsl, BatHi and BatLo are moved ahead of Vol, VolChgRte and
                // Amp. BatTest moves behind them, next to the two ASG limits. Under edition 1.0 it
                // comes right after Amp.
                Nodes.Add(TestRsl);
                Nodes.Add(BatHi);
                Nodes.Add(BatLo);
                // The four failure statuses are added only for the corporate profile. They go
                // after BatLo and before Vol.
                if (IsSupportCorporateProfile) {
                    Nodes.Add(BatFail);
                    Nodes.Add(ChrgSupFail);
                    Nodes.Add(ChrgFail);
                    Nodes.Add(DevFail);
                }
                Nodes.Add(Vol);
                Nodes.Add(VolChgRte);
                Nodes.Add(Amp);
                // BatChrgCur and ChrgCur follow Amp only under the corporate profile. Otherwise
                // BatTest directly follows Amp.
                if (IsSupportCorporateProfile) {
                    Nodes.Add(BatChrgCur);
                    Nodes.Add(ChrgCur);
                }
                // BatTest, LoBatVal and HiBatVal end the edition 2.0 list whether or not the
                // profile is set.
                Nodes.Add(BatTest);
                Nodes.Add(LoBatVal);
                Nodes.Add(HiBatVal);
            }

        }

        #endregion
    }
}
