/*
 * Builds the children of a battery logical node from the device model. The constructor creates
 * every data object settings object with its name, then chooses which of them enter the inherited
 * Nodes list and in what order. The choice depends on the model's IEC 61850 edition and, for later
 * editions, on whether the device version supports the corporate profile. Unlike the switchgear
 * nodes, no object here has an edition-specific duplicate, so each data object keeps one settings
 * instance for all editions.
 */
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [System.Runtime.Serialization.DataContract]
    public class TIec61850ModelLN_ZBAT_Settings : TIec61850ModelCDC_NodeLN
    {
        /// <summary>
        /// No property is a data member, so each is serialized only if it was added to Nodes.
        /// </summary>
        public TIec61850ModelCDC_MV_Settings Vol { set; get; }
        public TIec61850ModelCDC_MV_Settings VolChgRte { set; get; }
        public TIec61850ModelCDC_MV_Settings Amp { set; get; }
        public TIec61850ModelCDC_SPC_Settings BatTest { set; get; }
        public TIec61850ModelCDC_SPS_Settings TestRsl { set; get; }
        public TIec61850ModelCDC_SPS_Settings BatHi { set; get; }
        public TIec61850ModelCDC_SPS_Settings BatLo { set; get; }
        public TIec61850ModelCDC_ASG_Settings LoBatVal { set; get; }
        public TIec61850ModelCDC_ASG_Settings HiBatVal { set; get; }
        public TIec61850ModelCDC_DPL_Settings EEName { set; get; }
        public TIec61850ModelCDC_ENS_Settings EEHealth { set; get; }
        public TIec61850ModelCDC_INS_Settings OpTmh { set; get; }
        public TIec61850ModelCDC_SPS_Settings BatFail { set; get; }
        public TIec61850ModelCDC_SPS_Settings ChrgSupFail { set; get; }
        public TIec61850ModelCDC_SPS_Settings ChrgFail { set; get; }
        public TIec61850ModelCDC_SPS_Settings DevFail { set; get; }
        public TIec61850ModelCDC_MV_Settings BatChrgCur { set; get; }
        public TIec61850ModelCDC_MV_Settings ChrgCur { set; get; }

        public TIec61850ModelLN_ZBAT_Settings(Encs3mEXModel model) : base(model)
        {
            // Common is assigned but added to Nodes in neither branch.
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

            // A null Standart counts as edition 1. That branch yields 9 children, Vol through
            // HiBatVal, and leaves the EEName, EEHealth, OpTmh, failure and charge-current objects
            // unused.
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition==Iec61850EditionEnum.Edition_1)
            {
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
                // Later editions reorder the same 9 edition 1 objects and add EEName, EEHealth and
                // OpTmh, for 12 children. The corporate profile adds 6 more for a total of 18:
                // four failure flags after BatLo and two charge currents after Amp.
                Nodes.Add(EEName);
                Nodes.Add(EEHealth);
                Nodes.Add(OpTmh);
                Nodes.Add(TestRsl);
                Nodes.Add(BatHi);
                Nodes.Add(BatLo);
                // Two separate profile checks keep each group of extras at its own position.
                // Removing one would shift the failure flags or the charge currents to a different
                // place in the list.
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
                Nodes.Add(BatTest);
                Nodes.Add(LoBatVal);
                Nodes.Add(HiBatVal);
            }
        }
    }
}
