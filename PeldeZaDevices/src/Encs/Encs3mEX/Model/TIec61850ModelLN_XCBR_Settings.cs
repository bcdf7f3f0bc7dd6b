/*
 * Builds the children of a circuit-breaker logical node from the device model. The constructor
 * first creates every data object settings object with its name. It then adds a subset to the
 * inherited Nodes list, chosen by the model's IEC 61850 edition and, for later editions, by
 * whether the device version supports the corporate profile. Objects left out of Nodes still exist
 * and stay reachable through their properties.
 */
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [System.Runtime.Serialization.DataContract]
    public class TIec61850ModelLN_XCBR_Settings : TIec61850ModelCDC_NodeLN
    {
        /// <summary>
        /// None of these properties is a data member, so none is serialized directly. Only the
        /// objects added to the inherited Nodes list are written.
        /// </summary>
        public TIec61850ModelCDC_DPC_Settings Pos { set; get; }
        public TIec61850ModelCDC_SPC_Settings BlkOpn { set; get; }
        public TIec61850ModelCDC_SPC_Settings BlkCls { set; get; }
        public TIec61850ModelCDC_SPC_Settings ChaMotEna { set; get; }
        public TIec61850ModelCDC_BCR_Settings SumSwARs { set; get; }
        public TIec61850ModelCDC_INS_Settings CBOpCap { set; get; }
        public TIec61850ModelCDC_INS_Settings POWCap { set; get; }
        public TIec61850ModelCDC_INS_Settings MaxOpCap { set; get; }
        public TIec61850ModelCDC_DPL_Settings EEName { set; get; }
        public TIec61850ModelCDC_ENS_Settings EEHealth { set; get; }
        public TIec61850ModelCDC_SPS_Settings LocKey { set; get; }
        public TIec61850ModelCDC_SPS_Settings Loc { set; get; }
        public TIec61850ModelCDC_INS_Settings OpCnt { set; get; }
        public TIec61850ModelCDC_ENS_Settings CBOpCap_ed2_0 { set; get; }
        public TIec61850ModelCDC_ENS_Settings POWCap_ed2_0 { set; get; }
        public TIec61850ModelCDC_SPS_Settings Dsc { set; get; }
        public TIec61850ModelCDC_SPC_Settings LocSta { set; get; }
        public TIec61850ModelCDC_ING_Settings CBTmms { set; get; }
        public TIec61850ModelCDC_SPS_Settings EmgTr { set; get; }
        public TIec61850ModelCDC_SPC_Settings RepMod { set; get; }
        public TIec61850ModelLN_XCBR_Settings(Encs3mEXModel model) : base(model)
        {
            // Common is set on the base property but is added to Nodes in neither branch below.
            Common = new TIec61850ModelLN_Common_Settings(model) { Name = "Common" };
            Pos = new TIec61850ModelCDC_DPC_Settings(model) { Name = "Pos" };
            BlkOpn = new TIec61850ModelCDC_SPC_Settings(model) { Name = "BlkOpn" };
            BlkCls = new TIec61850ModelCDC_SPC_Settings(model) { Name = "BlkCls" };
            ChaMotEna = new TIec61850ModelCDC_SPC_Settings(model) { Name = "ChaMotEna" };
            SumSwARs = new TIec61850ModelCDC_BCR_Settings(model) { Name = "SumSwARs" };
            CBOpCap = new TIec61850ModelCDC_INS_Settings(model) { Name = "CBOpCap" };
            POWCap = new TIec61850ModelCDC_INS_Settings(model) { Name = "POWCap" };
            MaxOpCap = new TIec61850ModelCDC_INS_Settings(model) { Name = "MaxOpCap" };
            EEName = new TIec61850ModelCDC_DPL_Settings(model) { Name = "EEName" };
            EEHealth = new TIec61850ModelCDC_ENS_Settings(model) { Name = "EEHealth" };
            LocKey = new TIec61850ModelCDC_SPS_Settings(model) { Name = "LocKey" };
            Loc = new TIec61850ModelCDC_SPS_Settings(model) { Name = "Loc" };
            OpCnt = new TIec61850ModelCDC_INS_Settings(model) { Name = "OpCnt" };
            // The _ed2_0 objects reuse the edition 1 names with ENS instead of INS settings.
            // Whichever branch runs, exactly one child is named CBOpCap and one POWCap.
            CBOpCap_ed2_0 = new TIec61850ModelCDC_ENS_Settings(model) { Name = "CBOpCap" };
            POWCap_ed2_0 = new TIec61850ModelCDC_ENS_Settings(model) { Name = "POWCap" };
            Dsc = new TIec61850ModelCDC_SPS_Settings(model) { Name = "Dsc" };
            LocSta = new TIec61850ModelCDC_SPC_Settings(model) { Name = "LocSta" };
            CBTmms = new TIec61850ModelCDC_ING_Settings(model) { Name = "CBTmms" };
            EmgTr = new TIec61850ModelCDC_SPS_Settings(model) { Name = "EmgTr" };
            RepMod = new TIec61850ModelCDC_SPC_Settings(model) { Name = "RepMod" };

            // A missing Standart counts as edition 1, and any other edition value takes the second
            // branch. Edition 1 yields 8 children, from Pos through MaxOpCap; LocSta, CBTmms and
            // the later-edition objects stay unused.
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition_1)
            {
                Nodes.Add(Pos);
                Nodes.Add(BlkOpn);
                Nodes.Add(BlkCls);
                Nodes.Add(ChaMotEna);
                Nodes.Add(SumSwARs);
                Nodes.Add(CBOpCap);
                Nodes.Add(POWCap);
                Nodes.Add(MaxOpCap);
            }
            else
            {
                // Later editions yield 16 children without the corporate profile. With it there
                // are 18: EmgTr goes right after Dsc and RepMod right after SumSwARs. MaxOpCap,
                // SumSwARs, Pos, BlkOpn, BlkCls and ChaMotEna are the same objects the edition 1
                // list uses.
                Nodes.Add(EEName);
                Nodes.Add(EEHealth);
                Nodes.Add(LocKey);
                Nodes.Add(Loc);
                Nodes.Add(OpCnt);
                Nodes.Add(CBOpCap_ed2_0);
                Nodes.Add(POWCap_ed2_0);
                Nodes.Add(MaxOpCap);
                Nodes.Add(Dsc);
                // The profile test is split into two blocks so that EmgTr and RepMod each land at
                // their own position in the sequence.
                if (IsSupportCorporateProfile)
                {
                    Nodes.Add(EmgTr);
                }
                Nodes.Add(SumSwARs);
                if (IsSupportCorporateProfile)
                {
                    Nodes.Add(RepMod);
                }
                Nodes.Add(LocSta);
                Nodes.Add(Pos);
                Nodes.Add(BlkOpn);
                Nodes.Add(BlkCls);
                Nodes.Add(ChaMotEna);
                Nodes.Add(CBTmms);
            }
        }
    }
}
