/*
 * Models the LPHD logical node, which lists physical-device status, counters and nameplate data
 * under a logical device and always reports itself mandatory. The constructor creates 35 data
 * objects once. Twenty of them are limited to EditionSince2_0 and flagged IsCorporateProfile, and
 * the constructor collects those twenty in CorporateProfileCDC before calling Init. Init and
 * UpdateEditionCurrentNode both go through InitNodes, which clears Nodes and rebuilds it for the
 * current edition and corporate-profile flags. For example, Edition_1_0 yields 12 entries, and any
 * other edition yields 14, or 34 when IsSupportCorporateProfile is true.
 */
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850;
using PeldeZa.Extensions;
using System.Collections.Generic;
using System.Windows;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class LPHD : LogicalNode
    {
        /// <summary>
        /// Constant, so the mandatory constructor argument does not change what LPHD reports here.
        /// </summary>
        public override bool Mandatory => true;
        public override LogicalNodeType LnType => LogicalNodeType.LPHD;
        public override Visibility ContextMenuItemsVisibility => Visibility.Collapsed;

        #region [Data Objects]
        public DPL PhyNam { get; set; }                         // Physical device name plate
        public INS PhyHealth { get; set; }                      // Physical device health
        public SinglePointStatus OutOv { get; set; }
        public SinglePointStatus Proxy { get; set; }
        public SinglePointStatus InOv { get; set; }
        public INS NumPwrUp { get; set; }                       // Number of power ups
        public INS WrmStr { get; set; }                         // Number of warm starts
        public INS WacTrg { get; set; }                         // Number of watchdog triggers
        public SinglePointStatus PwrUp { get; set; }            // Power up detected
        public SinglePointStatus PwrDn { get; set; }            // Power down detected
        public SinglePointStatus PwrSupAlm { get; set; }        // Power supply alarm
        public SPC RsStat { get; set; }                         // Reset device statistics
        /// <summary>
        /// ENS counterpart of PhyHealth built with the same data-object name "PhyHealth". InitNodes
        /// puts exactly one of the two into Nodes, the INS for Edition_1_0 and this one otherwise,
        /// so the name never appears twice.
        /// </summary>
        public ENS PhyHealth_ed2_0 { get; set; }                // Physical device health
        public INS OpTmh { get; set; }                          // Cumulative operating time of the equipment. This count shall be changed whenever the equipment is in service.
        public SPC Sim { get; set; }
        public SinglePointStatus PwrFail { get; set; }          // Domain Specific Extension (non-standard)
        public ENS RAMHealth { get; set; }                      // RAM health
        public ENS ROMHealth { get; set; }                      // ROM health
        public SinglePointStatus AdcFail { get; set; }          // ADC failure
        public SinglePointStatus CPUFail { get; set; }          // CPU failure
        public SinglePointStatus FWFail { get; set; }           // Firmware integrity failure
        public ENS TmpHealth { get; set; }                      // Temperature health
        public SinglePointStatus AIunitSt1 { get; set; }        // Analog input program state
        public SinglePointStatus DIOunitSt1 { get; set; }       // Digital input/output program state
        public SinglePointStatus AuxIOUnitSt1 { get; set; }     // Auxiliary program state
        public SinglePointStatus SrvConn { get; set; }          // Server connectivity
        public SinglePointStatus CybSecEvt { get; set; }        // Cyber security event
        public SinglePointStatus MemRs { get; set; }            // Memory reset
        public SinglePointStatus CRFail { get; set; }           // Remote config read failure
        public SinglePointStatus CRChg { get; set; }            // Remote config change
        public VisibleStringDescription NamVariant { get; set; }    // Nameplate: Device Variant
        public VisibleStringDescription NamHzRtg { get; set; }      // Nameplate: Rated Frequency
        public VisibleStringDescription NamAuxVRtg { get; set; }    // Nameplate: Rated Auxiliary Voltage
        public VisibleStringDescription NamHoldRtg { get; set; }    // Nameplate: Hold Time Rating
        public VisibleStringDescription NamMaxDlRtg { get; set; }   // Nameplate: Maximum Delay Rating

        /// <summary>
        /// Holds the same twenty objects that are built with IsCorporateProfile set. InitNodes
        /// walks this list to push IsExData into each of them and to rebuild their own children.
        /// </summary>
        private List<CDC> CorporateProfileCDC { get; set; }
        #endregion [Data Objects]

        #region [Standard Constructor]
        /// <summary>
        /// Delegates with mandatory set to false.
        /// </summary>
        public LPHD(LogicalDevice parentNode) : this(parentNode, false)
        {

        }

        public LPHD(LogicalDevice parentNode, bool mandatory)
             : base(parentNode, string.Empty, mandatory)
        {
            PhyNam = new DPL(this, "PhyNam", true);
            PhyHealth = new INS(this, "PhyHealth", true);
            OutOv = new SinglePointStatus(this, "OutOv");
            Proxy = new SinglePointStatus(this, "Proxy", true);
            InOv = new SinglePointStatus(this, "InOv");
            NumPwrUp = new INS(this, "NumPwrUp");
            WrmStr = new INS(this, "WrmStr");
            WacTrg = new INS(this, "WacTrg");
            PwrUp = new SinglePointStatus(this, "PwrUp");
            PwrDn = new SinglePointStatus(this, "PwrDn");
            PwrSupAlm = new SinglePointStatus(this, "PwrSupAlm");
            RsStat = new SPC(this, "RsStat");
            PhyHealth_ed2_0 = new ENS(this, "PhyHealth", true);
            OpTmh = new INS(this, "OpTmh");
            Sim = new SPC(this, "Sim");
            // From here to NamMaxDlRtg, each object is limited by EditionSupportList to
            // EditionSince2_0 and marked IsCorporateProfile. Each one is also added to
            // CorporateProfileCDC below, so adding a new object of this kind takes both steps.
            PwrFail = new SinglePointStatus(this, "PwrFail", true) { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            RAMHealth = new ENS(this, "RAMHealth", true) { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            ROMHealth = new ENS(this, "ROMHealth", true) { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            AdcFail = new SinglePointStatus(this, "AdcFail", true) { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            CPUFail = new SinglePointStatus(this, "CPUFail", true) { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            FWFail = new SinglePointStatus(this, "FWFail", true) { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            TmpHealth = new ENS(this, "TmpHealth", true) { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            AIunitSt1 = new SinglePointStatus(this, "AIunitSt1", true) { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            DIOunitSt1 = new SinglePointStatus(this, "DIOunitSt1", true) { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            AuxIOUnitSt1 = new SinglePointStatus(this, "AuxIOUnitSt1", true) { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            SrvConn = new SinglePointStatus(this, "SrvConn", true) { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            CybSecEvt = new SinglePointStatus(this, "CybSecEvt", true) { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            MemRs = new SinglePointStatus(this, "MemRs", true) { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            CRFail = new SinglePointStatus(this, "CRFail", true) { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            CRChg = new SinglePointStatus(this, "CRChg", true) { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            NamVariant = new VisibleStringDescription(this, "NamVariant") { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            NamHzRtg = new VisibleStringDescription(this, "NamHzRtg") { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            NamAuxVRtg = new VisibleStringDescription(this, "NamAuxVRtg") { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            NamHoldRtg = new VisibleStringDescription(this, "NamHoldRtg") { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            NamMaxDlRtg = new VisibleStringDescription(this, "NamMaxDlRtg") { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };

            // The list is filled before Init because, for any edition other than Edition_1_0,
            // InitNodes iterates it; calling Init earlier would meet a null list.
            CorporateProfileCDC = new List<CDC>();
            CorporateProfileCDC.Add(PwrFail);
            CorporateProfileCDC.Add(RAMHealth);
            CorporateProfileCDC.Add(ROMHealth);
            CorporateProfileCDC.Add(AdcFail);
            CorporateProfileCDC.Add(CPUFail);
            CorporateProfileCDC.Add(FWFail);
            CorporateProfileCDC.Add(TmpHealth);
            CorporateProfileCDC.Add(AIunitSt1);
            CorporateProfileCDC.Add(DIOunitSt1);
            CorporateProfileCDC.Add(AuxIOUnitSt1);
            CorporateProfileCDC.Add(SrvConn);
            CorporateProfileCDC.Add(CybSecEvt);
            CorporateProfileCDC.Add(MemRs);
            CorporateProfileCDC.Add(CRFail);
            CorporateProfileCDC.Add(CRChg);
            CorporateProfileCDC.Add(NamVariant);
            CorporateProfileCDC.Add(NamHzRtg);
            CorporateProfileCDC.Add(NamAuxVRtg);
            CorporateProfileCDC.Add(NamHoldRtg);
            CorporateProfileCDC.Add(NamMaxDlRtg);

            // Init runs last, once every field that InitNodes reads is assigned.
            Init();
        }

        #endregion
        #region [Custom Methods]
        public virtual void InitNodes()
        {
            // InitNodes runs at construction and again on every edition update, so clearing first
            // keeps the rebuilt list from piling onto the old one.
            Nodes.Clear();
            // Edition_1_0 shows the twelve original objects, with PhyHealth as INS, and leaves
            // every Mandatory flag and IsExData untouched.
            if (Edition == EditionType.Edition_1_0)
            {
                Nodes.Add(this.PhyNam);
                Nodes.Add(this.PhyHealth);
                Nodes.Add(this.OutOv);
                Nodes.Add(this.Proxy);
                Nodes.Add(this.InOv);
                Nodes.Add(this.NumPwrUp);
                Nodes.Add(this.WrmStr);
                Nodes.Add(this.WacTrg);
                Nodes.Add(this.PwrUp);
                Nodes.Add(this.PwrDn);
                Nodes.Add(this.PwrSupAlm);
                Nodes.Add(this.RsStat);
            }
            else
            {
                // These eight flags follow IsCorporateProfileEnable only in this branch; with
                // Edition_1_0 they keep whatever value they last had.
                NumPwrUp.Mandatory = IsCorporateProfileEnable;
                WrmStr.Mandatory = IsCorporateProfileEnable;
                WacTrg.Mandatory = IsCorporateProfileEnable;
                PwrUp.Mandatory = IsCorporateProfileEnable;
                PwrDn.Mandatory = IsCorporateProfileEnable;
                PwrSupAlm.Mandatory = IsCorporateProfileEnable;
                RsStat.Mandatory = IsCorporateProfileEnable;
                Sim.Mandatory = IsCorporateProfileEnable;

                // Every corporate-profile object gets IsExData and rebuilds its children here,
                // even when IsSupportCorporateProfile keeps it out of Nodes below. IsExData
                // therefore follows the enable flag, while list membership follows the support
                // flag.
                foreach (var item in CorporateProfileCDC)
                {
                    item.IsExData = IsCorporateProfileEnable;
                    item.InitNodes();
                }

                Nodes.Add(this.PhyNam);
                Nodes.Add(this.PhyHealth_ed2_0);
                Nodes.Add(this.OutOv);
                Nodes.Add(this.Proxy);
                Nodes.Add(this.InOv);
                Nodes.Add(this.OpTmh);
                Nodes.Add(this.NumPwrUp);
                Nodes.Add(this.WrmStr);
                Nodes.Add(this.WacTrg);
                Nodes.Add(this.PwrUp);
                Nodes.Add(this.PwrDn);
                Nodes.Add(this.PwrSupAlm);
                // The twenty corporate-profile objects go between PwrSupAlm and RsStat, so RsStat
                // and Sim stay last in Nodes either way.
                if (IsSupportCorporateProfile)
                {
                    Nodes.Add(this.PwrFail);
                    Nodes.Add(this.RAMHealth);
                    Nodes.Add(this.ROMHealth);
                    Nodes.Add(this.AdcFail);
                    Nodes.Add(this.CPUFail);
                    Nodes.Add(this.FWFail);
                    Nodes.Add(this.TmpHealth);
                    Nodes.Add(this.AIunitSt1);
                    Nodes.Add(this.DIOunitSt1);
                    Nodes.Add(this.AuxIOUnitSt1);
                    Nodes.Add(this.SrvConn);
                    Nodes.Add(this.CybSecEvt);
                    Nodes.Add(this.MemRs);
                    Nodes.Add(this.CRFail);
                    Nodes.Add(this.CRChg);
                    Nodes.Add(this.NamVariant);
                    Nodes.Add(this.NamHzRtg);
                    Nodes.Add(this.NamAuxVRtg);
                    Nodes.Add(this.NamHoldRtg);
                    Nodes.Add(this.NamMaxDlRtg);
                }
                Nodes.Add(this.RsStat);
                Nodes.Add(this.Sim);
            }


            // Called once the list is final, so each listed object refreshes its support for the
            // current state; objects left out of Nodes are not refreshed here.
            Nodes.ForEach(x => x.UpdateSupport());
        }

        public virtual void Init()
        {
            // The constructor reaches InitNodes through this method, which only forwards the call.
            InitNodes();
        }

        public override void UpdateEditionCurrentNode()
        {
            // An edition change rebuilds Nodes from scratch along the same path as construction.
            InitNodes();
        }
        #endregion
    }
}
