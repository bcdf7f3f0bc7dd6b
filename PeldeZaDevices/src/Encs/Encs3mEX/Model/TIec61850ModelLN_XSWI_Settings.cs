/*
 * Builds the children of a switch logical node from the device model. The constructor creates
 * every data object settings object with its name, then adds a subset to the inherited Nodes list.
 * The subset depends on the model's IEC 61850 edition and, for later editions, on whether the
 * device version supports the corporate profile. Objects not added remain reachable through their
 * properties only.
 */
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [System.Runtime.Serialization.DataContract]
    public class TIec61850ModelLN_XSWI_Settings : TIec61850ModelCDC_NodeLN
    {
        /// <summary>
        /// These properties carry no DataMember attribute, so they are serialized only through the
        /// inherited Nodes list.
        /// </summary>
        public TIec61850ModelCDC_DPC_Settings Pos { set; get; }
        public TIec61850ModelCDC_SPC_Settings BlkOpn { set; get; }
        public TIec61850ModelCDC_SPC_Settings BlkCls { set; get; }
        public TIec61850ModelCDC_SPC_Settings ChaMotEna { set; get; }
        public TIec61850ModelCDC_INS_Settings SwTyp { set; get; }
        public TIec61850ModelCDC_INS_Settings SwOpCap { set; get; }
        public TIec61850ModelCDC_INS_Settings MaxOpCap { set; get; }
        public TIec61850ModelCDC_DPL_Settings EEName { set; get; }
        public TIec61850ModelCDC_ENS_Settings EEHealth { set; get; }
        public TIec61850ModelCDC_SPS_Settings LocKey { set; get; }
        public TIec61850ModelCDC_SPS_Settings Loc { set; get; }
        public TIec61850ModelCDC_INS_Settings OpCnt { set; get; }
        public TIec61850ModelCDC_ENS_Settings SwTyp_ed2_0 { set; get; }
        public TIec61850ModelCDC_ENS_Settings SwOpCap_ed2_0 { set; get; }
        public TIec61850ModelCDC_SPS_Settings Dsc { set; get; }
        public TIec61850ModelCDC_SPC_Settings LocSta { set; get; }
        public TIec61850ModelCDC_SPC_Settings RepMod { set; get; }

        public TIec61850ModelLN_XSWI_Settings(Encs3mEXModel model) : base(model)
        {
            // Common is assigned but added to Nodes in neither branch.
            Common = new TIec61850ModelLN_Common_Settings(model) { Name = "Common" };
            Pos = new TIec61850ModelCDC_DPC_Settings(model){ Name = "Pos" };
            BlkOpn = new TIec61850ModelCDC_SPC_Settings(model) { Name = "BlkOpn" };
            BlkCls = new TIec61850ModelCDC_SPC_Settings(model) { Name = "BlkCls" };
            ChaMotEna = new TIec61850ModelCDC_SPC_Settings(model) { Name = "ChaMotEna" };
            SwTyp = new TIec61850ModelCDC_INS_Settings(model) { Name = "SwTyp" };
            SwOpCap = new TIec61850ModelCDC_INS_Settings(model) { Name = "SwOpCap" };
            MaxOpCap = new TIec61850ModelCDC_INS_Settings(model) { Name = "MaxOpCap" };
            EEName = new TIec61850ModelCDC_DPL_Settings(model) { Name = "EEName" };
            EEHealth = new TIec61850ModelCDC_ENS_Settings(model) { Name = "EEHealth" };
            LocKey = new TIec61850ModelCDC_SPS_Settings(model) { Name = "LocKey" };
            Loc = new TIec61850ModelCDC_SPS_Settings(model) { Name = "Loc" };
            OpCnt = new TIec61850ModelCDC_INS_Settings(model) { Name = "OpCnt" };
            // SwTyp_ed2_0 and SwOpCap_ed2_0 reuse the edition 1 names with ENS instead of INS
            // settings. Each branch therefore yields one child named SwTyp and one named SwOpCap.
            SwTyp_ed2_0 = new TIec61850ModelCDC_ENS_Settings(model) { Name = "SwTyp" };
            SwOpCap_ed2_0 = new TIec61850ModelCDC_ENS_Settings(model) { Name = "SwOpCap" };
            Dsc = new TIec61850ModelCDC_SPS_Settings(model) { Name = "Dsc" };
            LocSta = new TIec61850ModelCDC_SPC_Settings(model) { Name = "LocSta" };
            RepMod = new TIec61850ModelCDC_SPC_Settings(model) { Name = "RepMod" };

            // A null Standart counts as edition 1. That branch yields 7 children, Pos through
            // MaxOpCap, and leaves the later-edition objects unused.
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition_1)
            {
                Nodes.Add(Pos);
                Nodes.Add(BlkOpn);
                Nodes.Add(BlkCls);
                Nodes.Add(ChaMotEna);
                Nodes.Add(SwTyp);
                Nodes.Add(SwOpCap);
                Nodes.Add(MaxOpCap);
            }
            else
            {
                // Later editions yield 14 children, or 15 when the corporate profile adds RepMod
                // between Dsc and LocSta. MaxOpCap, Pos, BlkOpn, BlkCls and ChaMotEna are the same
                // objects the edition 1 list uses.
                Nodes.Add(EEName);
                Nodes.Add(EEHealth);
                Nodes.Add(LocKey);
                Nodes.Add(Loc);
                Nodes.Add(OpCnt);
                Nodes.Add(SwTyp_ed2_0);
                Nodes.Add(SwOpCap_ed2_0);
                Nodes.Add(MaxOpCap);
                Nodes.Add(Dsc);
                // The property rereads the device version here. Without profile support, RepMod is
                // created but never placed in Nodes.
                if (IsSupportCorporateProfile)
                {
                    Nodes.Add(RepMod);
                }
                Nodes.Add(LocSta);
                Nodes.Add(Pos);
                Nodes.Add(BlkOpn);
                Nodes.Add(BlkCls);
                Nodes.Add(ChaMotEna);
            }
        }
    }
}
