/*
 * Builds the XCBR logical-node settings. The constructor creates one named settings object per
 * data object, then appends a subset of them to Nodes according to the model's IEC 61850 edition
 * and the corporate-profile flag. The append order fixes the child order. Objects that are not
 * appended stay reachable only through their properties.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    [DataContract]
    public class TIec61850ModelLN_XCBR_Settings : TIec61850ModelCDC_NodeLN
    {
        /// <summary>
        /// None of these properties carries DataMember, so the serializer does not write them as
        /// part of this contract.
        /// </summary>
        public TIec61850ModelCDC_DPC_Settings Pos { get; set; }

        public TIec61850ModelCDC_SPC_Settings BlkOpn { get; set; }

        public TIec61850ModelCDC_SPC_Settings BlkCls { get; set; }

        public TIec61850ModelCDC_SPC_Settings ChaMotEna { get; set; }

        public TIec61850ModelCDC_BCR_Settings SumSwARs { get; set; }

        public TIec61850ModelCDC_INS_Settings CBOpCap { get; set; }

        public TIec61850ModelCDC_INS_Settings POWCap { get; set; }

        public TIec61850ModelCDC_INS_Settings MaxOpCap { get; set; }

        public TIec61850ModelCDC_DPL_Settings EEName { get; set; }

        public TIec61850ModelCDC_ENS_Settings EEHealth { get; set; }

        public TIec61850ModelCDC_SPS_Settings LocKey { get; set; }

        public TIec61850ModelCDC_SPS_Settings Loc { get; set; }

        public TIec61850ModelCDC_INS_Settings OpCnt { get; set; }

        /// <summary>
        /// These edition-2 ENS variants reuse the names CBOpCap and POWCap. Each edition appends
        /// only one object of each pair, so Nodes never holds the same name twice.
        /// </summary>
        public TIec61850ModelCDC_ENS_Settings CBOpCap_ed2_0 { get; set; }

        public TIec61850ModelCDC_ENS_Settings POWCap_ed2_0 { get; set; }

        public TIec61850ModelCDC_SPS_Settings Dsc { get; set; }

        public TIec61850ModelCDC_SPC_Settings LocSta { get; set; }

        public TIec61850ModelCDC_ING_Settings CBTmms { get; set; }

        public TIec61850ModelCDC_SPS_Settings EmgTr { get; set; }

        public TIec61850ModelCDC_SPC_Settings RepMod { get; set; }

        public TIec61850ModelLN_XCBR_Settings(Encm3V5Model model) : base(model)
        {
            // Common is created and named but is appended to Nodes in neither branch.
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
            CBOpCap_ed2_0 = new TIec61850ModelCDC_ENS_Settings(model) { Name = "CBOpCap" };
            POWCap_ed2_0 = new TIec61850ModelCDC_ENS_Settings(model) { Name = "POWCap" };
            Dsc = new TIec61850ModelCDC_SPS_Settings(model) { Name = "Dsc" };
            LocSta = new TIec61850ModelCDC_SPC_Settings(model) { Name = "LocSta" };
            CBTmms = new TIec61850ModelCDC_ING_Settings(model) { Name = "CBTmms" };
            EmgTr = new TIec61850ModelCDC_SPS_Settings(model) { Name = "EmgTr" };
            RepMod = new TIec61850ModelCDC_SPC_Settings(model) { Name = "RepMod" };

            // A null Standart is treated as Edition 1, and the null test comes first so Edition is
            // never read on null. Any Edition value other than Edition_1 falls into the second
            // branch.
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == (int)Iec61850EditionEnum.Edition_1)
            {
                // Edition 1 yields eight children, from Pos first to MaxOpCap last.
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
                // The second branch yields 16 children, or 18 when IsSupportCorporateProfile is
                // true, with EmgTr placed after Dsc and RepMod after SumSwARs. The flag is read
                // only here, so changing it later leaves Nodes as built.
                Nodes.Add(EEName);
                Nodes.Add(EEHealth);
                Nodes.Add(LocKey);
                Nodes.Add(Loc);
                Nodes.Add(OpCnt);
                Nodes.Add(CBOpCap_ed2_0);
                Nodes.Add(POWCap_ed2_0);
                // MaxOpCap is the same INS instance in both branches; only its position differs.
                Nodes.Add(MaxOpCap);
                Nodes.Add(Dsc);
                if (IsSupportCorporateProfile)
                    Nodes.Add(EmgTr);
                Nodes.Add(SumSwARs);
                if (IsSupportCorporateProfile)
                    Nodes.Add(RepMod);
                Nodes.Add(LocSta);
                // The control objects Pos through ChaMotEna come after the status objects here,
                // whereas they lead in Edition 1. Index positions in Nodes therefore differ
                // between editions.
                Nodes.Add(Pos);
                Nodes.Add(BlkOpn);
                Nodes.Add(BlkCls);
                Nodes.Add(ChaMotEna);
                Nodes.Add(CBTmms);
            }
        }
    }
}
