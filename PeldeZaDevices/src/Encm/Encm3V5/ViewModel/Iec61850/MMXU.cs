/*
 * Models a measurement logical node whose child list depends on edition and on two
 * corporate-profile flags. The constructor creates every object: the edition 1 set, the
 * later-edition additions (PNV, the Av, Max and Min groups, two enum settings) and three corporate
 * objects recorded in a private list. It then calls Init. InitNodes appends 13 objects in edition
 * 1 and 40 otherwise, or 43 when IsSupportCorporateProfile places each corporate object into its
 * matching group. IsCorporateProfileEnable only sets IsExData on the corporate objects and never
 * decides which nodes are in the list.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using PeldeZa.Extensions;
using Belvovex.Common;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850;
using Es.IO.Usb;
using PeldeZa.Devices.Common;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    [Serializable]
    public class MMXU : COMMON
    {
        #region Properties

        public override LogicalNodeType LnType
        {
            get 
            {
                return LogicalNodeType.MMXU; 
            }
        }

        public MeasuredValue TotW { get; set; }
        public MeasuredValue TotVAr { get; set; }
        public MeasuredValue TotVA { get; set; }
        public MeasuredValue TotPF { get; set; }
        public MeasuredValue Hz { get; set; }
        public DEL PPV { get; set; }
        public WyeMeasurement PhV { get; set; }
        public WyeMeasurement A { get; set; }
        public WyeMeasurement W { get; set; }
        public WyeMeasurement VAr { get; set; }
        public WyeMeasurement VA { get; set; }
        public WyeMeasurement PF { get; set; }
        public WyeMeasurement Z { get; set; }

        /*Edition2*/
        public WyeMeasurement PNV { get; set; }
        /// <summary>
        /// These Av, Max and Min objects are created in every edition, but only the later-edition
        /// branch of InitNodes adds them to Nodes.
        /// </summary>
        public MeasuredValue AvAPhs { get; set; }
        public MeasuredValue AvPPVPhs { get; set; }
        public MeasuredValue AvPhVPhs { get; set; }
        public MeasuredValue AvWPhs { get; set; }
        public MeasuredValue AvVAPhs { get; set; }
        public MeasuredValue AvVArPhs { get; set; }
        public MeasuredValue AvPFPhs { get; set; }
        public MeasuredValue AvZPhs { get; set; }
        public MeasuredValue MaxAPhs { get; set; }
        public MeasuredValue MaxPPVPhs { get; set; }
        public MeasuredValue MaxPhVPhs { get; set; }
        public MeasuredValue MaxWPhs { get; set; }
        public MeasuredValue MaxVAPhs { get; set; }
        public MeasuredValue MaxVArPhs { get; set; }
        public MeasuredValue MaxPFPhs { get; set; }
        public MeasuredValue MaxZPhs { get; set; }
        public MeasuredValue MinAPhs { get; set; }
        public MeasuredValue MinPPVPhs { get; set; }
        public MeasuredValue MinPhVPhs { get; set; }
        public MeasuredValue MinWPhs { get; set; }
        public MeasuredValue MinVAPhs { get; set; }
        public MeasuredValue MinVArPhs { get; set; }
        public MeasuredValue MinPFPhs { get; set; }
        public MeasuredValue MinZPhs { get; set; }
        public EnumSetting ClcTotVA { get; set; }
        public EnumSetting PFSign { get; set; }

        /*Corporate Profile*/
        public DEL ZPP { get; set; }
        public MeasuredValue MaxPPZPhs { get; set; }
        public MeasuredValue MinPPZPhs { get; set; }

        /// <summary>
        /// Holds ZPP, MaxPPZPhs and MinPPZPhs so InitNodes can set IsExData and rebuild their
        /// children in one loop. Only the constructor assigns and fills it.
        /// </summary>
        private List<CDC> CorporateProfileCDC { get; set; }
        #endregion

        #region Construction

        /// <summary>
        /// Delegates with mandatory false.
        /// </summary>
        public MMXU(LogicalDevice parentNode): this(parentNode, false)
        { }

        public MMXU(LogicalDevice parentNode, bool mandatory)
            : base(parentNode, string.Empty, mandatory)
        {
            TotW = new MeasuredValue(this, "TotW"); //"公共总有功功率测量"
            TotVAr = new MeasuredValue(this, "TotVAr");
            TotVA = new MeasuredValue(this, "TotVA");
            TotPF = new MeasuredValue(this, "TotPF");
            Hz = new MeasuredValue(this, "Hz");
            PPV = new DEL(this, "PPV");
            PhV = new WyeMeasurement(this, "PhV");
            A= new WyeMeasurement(this, "A");
            W = new WyeMeasurement(this, "W");
            VAr = new WyeMeasurement(this, "VAr");
            VA= new WyeMeasurement(this, "VA");
            PF = new WyeMeasurement(this, "PF");
            Z = new WyeMeasurement(this, "Z");

            /*Edition 2*/
            PNV = new WyeMeasurement(this, "PNV");
            AvAPhs = new MeasuredValue(this, "AvAPhs");
            AvPPVPhs = new MeasuredValue(this, "AvPPVPhs");
            AvPhVPhs = new MeasuredValue(this, "AvPhVPhs");
            AvWPhs = new MeasuredValue(this, "AvWPhs");
            AvVAPhs = new MeasuredValue(this, "AvVAPhs");
            AvVArPhs = new MeasuredValue(this, "AvVArPhs");
            AvPFPhs = new MeasuredValue(this, "AvPFPhs");
            AvZPhs = new MeasuredValue(this, "AvZPhs");
            MaxAPhs = new MeasuredValue(this, "MaxAPhs");
            MaxPPVPhs = new MeasuredValue(this, "MaxPPVPhs");
            MaxPhVPhs = new MeasuredValue(this, "MaxPhVPhs");
            MaxWPhs = new MeasuredValue(this, "MaxWPhs");
            MaxVAPhs = new MeasuredValue(this, "MaxVAPhs");
            MaxVArPhs = new MeasuredValue(this, "MaxVArPhs");
            MaxPFPhs = new MeasuredValue(this, "MaxPFPhs");
            MaxZPhs = new MeasuredValue(this, "MaxZPhs");
            MinAPhs = new MeasuredValue(this, "MinAPhs");
            MinPPVPhs = new MeasuredValue(this, "MinPPVPhs");
            MinPhVPhs = new MeasuredValue(this, "MinPhVPhs");
            MinWPhs = new MeasuredValue(this, "MinWPhs");
            MinVAPhs = new MeasuredValue(this, "MinVAPhs");
            MinVArPhs = new MeasuredValue(this, "MinVArPhs");
            MinPFPhs = new MeasuredValue(this, "MinPFPhs");
            MinZPhs = new MeasuredValue(this, "MinZPhs");
            ClcTotVA = new EnumSetting(this, "ClcTotVA");
            PFSign = new EnumSetting(this, "PFSign");

            /*Corporate Profile*/
            ZPP = new DEL(this, "ZPP") { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            // Only the three corporate objects get EditionSupportList = EditionSince2_0 and
            // IsCorporateProfile = true. No other object in this constructor sets either property.
            MaxPPZPhs = new MeasuredValue(this, "MaxPPZPhs") { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            MinPPZPhs = new MeasuredValue(this, "MinPPZPhs") { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            CorporateProfileCDC = new List<CDC>();
            CorporateProfileCDC.Add(ZPP);
            CorporateProfileCDC.Add(MaxPPZPhs);
            CorporateProfileCDC.Add(MinPPZPhs);
            // Called after every field, including the corporate list, is assigned, so anything
            // Init reaches finds them set.
            Init();
        }
        #endregion

        #region Public Functions

        /// <summary>
        /// Edition 1 appends 13 objects, TotW through Z. A later edition appends 40 objects, or 43
        /// with corporate support. This method never changes any Mandatory flag.
        /// </summary>
        public override void InitNodes()
        {
            base.InitNodes();

            // Any edition other than edition1 takes the second branch. The edition 1 path leaves
            // the corporate objects' IsExData as last set.
            if (Edition == EditionEnum.edition1)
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
                // All three corporate objects get IsExData from IsCorporateProfileEnable and
                // rebuild their children, even when IsSupportCorporateProfile is false and they
                // stay out of Nodes.
                foreach (var cdc in CorporateProfileCDC)
                {
                    cdc.IsExData = IsCorporateProfileEnable;
                    cdc.InitNodes();
                }

                Nodes.Add(TotW);
                Nodes.Add(TotVAr);
                Nodes.Add(TotVA);
                Nodes.Add(TotPF);
                Nodes.Add(Hz);
                Nodes.Add(PPV);
                // PNV goes between PPV and PhV, so from PhV on each node sits one position later
                // than in edition 1. For example, Z moves from index 12 to 13, counting from the
                // first node this method adds.
                Nodes.Add(PNV);
                Nodes.Add(PhV);
                Nodes.Add(A);
                Nodes.Add(W);
                Nodes.Add(VAr);
                Nodes.Add(VA);
                Nodes.Add(PF);
                Nodes.Add(Z);

                // Each corporate object goes inside its group, not at the end. With support, ZPP
                // takes index 14, right after Z at 13, and without it AvAPhs takes index 14.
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

                // MaxPPZPhs, when present, closes the Max group after MaxZPhs and pushes every
                // later node one place further.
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

                // MinPPZPhs, when present, closes the Min group after MinZPhs. ClcTotVA and PFSign
                // still come last in both cases.
                if (IsSupportCorporateProfile)
                {
                    Nodes.Add(MinPPZPhs);
                }

                Nodes.Add(ClcTotVA);
                Nodes.Add(PFSign);
            }

            // Runs once per node, only after the whole list for the chosen edition and profile is
            // built.
            Nodes.ForEach(x => x.UpdateSupport());
        }
        #endregion
    }
}
