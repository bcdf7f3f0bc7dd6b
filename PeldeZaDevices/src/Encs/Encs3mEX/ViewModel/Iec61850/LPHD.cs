/*
 * Builds the LPHD logical node view model. The constructor creates every data object once, and
 * InitNodes rebuilds Nodes from them whenever Init or UpdateEditionCurrentNode runs. Edition 1
 * yields a fixed twelve-object list. Any other edition yields fourteen objects, or thirty-four
 * when IsSupportCorporateProfile adds the twenty corporate-profile objects. Those twenty are kept
 * together in CorporateProfileCDC so InitNodes can push IsCorporateProfileEnable into each as
 * IsExData. That same flag decides whether eight standard objects are mandatory, while
 * IsSupportCorporateProfile only decides whether the profile objects are listed.
 */
using PeldeZa.Extensions;
using System.Windows;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    public class LPHD : LogicalNode
    {
        public override bool Mandatory => true;
        public override LogicalNodeType LnType => LogicalNodeType.LPHD;

        public override Visibility ContextMenuItemsVisibility => Visibility.Collapsed;

        public DeviceNameplate PhyNam { get; set; }

        public IntegerStatus PhyHealth { get; set; }

        public SinglePointStatus OutOv { get; set; }

        public SinglePointStatus Proxy { get; set; }

        public SinglePointStatus InOv { get; set; }

        public IntegerStatus NumPwrUp { get; set; }

        public IntegerStatus WrmStr { get; set; }
            
        public IntegerStatus WacTrg { get; set; }
            
        public SinglePointStatus PwrUp { get; set; }

        public SinglePointStatus PwrDn { get; set; }

        public SinglePointStatus PwrSupAlm { get; set; }

        public SPC RsStat { get; set; }

        /// <summary>
        /// Edition-2 counterpart of PhyHealth: an ENS rather than an IntegerStatus, yet built with
        /// the same name "PhyHealth", and InitNodes lists only one of the two for a given edition.
        /// </summary>
        public ENS PhyHealth_ed2_0 { get; set; }

        public IntegerStatus OpTmh { get; set; }

        public SPC Sim { get; set; }
            
        /// <summary>
        /// PwrFail through NamMaxDlRtg form the corporate-profile set: each gets EditionSupportList
        /// = EditionSince2_0 and IsCorporateProfile = true. Each also appears in
        /// CorporateProfileCDC and in the IsSupportCorporateProfile block of InitNodes, so adding
        /// one means touching all three places.
        /// </summary>
        public SinglePointStatus PwrFail { get; set; }
        public ENS RAMHealth { get; set; }
        public ENS ROMHealth { get; set; }
        public SinglePointStatus AdcFail { get; set; }
        public SinglePointStatus CPUFail { get; set; }
        public SinglePointStatus FWFail { get; set; }
        public ENS TmpHealth { get; set; }
        public SinglePointStatus AIunitSt1 { get; set; }
        public SinglePointStatus DIOunitSt1 { get; set; }
        public SinglePointStatus AuxIOUnitSt1 { get; set; }
        public SinglePointStatus SrvConn { get; set; }
        public SinglePointStatus CybSecEvt { get; set; }
        public SinglePointStatus MemRs { get; set; }
        public SinglePointStatus CRFail { get; set; }
        public SinglePointStatus CRChg { get; set; }
        public VSD NamVariant { get; set; }
        public VSD NamHzRtg { get; set; }
        public VSD NamAuxVRtg { get; set; }
        public VSD NamHoldRtg { get; set; }
        public VSD NamMaxDlRtg { get; set; }

        /// <summary>
        /// Holds the same twenty objects, in the same order, that InitNodes lists under
        /// IsSupportCorporateProfile, so their IsExData and InitNodes can be driven in one loop.
        /// </summary>
        private System.Collections.Generic.List<CDC> CorporateProfileCDC { get; set; }


        public LPHD(LogicalDevice parentNode) : this(parentNode, false){}
        public LPHD(LogicalDevice parentNode, bool mandatory) : base(parentNode, string.Empty, mandatory)
        {
            // These fifteen objects are built whatever the edition; InitNodes later picks twelve
            // of them for edition 1 and fourteen for any other edition.
            this.PhyNam = new DeviceNameplate(this, nameof(PhyNam), true);
            this.PhyHealth = new IntegerStatus(this, nameof(PhyHealth), true);
            this.OutOv = new SinglePointStatus(this, nameof(OutOv));
            this.Proxy = new SinglePointStatus(this, nameof(Proxy), true);
            this.InOv = new SinglePointStatus(this, nameof(InOv));
            this.NumPwrUp = new IntegerStatus(this, nameof(NumPwrUp));
            this.WrmStr = new IntegerStatus(this, nameof(WrmStr));
            this.WacTrg = new IntegerStatus(this, nameof(WacTrg));
            this.PwrUp = new SinglePointStatus(this, nameof(PwrUp));
            this.PwrDn = new SinglePointStatus(this, nameof(PwrDn));
            this.PwrSupAlm = new SinglePointStatus(this, nameof(PwrSupAlm));
            this.RsStat = new SPC(this, nameof(RsStat));
            this.PhyHealth_ed2_0 = new ENS(this, nameof(PhyHealth), true);
            this.OpTmh = new IntegerStatus(this, nameof(OpTmh));
            this.Sim = new SPC(this, nameof(Sim));

            // The fifteen status-type profile objects pass true as a third constructor argument,
            // while the five VSD objects below use the two-argument form.
            this.PwrFail = new SinglePointStatus(this, nameof(PwrFail), true) 
            {
                EditionSupportList = EditionSince2_0,
                IsCorporateProfile = true
            };
            this.RAMHealth = new ENS(this, nameof(RAMHealth), true)
            {
                EditionSupportList = EditionSince2_0,
                IsCorporateProfile = true
            };
            this.ROMHealth = new ENS(this, nameof(ROMHealth), true)
            {
                EditionSupportList = EditionSince2_0,
                IsCorporateProfile = true
            };
            this.AdcFail = new SinglePointStatus(this, nameof(AdcFail), true)
            {
                EditionSupportList = EditionSince2_0,
                IsCorporateProfile = true
            };
            this.CPUFail = new SinglePointStatus(this, nameof(CPUFail), true)
            {
                EditionSupportList = EditionSince2_0,
                IsCorporateProfile = true
            };
            this.FWFail = new SinglePointStatus(this, nameof(FWFail), true)
            {
                EditionSupportList = EditionSince2_0,
                IsCorporateProfile = true
            };
            this.TmpHealth = new ENS(this, nameof(TmpHealth), true)
            {
                EditionSupportList = EditionSince2_0,
                IsCorporateProfile = true
            };
            this.AIunitSt1 = new SinglePointStatus(this, nameof(AIunitSt1), true)
            {
                EditionSupportList = EditionSince2_0,
                IsCorporateProfile = true
            };
            this.DIOunitSt1 = new SinglePointStatus(this, nameof(DIOunitSt1), true)
            {
                EditionSupportList = EditionSince2_0,
                IsCorporateProfile = true
            };
            this.AuxIOUnitSt1 = new SinglePointStatus(this, nameof(AuxIOUnitSt1), true)
            {
                EditionSupportList = EditionSince2_0,
                IsCorporateProfile = true
            };
            this.SrvConn = new SinglePointStatus(this, nameof(SrvConn), true)
            {
                EditionSupportList = EditionSince2_0,
                IsCorporateProfile = true
            };
            this.CybSecEvt = new SinglePointStatus(this, nameof(CybSecEvt), true)
            {
                EditionSupportList = EditionSince2_0,
                IsCorporateProfile = true
            };
            this.MemRs = new SinglePointStatus(this, nameof(MemRs), true)
            {
                EditionSupportList = EditionSince2_0,
                IsCorporateProfile = true
            };
            this.CRFail = new SinglePointStatus(this, nameof(CRFail), true)
            {
                EditionSupportList = EditionSince2_0,
                IsCorporateProfile = true
            };
            this.CRChg = new SinglePointStatus(this, nameof(CRChg), true)
            {
                EditionSupportList = EditionSince2_0,
                IsCorporateProfile = true
            };
            this.NamVariant = new VSD(this, nameof(NamVariant))
            {
                EditionSupportList = EditionSince2_0,
                IsCorporateProfile = true
            };
            this.NamHzRtg = new VSD(this, nameof(NamHzRtg))
            {
                EditionSupportList = EditionSince2_0,
                IsCorporateProfile = true
            };
            this.NamAuxVRtg = new VSD(this, nameof(NamAuxVRtg))
            {
                EditionSupportList = EditionSince2_0,
                IsCorporateProfile = true
            };
            this.NamHoldRtg = new VSD(this, nameof(NamHoldRtg))
            {
                EditionSupportList = EditionSince2_0,
                IsCorporateProfile = true
            };
            this.NamMaxDlRtg = new VSD(this, nameof(NamMaxDlRtg))
            {
                EditionSupportList = EditionSince2_0,
                IsCorporateProfile = true
            };


            // Filled before Init runs, because the edition-2 branch of InitNodes loops over this
            // list and would find it null if Init were called earlier.
            this.CorporateProfileCDC = new System.Collections.Generic.List<CDC>();
            this.CorporateProfileCDC.Add(this.PwrFail);
            this.CorporateProfileCDC.Add(this.RAMHealth);
            this.CorporateProfileCDC.Add(this.ROMHealth);
            this.CorporateProfileCDC.Add(this.AdcFail);
            this.CorporateProfileCDC.Add(this.CPUFail);
            this.CorporateProfileCDC.Add(this.FWFail);
            this.CorporateProfileCDC.Add(this.TmpHealth);
            this.CorporateProfileCDC.Add(this.AIunitSt1);
            this.CorporateProfileCDC.Add(this.DIOunitSt1);
            this.CorporateProfileCDC.Add(this.AuxIOUnitSt1);
            this.CorporateProfileCDC.Add(this.SrvConn);
            this.CorporateProfileCDC.Add(this.CybSecEvt);
            this.CorporateProfileCDC.Add(this.MemRs);
            this.CorporateProfileCDC.Add(this.CRFail);
            this.CorporateProfileCDC.Add(this.CRChg);

            this.CorporateProfileCDC.Add(this.NamVariant);
            this.CorporateProfileCDC.Add(this.NamHzRtg);
            this.CorporateProfileCDC.Add(this.NamAuxVRtg);
            this.CorporateProfileCDC.Add(this.NamHoldRtg);
            this.CorporateProfileCDC.Add(this.NamMaxDlRtg);

            // Last step, so every field and the profile list exist when InitNodes builds Nodes.
            this.Init();
        }

        /// <summary>
        /// Rebuilds Nodes from scratch; the Clear call keeps repeated calls, one per edition
        /// change, from duplicating entries.
        /// </summary>
        public virtual void InitNodes()
        {
            this.Nodes.Clear();

            // Edition 1 gets twelve objects, with PhyHealth as an IntegerStatus and no OpTmh, Sim
            // or profile objects; this branch assigns no Mandatory flags.
            if (this.Edition == EditionEnum.edition1)
            {
                this.Nodes.Add(this.PhyNam);
                this.Nodes.Add(this.PhyHealth);
                this.Nodes.Add(this.OutOv);
                this.Nodes.Add(this.Proxy);
                this.Nodes.Add(this.InOv);
                this.Nodes.Add(this.NumPwrUp);
                this.Nodes.Add(this.WrmStr);
                this.Nodes.Add(this.WacTrg);
                this.Nodes.Add(this.PwrUp);
                this.Nodes.Add(this.PwrDn);
                this.Nodes.Add(this.PwrSupAlm);
                this.Nodes.Add(this.RsStat);
            }
            else
            {
                // Any edition other than edition1 lands here; these eight standard objects are
                // mandatory exactly when the corporate profile is enabled.
                this.NumPwrUp.Mandatory = this.IsCorporateProfileEnable;
                this.WrmStr.Mandatory = this.IsCorporateProfileEnable;
                this.WacTrg.Mandatory = this.IsCorporateProfileEnable;
                this.PwrUp.Mandatory = this.IsCorporateProfileEnable;
                this.PwrDn.Mandatory = this.IsCorporateProfileEnable;
                this.PwrSupAlm.Mandatory = this.IsCorporateProfileEnable;
                this.RsStat.Mandatory = this.IsCorporateProfileEnable;
                this.Sim.Mandatory = this.IsCorporateProfileEnable;

                // IsExData is set before each object's own InitNodes, so that rebuild sees the
                // current flag; this runs for all twenty even when IsSupportCorporateProfile later
                // keeps them out of Nodes.
                foreach(var profileCDC in this.CorporateProfileCDC)
                {
                    profileCDC.IsExData = this.IsCorporateProfileEnable;
                    profileCDC.InitNodes();
                }

                // The add order is the order of Nodes: twelve standard objects, the optional
                // profile block, then RsStat and Sim, giving 12 + 20 + 2 = 34 entries with profile
                // support and 14 without.
                this.Nodes.Add(this.PhyNam);
                this.Nodes.Add(this.PhyHealth_ed2_0);
                this.Nodes.Add(this.OutOv);
                this.Nodes.Add(this.Proxy);
                this.Nodes.Add(this.InOv);
                this.Nodes.Add(this.OpTmh);
                this.Nodes.Add(this.NumPwrUp);
                this.Nodes.Add(this.WrmStr);
                this.Nodes.Add(this.WacTrg);
                this.Nodes.Add(this.PwrUp);
                this.Nodes.Add(this.PwrDn);
                this.Nodes.Add(this.PwrSupAlm);

                // Listing depends on support alone, apart from IsCorporateProfileEnable, so a
                // supported but disabled profile still lists all twenty objects, just with
                // IsExData false.
                if (this.IsSupportCorporateProfile)
                {
                    this.Nodes.Add(this.PwrFail);
                    this.Nodes.Add(this.RAMHealth);
                    this.Nodes.Add(this.ROMHealth);
                    this.Nodes.Add(this.AdcFail);
                    this.Nodes.Add(this.CPUFail);
                    this.Nodes.Add(this.FWFail);
                    this.Nodes.Add(this.TmpHealth);
                    this.Nodes.Add(this.AIunitSt1);
                    this.Nodes.Add(this.DIOunitSt1);
                    this.Nodes.Add(this.AuxIOUnitSt1);
                    this.Nodes.Add(this.SrvConn);
                    this.Nodes.Add(this.CybSecEvt);
                    this.Nodes.Add(this.MemRs);
                    this.Nodes.Add(this.CRFail);
                    this.Nodes.Add(this.CRChg);

                    this.Nodes.Add(this.NamVariant);
                    this.Nodes.Add(this.NamHzRtg);
                    this.Nodes.Add(this.NamAuxVRtg);
                    this.Nodes.Add(this.NamHoldRtg);
                    this.Nodes.Add(this.NamMaxDlRtg);
                }

                this.Nodes.Add(this.RsStat);
                this.Nodes.Add(this.Sim);
            }

            // Each listed object refreshes its support only after the list is complete, in either
            // edition.
            this.Nodes.ForEach(x => x.UpdateSupport());
        }

        /// <summary>
        /// Only rebuilds Nodes; the constructor calls it as its last step.
        /// </summary>
        public virtual void Init()
        {
            this.InitNodes();
        }

        /// <summary>
        /// An edition change rebuilds the whole list, since both branches of InitNodes depend on
        /// Edition.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
            this.InitNodes();
        }
    }
}
