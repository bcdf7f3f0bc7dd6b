/*
 * Builds the XSWI logical-node settings in the same way as the XCBR settings: each data-object
 * settings object is created and named, then an edition-dependent subset is appended to Nodes in a
 * fixed order. SwTyp and SwOpCap stand where CBOpCap and POWCap stand there. SumSwARs, EmgTr and
 * CBTmms are absent.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    [DataContract]
    public class TIec61850ModelLN_XSWI_Settings : TIec61850ModelCDC_NodeLN
    {
        /// <summary>
        /// These properties are not marked DataMember, so this contract does not serialize them
        /// directly.
        /// </summary>
        public TIec61850ModelCDC_DPC_Settings Pos { get; set; }

        public TIec61850ModelCDC_SPC_Settings BlkOpn { get; set; }

        public TIec61850ModelCDC_SPC_Settings BlkCls { get; set; }

        public TIec61850ModelCDC_SPC_Settings ChaMotEna { get; set; }

        public TIec61850ModelCDC_INS_Settings SwTyp { get; set; }

        public TIec61850ModelCDC_INS_Settings SwOpCap { get; set; }

        public TIec61850ModelCDC_INS_Settings MaxOpCap { get; set; }

        public TIec61850ModelCDC_DPL_Settings EEName { get; set; }

        public TIec61850ModelCDC_ENS_Settings EEHealth { get; set; }

        public TIec61850ModelCDC_SPS_Settings LocKey { get; set; }

        public TIec61850ModelCDC_SPS_Settings Loc { get; set; }

        public TIec61850ModelCDC_INS_Settings OpCnt { get; set; }

        /// <summary>
        /// These are the ENS counterparts of SwTyp and SwOpCap and carry the same names. The
        /// edition check appends one version of each, never both.
        /// </summary>
        public TIec61850ModelCDC_ENS_Settings SwTyp_ed2_0 { get; set; }

        public TIec61850ModelCDC_ENS_Settings SwOpCap_ed2_0 { get; set; }

        public TIec61850ModelCDC_SPS_Settings Dsc { get; set; }

        public TIec61850ModelCDC_SPC_Settings LocSta { get; set; }

        public TIec61850ModelCDC_SPC_Settings RepMod { get; set; }

        public TIec61850ModelLN_XSWI_Settings(Encm3V5Model model) : base(model)
        {
            // Common is assigned but appended to Nodes in neither branch.
            Common = new TIec61850ModelLN_Common_Settings(model) { Name = "Common" };
            Pos = new TIec61850ModelCDC_DPC_Settings(model) { Name = "Pos" };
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
            SwTyp_ed2_0 = new TIec61850ModelCDC_ENS_Settings(model) { Name = "SwTyp" };
            SwOpCap_ed2_0 = new TIec61850ModelCDC_ENS_Settings(model) { Name = "SwOpCap" };
            Dsc = new TIec61850ModelCDC_SPS_Settings(model) { Name = "Dsc" };
            LocSta = new TIec61850ModelCDC_SPC_Settings(model) { Name = "LocSta" };
            RepMod = new TIec61850ModelCDC_SPC_Settings(model) { Name = "RepMod" };

            // Example: a null Standart, or an Edition equal to Edition_1, gives seven children,
            // from Pos to MaxOpCap. Any other Edition value takes the second branch.
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == (int)Iec61850EditionEnum.Edition_1)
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
                // The second branch appends 14 children, or 15 with IsSupportCorporateProfile, in
                // which case RepMod goes between Dsc and LocSta. The flag is read only during
                // construction, so later changes do not rebuild Nodes.
                Nodes.Add(EEName);
                Nodes.Add(EEHealth);
                Nodes.Add(LocKey);
                Nodes.Add(Loc);
                Nodes.Add(OpCnt);
                Nodes.Add(SwTyp_ed2_0);
                Nodes.Add(SwOpCap_ed2_0);
                // The same MaxOpCap instance is used in both branches.
                Nodes.Add(MaxOpCap);
                Nodes.Add(Dsc);
                if (IsSupportCorporateProfile)
                    Nodes.Add(RepMod);
                Nodes.Add(LocSta);
                // Pos through ChaMotEna move to the end here, after the status and setting
                // objects. Reordering these Add calls changes the child order for anything that
                // walks Nodes.
                Nodes.Add(Pos);
                Nodes.Add(BlkOpn);
                Nodes.Add(BlkCls);
                Nodes.Add(ChaMotEna);
            }
        }
    }
}
