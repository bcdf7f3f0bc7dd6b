/*
 * Builds the measurement node's settings tree. It creates 43 CDC settings objects plus Common
 * against the model, then adds a subset to Nodes by edition and corporate profile. A null Standart
 * or the 2003 edition yields 13 children. Any later edition adds PNV, three groups of eight (Av,
 * Max, Min) and ClcTotVA and PFSign, for 40 children. The corporate profile adds ZPP, MaxPPZPhs
 * and MinPPZPhs, for 43. ParametersCount is set only on the later-edition path.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    [DataContract]
    public class TIec61850ModelLN_MMXU_Settings : TIec61850ModelCDC_NodeLN
    {
        /// <summary>
        /// The first thirteen properties, TotW through Z, form the whole 2003 set. PNV, declared
        /// last in this group, is added only on the later-edition path, where it sits between PPV
        /// and PhV.
        /// </summary>
        public TIec61850ModelCDC_MV_Settings TotW { get; set; }
        public TIec61850ModelCDC_MV_Settings TotVAr { get; set; }
        public TIec61850ModelCDC_MV_Settings TotVA { get; set; }
        public TIec61850ModelCDC_MV_Settings TotPF { get; set; }
        public TIec61850ModelCDC_MV_Settings Hz { get; set; }
        public TIec61850ModelCDC_DEL_Settings PPV { get; set; }
        public TIec61850ModelCDC_WYE_Settings PhV { get; set; }
        public TIec61850ModelCDC_WYE_Settings A { get; set; }
        public TIec61850ModelCDC_WYE_Settings W { get; set; }
        public TIec61850ModelCDC_WYE_Settings VAr { get; set; }
        public TIec61850ModelCDC_WYE_Settings VA { get; set; }
        public TIec61850ModelCDC_WYE_Settings PF { get; set; }
        public TIec61850ModelCDC_WYE_Settings Z { get; set; }
        public TIec61850ModelCDC_WYE_Settings PNV { get; set; }

        /// <summary>
        /// The Av, Max and Min groups each cover the same eight quantities in the same order: A,
        /// PPV, PhV, W, VA, VAr, PF, Z. Each group is added to Nodes in that order, and only for
        /// editions other than 2003.
        /// </summary>
        public TIec61850ModelCDC_MV_Settings AvAPhs { get; set; }
        public TIec61850ModelCDC_MV_Settings AvPPVPhs { get; set; }
        public TIec61850ModelCDC_MV_Settings AvPhVPhs { get; set; }
        public TIec61850ModelCDC_MV_Settings AvWPhs { get; set; }
        public TIec61850ModelCDC_MV_Settings AvVAPhs { get; set; }
        public TIec61850ModelCDC_MV_Settings AvVArPhs { get; set; }
        public TIec61850ModelCDC_MV_Settings AvPFPhs { get; set; }
        public TIec61850ModelCDC_MV_Settings AvZPhs { get; set; }

        public TIec61850ModelCDC_MV_Settings MaxAPhs { get; set; }
        public TIec61850ModelCDC_MV_Settings MaxPPVPhs { get; set; }
        public TIec61850ModelCDC_MV_Settings MaxPhVPhs { get; set; }
        public TIec61850ModelCDC_MV_Settings MaxWPhs { get; set; }
        public TIec61850ModelCDC_MV_Settings MaxVAPhs { get; set; }
        public TIec61850ModelCDC_MV_Settings MaxVArPhs { get; set; }
        public TIec61850ModelCDC_MV_Settings MaxPFPhs { get; set; }
        public TIec61850ModelCDC_MV_Settings MaxZPhs { get; set; }

        public TIec61850ModelCDC_MV_Settings MinAPhs { get; set; }
        public TIec61850ModelCDC_MV_Settings MinPPVPhs { get; set; }
        public TIec61850ModelCDC_MV_Settings MinPhVPhs { get; set; }
        public TIec61850ModelCDC_MV_Settings MinWPhs { get; set; }
        public TIec61850ModelCDC_MV_Settings MinVAPhs { get; set; }
        public TIec61850ModelCDC_MV_Settings MinVArPhs { get; set; }
        public TIec61850ModelCDC_MV_Settings MinPFPhs { get; set; }
        public TIec61850ModelCDC_MV_Settings MinZPhs { get; set; }

        /// <summary>
        /// ClcTotVA and PFSign use the ENG settings type and end the later-edition list. ZPP,
        /// MaxPPZPhs and MinPPZPhs also need IsSupportCorporateProfile.
        /// </summary>
        public TIec61850ModelCDC_ENG_Settings ClcTotVA { get; set; }
        public TIec61850ModelCDC_ENG_Settings PFSign { get; set; }
        public TIec61850ModelCDC_DEL_Settings ZPP { get; set; }
        public TIec61850ModelCDC_MV_Settings MaxPPZPhs { get; set; }
        public TIec61850ModelCDC_MV_Settings MinPPZPhs { get; set; }

        /// <summary>
        /// The model goes to the base constructor and then to every child. All 43 objects are built
        /// whatever the edition, so each property is non-null after construction. On a 2003 model,
        /// 30 of them stay outside Nodes.
        /// </summary>
        public TIec61850ModelLN_MMXU_Settings(Encs3mV2Model model) : base(model)
        {
            // Common is set on the inherited property and is not added to Nodes here; the LPHD
            // constructor does not set it at all.
            Common = new TIec61850ModelLN_Common_Settings(model) { Name = "Common" };
            TotW = new TIec61850ModelCDC_MV_Settings(model) { Name = "TotW" };
            TotVAr = new TIec61850ModelCDC_MV_Settings(model) { Name = "TotVAr" };
            TotVA = new TIec61850ModelCDC_MV_Settings(model) { Name = "TotVA" };
            TotPF = new TIec61850ModelCDC_MV_Settings(model) { Name = "TotPF" };
            Hz = new TIec61850ModelCDC_MV_Settings(model) { Name = "Hz" };
            PPV = new TIec61850ModelCDC_DEL_Settings(model) { Name = "PPV" };
            PhV = new TIec61850ModelCDC_WYE_Settings(model) { Name = "PhV" };
            A = new TIec61850ModelCDC_WYE_Settings(model) { Name = "A" };
            W = new TIec61850ModelCDC_WYE_Settings(model) { Name = "W" };
            VAr = new TIec61850ModelCDC_WYE_Settings(model) { Name = "VAr" };
            VA = new TIec61850ModelCDC_WYE_Settings(model) { Name = "VA" };
            PF = new TIec61850ModelCDC_WYE_Settings(model) { Name = "PF" };
            Z = new TIec61850ModelCDC_WYE_Settings(model) { Name = "Z" };
            PNV = new TIec61850ModelCDC_WYE_Settings(model) { Name = "PNV" };
            AvAPhs = new TIec61850ModelCDC_MV_Settings(model) { Name = "AvAPhs" };
            AvPPVPhs = new TIec61850ModelCDC_MV_Settings(model) { Name = "AvPPVPhs" };
            AvPhVPhs = new TIec61850ModelCDC_MV_Settings(model) { Name = "AvPhVPhs" };
            AvWPhs = new TIec61850ModelCDC_MV_Settings(model) { Name = "AvWPhs" };
            AvVAPhs = new TIec61850ModelCDC_MV_Settings(model) { Name = "AvVAPhs" };
            AvVArPhs = new TIec61850ModelCDC_MV_Settings(model) { Name = "AvVArPhs" };
            AvPFPhs = new TIec61850ModelCDC_MV_Settings(model) { Name = "AvPFPhs" };
            AvZPhs = new TIec61850ModelCDC_MV_Settings(model) { Name = "AvZPhs" };
            MaxAPhs = new TIec61850ModelCDC_MV_Settings(model) { Name = "MaxAPhs" };
            MaxPPVPhs = new TIec61850ModelCDC_MV_Settings(model) { Name = "MaxPPVPhs" };
            MaxPhVPhs = new TIec61850ModelCDC_MV_Settings(model) { Name = "MaxPhVPhs" };
            MaxWPhs = new TIec61850ModelCDC_MV_Settings(model) { Name = "MaxWPhs" };
            MaxVAPhs = new TIec61850ModelCDC_MV_Settings(model) { Name = "MaxVAPhs" };
            MaxVArPhs = new TIec61850ModelCDC_MV_Settings(model) { Name = "MaxVArPhs" };
            MaxPFPhs = new TIec61850ModelCDC_MV_Settings(model) { Name = "MaxPFPhs" };
            MaxZPhs = new TIec61850ModelCDC_MV_Settings(model) { Name = "MaxZPhs" };
            MinAPhs = new TIec61850ModelCDC_MV_Settings(model) { Name = "MinAPhs" };
            MinPPVPhs = new TIec61850ModelCDC_MV_Settings(model) { Name = "MinPPVPhs" };
            MinPhVPhs = new TIec61850ModelCDC_MV_Settings(model) { Name = "MinPhVPhs" };
            MinWPhs = new TIec61850ModelCDC_MV_Settings(model) { Name = "MinWPhs" };
            MinVAPhs = new TIec61850ModelCDC_MV_Settings(model) { Name = "MinVAPhs" };
            MinVArPhs = new TIec61850ModelCDC_MV_Settings(model) { Name = "MinVArPhs" };
            MinPFPhs = new TIec61850ModelCDC_MV_Settings(model) { Name = "MinPFPhs" };
            MinZPhs = new TIec61850ModelCDC_MV_Settings(model) { Name = "MinZPhs" };
            ClcTotVA = new TIec61850ModelCDC_ENG_Settings(model) { Name = "ClcTotVA" };
            PFSign = new TIec61850ModelCDC_ENG_Settings(model) { Name = "PFSign" };
            ZPP = new TIec61850ModelCDC_DEL_Settings(model) { Name = "ZPP" };
            MaxPPZPhs = new TIec61850ModelCDC_MV_Settings(model) { Name = "MaxPPZPhs" };
            MinPPZPhs = new TIec61850ModelCDC_MV_Settings(model) { Name = "MinPPZPhs" };

            // This is the same edition test as in LPHD: a null Standart counts as 2003, and
            // model.Iec61850 must be non-null because it is dereferenced.
            if (Equals(model.Iec61850.Standart, null) || model.Iec61850.Standart.Edition == TEdition._2003)
            {
                Nodes.Add(TotW);
                Nodes.Add(TotVAr);
                Nodes.Add(TotVA);
                Nodes.Add(TotPF);
                Nodes.Add(Hz);
                Nodes.Add(PPV);
                Nodes.Add(PhV);
                Nodes.Add(A);               
                Nodes.Add(W);
                Nodes.Add(VAr);
                Nodes.Add(VA);
                Nodes.Add(PF);
                Nodes.Add(Z);
            }
            else
            {
                // ParametersCount is fixed at 2 for any later edition, with or without the
                // corporate profile, whereas LPHD uses 1 without it. The 2003 path leaves the
                // value the base class holds.
                ParametersCount = 2;
                Nodes.Add(TotW);
                Nodes.Add(TotVAr);
                Nodes.Add(TotVA);
                Nodes.Add(TotPF);
                Nodes.Add(Hz);
                Nodes.Add(PPV);
                // PNV slots in after PPV, so PhV and everything after it move one position later
                // than in the 2003 list.
                Nodes.Add(PNV);
                Nodes.Add(PhV);
                Nodes.Add(A);
                Nodes.Add(W);
                Nodes.Add(VAr);
                Nodes.Add(VA);
                Nodes.Add(PF);
                Nodes.Add(Z);
                // Each corporate-only item goes right after the item it follows: ZPP after Z,
                // MaxPPZPhs after MaxZPhs, MinPPZPhs after MinZPhs. Later positions therefore
                // depend on the flag. For example, AvAPhs is child 15 without the profile and
                // child 16 with it.
                if (IsSupportCorporateProfile)
                {
                    Nodes.Add(ZPP);
                }
                Nodes.Add(AvAPhs);
                Nodes.Add(AvPPVPhs);
                Nodes.Add(AvPhVPhs);
                Nodes.Add(AvWPhs);
                Nodes.Add(AvVAPhs);
                Nodes.Add(AvVArPhs);
                Nodes.Add(AvPFPhs);
                Nodes.Add(AvZPhs);
                Nodes.Add(MaxAPhs);
                Nodes.Add(MaxPPVPhs);
                Nodes.Add(MaxPhVPhs);
                Nodes.Add(MaxWPhs);
                Nodes.Add(MaxVAPhs);
                Nodes.Add(MaxVArPhs);
                Nodes.Add(MaxPFPhs);
                Nodes.Add(MaxZPhs);
                if (IsSupportCorporateProfile)
                {
                    Nodes.Add(MaxPPZPhs);
                }
                Nodes.Add(MinAPhs);
                Nodes.Add(MinPPVPhs);
                Nodes.Add(MinPhVPhs);
                Nodes.Add(MinWPhs);
                Nodes.Add(MinVAPhs);
                Nodes.Add(MinVArPhs);
                Nodes.Add(MinPFPhs);
                Nodes.Add(MinZPhs);
                if (IsSupportCorporateProfile)
                {
                    Nodes.Add(MinPPZPhs);
                }
                // ClcTotVA and PFSign always end this path's list: they are children 39 and 40
                // without the corporate profile, and 42 and 43 with it.
                Nodes.Add(ClcTotVA);
                Nodes.Add(PFSign);
            }
        }
    }
}
