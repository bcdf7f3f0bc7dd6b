/*
 * Builds the settings tree for an MMXU logical node. The constructor creates one settings object
 * for each measurement data object declared here, names it after its property, and then copies a
 * subset into the inherited Nodes list. Which objects are listed depends on the configured IEC
 * 61850 edition and, on later editions, also on the inherited IsSupportCorporateProfile flag.
 * Unlike the GGIO node there are no repeated groups and no firmware-dependent counts: each object
 * exists once and carries no Index. None of the properties declared in this class is marked
 * DataMember, so a data contract serializer writes none of them.
 */
using System.Runtime.Serialization;
using PeldeZa.Devices.Encs.Encs3mEX;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [DataContract]
    public class TIec61850ModelLN_MMXU_Settings : TIec61850ModelCDC_NodeLN
    {
        /// <summary>
        /// The type of each property decides which settings class is built for it. The Tot, Hz, Av,
        /// Max and Min members are MV settings. PPV and ZPP are DEL, PhV through PNV are WYE, and
        /// ClcTotVA and PFSign are ENG.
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

        public TIec61850ModelCDC_ENG_Settings ClcTotVA { get; set; }

        public TIec61850ModelCDC_ENG_Settings PFSign { get; set; }

        public TIec61850ModelCDC_DEL_Settings ZPP { get; set; }

        public TIec61850ModelCDC_MV_Settings MaxPPZPhs { get; set; }
        
        public TIec61850ModelCDC_MV_Settings MinPPZPhs { get; set; }

        /// <summary>
        /// All objects are constructed before the edition check, so every property is non-null
        /// afterwards even if it never appears in Nodes. Model must be non-null with Iec61850
        /// filled in.
        /// </summary>
        public TIec61850ModelLN_MMXU_Settings(Encs3mEXModel model) : base(model)
        {
            // Common is assigned here but is added to Nodes in neither branch.
            Common = new TIec61850ModelLN_Common_Settings(model)
            {
                Name = "Common"
            };
            // Each object gets only a Name equal to its property name, and Index keeps its
            // default.
            TotW = new TIec61850ModelCDC_MV_Settings(model)
            {
                Name = "TotW"
            };
            TotVAr = new TIec61850ModelCDC_MV_Settings(model)
            {
                Name = "TotVAr"
            };
            TotVA = new TIec61850ModelCDC_MV_Settings(model)
            {
                Name = "TotVA"
            };
            TotPF = new TIec61850ModelCDC_MV_Settings(model)
            {
                Name = "TotPF"
            };
            Hz = new TIec61850ModelCDC_MV_Settings(model)
            {
                Name = "Hz"
            };
            PPV = new TIec61850ModelCDC_DEL_Settings(model)
            {
                Name = "PPV"
            };
            PhV = new TIec61850ModelCDC_WYE_Settings(model)
            {
                Name = "PhV"
            };
            A = new TIec61850ModelCDC_WYE_Settings(model)
            {
                Name = "A"
            };
            W = new TIec61850ModelCDC_WYE_Settings(model)
            {
                Name = "W"
            };
            VAr = new TIec61850ModelCDC_WYE_Settings(model)
            {
                Name = "VAr"
            };
            VA = new TIec61850ModelCDC_WYE_Settings(model)
            {
                Name = "VA"
            };
            PF = new TIec61850ModelCDC_WYE_Settings(model)
            {
                Name = "PF"
            };
            Z = new TIec61850ModelCDC_WYE_Settings(model)
            {
                Name = "Z"
            };
            // PNV is always created but is listed only on the later-edition branch, right after
            // PPV.
            PNV = new TIec61850ModelCDC_WYE_Settings(model)
            {
                Name = "PNV"
            };
            // The Av, Max and Min objects from here on, together with ClcTotVA and PFSign, appear
            // in Nodes only on the later-edition branch.
            AvAPhs = new TIec61850ModelCDC_MV_Settings(model)
            {
                Name = "AvAPhs"
            };
            AvPPVPhs = new TIec61850ModelCDC_MV_Settings(model)
            {
                Name = "AvPPVPhs"
            };
            AvPhVPhs = new TIec61850ModelCDC_MV_Settings(model)
            {
                Name = "AvPhVPhs"
            };
            AvWPhs = new TIec61850ModelCDC_MV_Settings(model)
            {
                Name = "AvWPhs"
            };
            AvVAPhs = new TIec61850ModelCDC_MV_Settings(model)
            {
                Name = "AvVAPhs"
            };
            AvVArPhs = new TIec61850ModelCDC_MV_Settings(model)
            {
                Name = "AvVArPhs"
            };
            AvPFPhs = new TIec61850ModelCDC_MV_Settings(model)
            {
                Name = "AvPFPhs"
            };
            AvZPhs = new TIec61850ModelCDC_MV_Settings(model)
            {
                Name = "AvZPhs"
            };
            MaxAPhs = new TIec61850ModelCDC_MV_Settings(model)
            {
                Name = "MaxAPhs"
            };
            MaxPPVPhs = new TIec61850ModelCDC_MV_Settings(model)
            {
                Name = "MaxPPVPhs"
            };
            MaxPhVPhs = new TIec61850ModelCDC_MV_Settings(model)
            {
                Name = "MaxPhVPhs"
            };
            MaxWPhs = new TIec61850ModelCDC_MV_Settings(model)
            {
                Name = "MaxWPhs"
            };
            MaxVAPhs = new TIec61850ModelCDC_MV_Settings(model)
            {
                Name = "MaxVAPhs"
            };
            MaxVArPhs = new TIec61850ModelCDC_MV_Settings(model)
            {
                Name = "MaxVArPhs"
            };
            MaxPFPhs = new TIec61850ModelCDC_MV_Settings(model)
            {
                Name = "MaxPFPhs"
            };
            MaxZPhs = new TIec61850ModelCDC_MV_Settings(model)
            {
                Name = "MaxZPhs"
            };
            MinAPhs = new TIec61850ModelCDC_MV_Settings(model)
            {
                Name = "MinAPhs"
            };
            MinPPVPhs = new TIec61850ModelCDC_MV_Settings(model)
            {
                Name = "MinPPVPhs"
            };
            MinPhVPhs = new TIec61850ModelCDC_MV_Settings(model)
            {
                Name = "MinPhVPhs"
            };
            MinWPhs = new TIec61850ModelCDC_MV_Settings(model)
            {
                Name = "MinWPhs"
            };
            MinVAPhs = new TIec61850ModelCDC_MV_Settings(model)
            {
                Name = "MinVAPhs"
            };
            MinVArPhs = new TIec61850ModelCDC_MV_Settings(model)
            {
                Name = "MinVArPhs"
            };
            MinPFPhs = new TIec61850ModelCDC_MV_Settings(model)
            {
                Name = "MinPFPhs"
            };
            MinZPhs = new TIec61850ModelCDC_MV_Settings(model)
            {
                Name = "MinZPhs"
            };
            ClcTotVA = new TIec61850ModelCDC_ENG_Settings(model)
            {
                Name = "ClcTotVA"
            };
            PFSign = new TIec61850ModelCDC_ENG_Settings(model)
            {
                Name = "PFSign"
            };
            // ZPP, MaxPPZPhs and MinPPZPhs are built unconditionally, even though they are listed
            // only when the profile flag is set.
            ZPP = new TIec61850ModelCDC_DEL_Settings(model)
            {
                Name = "ZPP"
            };
            MaxPPZPhs = new TIec61850ModelCDC_MV_Settings(model)
            {
                Name = "MaxPPZPhs"
            };
            MinPPZPhs = new TIec61850ModelCDC_MV_Settings(model)
            {
                Name = "MinPPZPhs"
            };

            // Для уровня "None", учитывая на какую максимальную редакцию может быть настроен upper, выбираем DO
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition_1)
            {
                // A missing standard is treated the same as Edition_1. This branch lists thirteen
                // objects, from TotW through Z. It does not assign ParametersCount, whereas the
                // GGIO node sets it to zero on its edition 1 branch.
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
            // Для всех остальных уровней
            else
            {
                // Each node has two parameters here, while the edition 1 branch assigns none.
                ParametersCount = 2; // имя + включено или выключено
                // Without the corporate profile this branch lists 40 objects: 14 total and
                // per-phase ones, 8 in each of the Av, Max and Min groups, then ClcTotVA and
                // PFSign. With the profile, ZPP, MaxPPZPhs and MinPPZPhs raise the total to 43.
                Nodes.Add(TotW);
                Nodes.Add(TotVAr);
                Nodes.Add(TotVA);
                Nodes.Add(TotPF);
                Nodes.Add(Hz);
                Nodes.Add(PPV);
                // PNV sits between PPV and PhV, so every position after PPV shifts by one compared
                // with edition 1. For example, PhV is the seventh entry there and the eighth here.
                Nodes.Add(PNV);
                Nodes.Add(PhV);
                Nodes.Add(A);
                Nodes.Add(W);
                Nodes.Add(VAr);
                Nodes.Add(VA);
                Nodes.Add(PF);
                Nodes.Add(Z);
                // IsSupportCorporateProfile is read three times during construction, after the
                // base constructor has run. Each read places its object at a fixed position, with
                // ZPP directly after Z.
                if (IsSupportCorporateProfile)
                {
                    Nodes.Add(ZPP);
                }
                // The Av, Max and Min groups list the same quantities in the same order: A, PPV,
                // PhV, W, VA, VAr, PF, Z.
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
                    // When the flag is set, MaxPPZPhs closes the Max group, after MaxZPhs.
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
                    // In the same way, MinPPZPhs closes the Min group.
                    Nodes.Add(MinPPZPhs);
                }
                // ClcTotVA and PFSign always end the list on this branch, whatever the profile
                // flag.
                Nodes.Add(ClcTotVA);
                Nodes.Add(PFSign);
            }
        }       
    }
}
