using PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850;
using PeldeZa.Extensions;
using System.Collections.Generic;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    /// <summary>
    /// Measurement node. Edition 1.0 lists 13 objects; other editions list 41, or 44 when the
    /// extension profile is supported.
    /// </summary>
    public class MMXU : COMMON
    {
        public override LogicalNodeType LnType => LogicalNodeType.MMXU;

        #region [Data Objects]
        public MV TotW { get; set; }                // Total Active Power (Total P)
        public MV TotVAr { get; set; }              // Total Reactive Power (Total Q)
        public MV TotVA { get; set; }               // Total Apparent Power (Total S)
        public MV TotPF { get; set; }               // Average Power factor (PF)
        public MV Hz { get; set; }                  // Mean value of frequency
        public DEL PPV { get; set; }                // DEL	Phase to phase RMS voltages
        public WYE PhV { get; set; }                // WYE	Phase to ground RMS voltages (default). The vector magnitudes are RMS of the fundamental component.
        public WYE A { get; set; }                  // WYE	Phase RMS currents (default). The vector magnitudes are RMS of the fundamental component.
        public WYE W { get; set; }                  // WYE	Watt per phase (default)
        public WYE VAr { get; set; }                // WYE	VAr per phase (default)
        public WYE VA { get; set; }                 // WYE	VA per phase (default) VA = sqrt(W^2 +VAr^2)
        public WYE PF { get; set; }                 // WYE  Power factor (default) PF = cos(phi)
        public WYE Z { get; set; }                  // WYE	Phase to ground impedance (vector): Z = V / A
        public WYE PNV { get; set; }                
        public MV AvAPhs { get; set; }              // Average Phase RMS currents
        public MV AvPPVPhs { get; set; }            // Average Phase to phase RMS voltage
        public MV AvPhVPhs { get; set; }            // Average Phase to ground RMS voltage
        public MV AvWPhs { get; set; }              // Average Phase Watt per phase
        public MV AvVAPhs { get; set; }             // Average Phase VA per phase
        public MV AvVArPhs { get; set; }            // Average Phase VAr per phase
        public MV AvPFPhs { get; set; }             // Average Phase Power factor
        public MV AvZPhs { get; set; }              // Average Phase impedance
        public MV MaxAPhs { get; set; }             // Maximum Phase RMS currents
        public MV MaxPPVPhs { get; set; }           // Maximum Phase to phase RMS voltage
        public MV MaxPhVPhs { get; set; }           // Maximum Phase to ground RMS voltage
        public MV MaxWPhs { get; set; }             // Maximum Phase Watt per phase
        public MV MaxVAPhs { get; set; }            // Maximum Phase VA per phase
        public MV MaxVArPhs { get; set; }           // Maximum Phase VAr per phase
        public MV MaxPFPhs { get; set; }            // Maximum Phase Power factor
        public MV MaxZPhs { get; set; }             // Maximum Phase impedance
        public MV MinAPhs { get; set; }             // Minimum Phase RMS currents
        public MV MinPPVPhs { get; set; }           // Minimum Phase to phase RMS voltage
        public MV MinPhVPhs { get; set; }           // Minimum Phase to ground RMS voltage
        public MV MinWPhs { get; set; }             // Minimum Phase Watt per phase
        public MV MinVAPhs { get; set; }            // Minimum Phase VA per phase
        public MV MinVArPhs { get; set; }           // Minimum Phase VAr per phase
        public MV MinPFPhs { get; set; }            // Minimum Phase Power factor
        public MV MinZPhs { get; set; }             // Minimum Phase impedance
        public EnumSettingGroup ClcTotVA { get; set; }
        public EnumSettingGroup PFSign { get; set; }
        public DEL ZPP { get; set; }                    // Phase to phase impedance.
        public MV MaxPPZPhs { get; set; }               // Maximum phase to phase impedance phase.
        public MV MinPPZPhs { get; set; }               // Minimum phase to phase impedance phase.

        /// <summary>
        /// Holds ZPP, MaxPPZPhs and MinPPZPhs, which are refreshed together on each rebuild. A new
        /// extension object must go both here and into one of the IsSupportCorporateProfile blocks
        /// in InitNodes.
        /// </summary>
        private List<CDC> CorporateProfileCDC { get; set; }
        #endregion [Data Objects]
        #region [Standard Constructor]
        public MMXU(LogicalDevice parentNode) : this(parentNode, false)
        {

        }

        public MMXU(LogicalDevice parentNode, bool mandatory) : base(parentNode, string.Empty, mandatory)
        {
            TotW = new MV(this, "TotW");
            TotVAr = new MV(this, "TotVAr");
            TotVA = new MV(this, "TotVA");
            TotPF = new MV(this, "TotPF");
            Hz = new MV(this, "Hz");
            PPV = new DEL(this, "PPV");
            PhV = new WYE(this, "PhV");
            A = new WYE(this, "A");
            W = new WYE(this, "W");
            VAr = new WYE(this, "VAr");
            VA = new WYE(this, "VA");
            PF = new WYE(this, "PF");
            Z = new WYE(this, "Z");
            // PNV is built for every edition but only listed outside edition 1.0.
            PNV = new WYE(this, "PNV");
            AvAPhs = new MV(this, "AvAPhs");
            AvPPVPhs = new MV(this, "AvPPVPhs");
            AvPhVPhs = new MV(this, "AvPhVPhs");
            AvWPhs = new MV(this, "AvWPhs");
            AvVAPhs = new MV(this, "AvVAPhs");
            AvVArPhs = new MV(this, "AvVArPhs");
            AvPFPhs = new MV(this, "AvPFPhs");
            AvZPhs = new MV(this, "AvZPhs");
            MaxAPhs = new MV(this, "MaxAPhs");
            MaxPPVPhs = new MV(this, "MaxPPVPhs");
            MaxPhVPhs = new MV(this, "MaxPhVPhs");
            MaxWPhs = new MV(this, "MaxWPhs");
            MaxVAPhs = new MV(this, "MaxVAPhs");
            MaxVArPhs = new MV(this, "MaxVArPhs");
            MaxPFPhs = new MV(this, "MaxPFPhs");
            MaxZPhs = new MV(this, "MaxZPhs");
            MinAPhs = new MV(this, "MinAPhs");
            MinPPVPhs = new MV(this, "MinPPVPhs");
            MinPhVPhs = new MV(this, "MinPhVPhs");
            MinWPhs = new MV(this, "MinWPhs");
            MinVAPhs = new MV(this, "MinVAPhs");
            MinVArPhs = new MV(this, "MinVArPhs");
            MinPFPhs = new MV(this, "MinPFPhs");
            MinZPhs = new MV(this, "MinZPhs");
            ClcTotVA = new EnumSettingGroup(this, "ClcTotVA");
            PFSign = new EnumSettingGroup(this, "PFSign");
            // Extension objects are limited to editions from 2.0 on and are marked as profile
            // data.
            ZPP = new DEL(this, "ZPP") { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            MaxPPZPhs = new MV(this, "MaxPPZPhs") { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            MinPPZPhs = new MV(this, "MinPPZPhs") { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };

            CorporateProfileCDC = new List<CDC>();
            CorporateProfileCDC.Add(ZPP);
            CorporateProfileCDC.Add(MaxPPZPhs);
            CorporateProfileCDC.Add(MinPPZPhs);
            // Called only after the list is filled, because InitNodes walks it in every edition
            // except 1.0.
            Init();
        }
        #endregion [Standard Constructor]

        #region [Custom Methods]

        /// <summary>
        /// No Mandatory flag is changed in this method, so every object keeps the value it was
        /// built with.
        /// </summary>
        public override void InitNodes()
        {
            // base.InitNodes() runs first, and everything below is appended after whatever it
            // leaves in Nodes.
            base.InitNodes();
            if (Edition == EditionType.Edition_1_0)
            {
                Nodes.Add(this.TotW);
                Nodes.Add(this.TotVAr);
                Nodes.Add(this.TotVA);
                Nodes.Add(this.TotPF);
                Nodes.Add(this.Hz);
                Nodes.Add(this.PPV);
                Nodes.Add(this.PhV);
                Nodes.Add(this.A);
                Nodes.Add(this.W);
                Nodes.Add(this.VAr);
                Nodes.Add(this.VA);
                Nodes.Add(this.PF);
                Nodes.Add(this.Z);
            }
            else
            {
                // Runs whether or not the extension objects are listed, keeping their IsExData
                // flag and child nodes in step with IsCorporateProfileEnable.
                foreach (var item in CorporateProfileCDC)
                {
                    item.IsExData = IsCorporateProfileEnable;
                    item.InitNodes();
                }

                Nodes.Add(this.TotW);
                Nodes.Add(this.TotVAr);
                Nodes.Add(this.TotVA);
                Nodes.Add(this.TotPF);
                Nodes.Add(this.Hz);
                Nodes.Add(this.PPV);
                // PNV sits between PPV and PhV, so from here on the positions differ from edition
                // 1.0.
                Nodes.Add(this.PNV);
                Nodes.Add(this.PhV);
                Nodes.Add(this.A);
                Nodes.Add(this.W);
                Nodes.Add(this.VAr);
                Nodes.Add(this.VA);
                Nodes.Add(this.PF);
                Nodes.Add(this.Z);
                // The extension objects are not added as one block. They follow Z, MaxZPhs and
                // MinZPhs respectively, and each is listed only when IsSupportCorporateProfile is
                // set.
                if (IsSupportCorporateProfile)
                {
                    Nodes.Add(this.ZPP);
                }
                Nodes.Add(this.AvAPhs);
                Nodes.Add(this.AvPPVPhs);
                Nodes.Add(this.AvPhVPhs);
                Nodes.Add(this.AvWPhs);
                Nodes.Add(this.AvVAPhs);
                Nodes.Add(this.AvVArPhs);
                Nodes.Add(this.AvPFPhs);
                Nodes.Add(this.AvZPhs);
                Nodes.Add(this.MaxAPhs);
                Nodes.Add(this.MaxPPVPhs);
                Nodes.Add(this.MaxPhVPhs);
                Nodes.Add(this.MaxWPhs);
                Nodes.Add(this.MaxVAPhs);
                Nodes.Add(this.MaxVArPhs);
                Nodes.Add(this.MaxPFPhs);
                Nodes.Add(this.MaxZPhs);
                if (IsSupportCorporateProfile)
                {
                    Nodes.Add(this.MaxPPZPhs);
                }
                Nodes.Add(this.MinAPhs);
                Nodes.Add(this.MinPPVPhs);
                Nodes.Add(this.MinPhVPhs);
                Nodes.Add(this.MinWPhs);
                Nodes.Add(this.MinVAPhs);
                Nodes.Add(this.MinVArPhs);
                Nodes.Add(this.MinPFPhs);
                Nodes.Add(this.MinZPhs);
                if (IsSupportCorporateProfile)
                {
                    Nodes.Add(this.MinPPZPhs);
                }
                // The two setting groups always close the list, after the minimum values.
                Nodes.Add(this.ClcTotVA);
                Nodes.Add(this.PFSign);
            }

            // Runs once the list is complete, so every listed object is refreshed, including the
            // extension objects when they are listed.
            Nodes.ForEach(x => x.UpdateSupport());
        }
        #endregion [Custom Methods]
    }
}
