/*
 * Models a logical node's data objects for two editions, plus an optional set of 20 status and
 * description objects marked as corporate profile. The constructor builds every object once and
 * records those 20 in a private list in the order they are later added. InitNodes clears Nodes and
 * rebuilds it from the current Edition, IsCorporateProfileEnable and IsSupportCorporateProfile.
 * Init and UpdateEditionCurrentNode both just call InitNodes, so any change of edition rebuilds
 * the list from scratch rather than patching it.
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
    /// <summary>
    /// Derives from LogicalNode, not COMMON like the other nodes here, so InitNodes calls no base
    /// method and fills Nodes by itself.
    /// </summary>
    [Serializable]
    public class LPHD : LogicalNode
    {
        #region Properties

        /// <summary>
        /// Always true, whatever mandatory argument reached the base constructor.
        /// </summary>
        public override bool Mandatory
        {
            get 
            { 
                return true; 
            }
        }

        public override LogicalNodeType LnType
        {
            get 
            {
                return LogicalNodeType.LPHD; 
            }
        }

        public override Visibility ContextMenuItemsVisibility
        {
            get 
            { 
                /*设置无法删除*/
                return Visibility.Collapsed; 
            }
        }

        public DeviceNamePlate PhyNam { get; set; }
        /// <summary>
        /// Edition 1 health object. It shares the data name "PhyHealth" with PhyHealth_ed2_0, an
        /// EnumStatus. InitNodes puts only one of the two into Nodes, so a rebuilt list never holds
        /// that name twice.
        /// </summary>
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
        public SinglePointControl RsStat { get; set; }

        /*Edition2*/
        public EnumStatus PhyHealth_ed2_0 { get; set; }
        /// <summary>
        /// OpTmh and Sim are created in every edition, but only the later-edition branch of
        /// InitNodes adds them.
        /// </summary>
        public IntegerStatus OpTmh { get; set; }
        public SinglePointControl Sim { get; set; }

        /*Corporate Profile*/
        public SinglePointStatus PwrFail { get; set; }
        public EnumStatus RAMHealth { get; set; }
        public EnumStatus ROMHealth { get; set; }
        public SinglePointStatus AdcFail { get; set; }
        public SinglePointStatus CPUFail { get; set; }
        public SinglePointStatus FWFail { get; set; }
        public EnumStatus TmpHealth { get; set; }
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
        /// Holds the same 20 objects that InitNodes adds under IsSupportCorporateProfile, so the
        /// loop there can set IsExData and rebuild each object's children without naming them
        /// again. Only the constructor assigns and fills it.
        /// </summary>
        private List<CDC> CorporateProfileCDC { get; set; }
        #endregion

        #region Construction

        /// <summary>
        /// Delegates with mandatory false. The Mandatory override still reports true.
        /// </summary>
        public LPHD(LogicalDevice parentNode): this(parentNode, false)
        { }

        public LPHD(LogicalDevice parentNode, bool mandatory)
            : base(parentNode, string.Empty, mandatory)
        {
            PhyNam = new DeviceNamePlate(this, "PhyNam", true);
            PhyHealth = new IntegerStatus(this, "PhyHealth", true);
            OutOv = new SinglePointStatus(this, "OutOv");
            Proxy = new SinglePointStatus(this, "Proxy", true);
            InOv = new SinglePointStatus(this, "InOv");
            NumPwrUp = new IntegerStatus(this, "NumPwrUp");
            WrmStr = new IntegerStatus(this, "WrmStr");
            WacTrg = new IntegerStatus(this, "WacTrg");
            PwrUp = new SinglePointStatus(this, "PwrUp");
            PwrDn = new SinglePointStatus(this, "PwrDn");
            PwrSupAlm = new SinglePointStatus(this, "PwrSupAlm");
            RsStat = new SinglePointControl(this, "RsStat");

            /*Edition 2*/
            PhyHealth_ed2_0 = new EnumStatus(this, "PhyHealth", true);
            OpTmh = new IntegerStatus(this, "OpTmh");
            Sim = new SinglePointControl(this, "Sim");

            /*Corporate Profile*/
            PwrFail = new SinglePointStatus(this, "PwrFail", true) { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            // Like PwrFail above, all 20 corporate objects get EditionSupportList =
            // EditionSince2_0 and IsCorporateProfile = true at creation. The edition 1 and edition
            // 2 objects above get neither.
            RAMHealth = new EnumStatus(this, "RAMHealth", true) { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            ROMHealth = new EnumStatus(this, "ROMHealth", true) { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            AdcFail = new SinglePointStatus(this, "AdcFail", true) { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            CPUFail = new SinglePointStatus(this, "CPUFail", true) { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            FWFail = new SinglePointStatus(this, "FWFail", true) { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            TmpHealth = new EnumStatus(this, "TmpHealth", true) { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            AIunitSt1 = new SinglePointStatus(this, "AIunitSt1", true) { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            DIOunitSt1 = new SinglePointStatus(this, "DIOunitSt1", true) { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            AuxIOUnitSt1 = new SinglePointStatus(this, "AuxIOUnitSt1", true) { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            SrvConn = new SinglePointStatus(this, "SrvConn", true) { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            CybSecEvt = new SinglePointStatus(this, "CybSecEvt", true) { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            MemRs = new SinglePointStatus(this, "MemRs", true) { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            CRFail = new SinglePointStatus(this, "CRFail", true) { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            CRChg = new SinglePointStatus(this, "CRChg", true) { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            NamVariant = new VSD(this, "NamVariant") { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            NamHzRtg = new VSD(this, "NamHzRtg") { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            NamAuxVRtg = new VSD(this, "NamAuxVRtg") { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            NamHoldRtg = new VSD(this, "NamHoldRtg") { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            NamMaxDlRtg = new VSD(this, "NamMaxDlRtg") { EditionSupportList = EditionSince2_0, IsCorporateProfile = true };
            // Entries go in the same order InitNodes later adds them to Nodes: PwrFail first,
            // NamMaxDlRtg last.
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
            // Init is virtual and called last. An override in a derived class would run before
            // that class's own constructor body, so it must not rely on fields that body sets.
            Init();
        }
        #endregion

        #region Public Functions

        /// <summary>
        /// Rebuilds Nodes for the current edition. Edition 1 gives 12 nodes. A later edition gives
        /// 14 without corporate support, or 34 with it (12 core, plus 20 corporate, plus RsStat and
        /// Sim).
        /// </summary>
        public virtual void InitNodes()
        {
            // Clearing first makes repeated calls, from Init and from each
            // UpdateEditionCurrentNode, produce one copy of each object instead of appending
            // duplicates.
            Nodes.Clear();

            // The edition 1 branch does not touch Mandatory or IsExData. Values set by an earlier
            // run under a later edition stay on those objects.
            if (Edition == EditionEnum.edition1)
            {
                Nodes.Add(PhyNam);
                Nodes.Add(PhyHealth);
                Nodes.Add(OutOv);
                Nodes.Add(Proxy);
                Nodes.Add(InOv);
                Nodes.Add(NumPwrUp);
                Nodes.Add(WrmStr);
                Nodes.Add(WacTrg);
                Nodes.Add(PwrUp);
                Nodes.Add(PwrDn);
                Nodes.Add(PwrSupAlm);
                Nodes.Add(RsStat);
            }
            else
            {
                // These eight follow IsCorporateProfileEnable. PhyNam, PhyHealth_ed2_0, OutOv,
                // Proxy, InOv and OpTmh keep the flag they were constructed with.
                NumPwrUp.Mandatory = IsCorporateProfileEnable;
                WrmStr.Mandatory = IsCorporateProfileEnable;
                WacTrg.Mandatory = IsCorporateProfileEnable;
                PwrUp.Mandatory = IsCorporateProfileEnable;
                PwrDn.Mandatory = IsCorporateProfileEnable;
                PwrSupAlm.Mandatory = IsCorporateProfileEnable;
                RsStat.Mandatory = IsCorporateProfileEnable;
                Sim.Mandatory = IsCorporateProfileEnable;

                // Runs for all 20 objects whether or not IsSupportCorporateProfile later adds them
                // to Nodes. Each object's InitNodes runs after its IsExData is set, so its
                // children are rebuilt under the new value.
                foreach (var cdc in CorporateProfileCDC)
                {
                    cdc.IsExData = IsCorporateProfileEnable;
                    cdc.InitNodes();
                }

                // Twelve core nodes: PhyHealth_ed2_0 replaces PhyHealth, and OpTmh is inserted
                // after InOv, so positions differ from edition 1 from the second node on.
                Nodes.Add(PhyNam);
                Nodes.Add(PhyHealth_ed2_0);
                Nodes.Add(OutOv);
                Nodes.Add(Proxy);
                Nodes.Add(InOv);
                Nodes.Add(OpTmh);
                Nodes.Add(NumPwrUp);
                Nodes.Add(WrmStr);
                Nodes.Add(WacTrg);
                Nodes.Add(PwrUp);
                Nodes.Add(PwrDn);
                Nodes.Add(PwrSupAlm);

                // Decides membership only. IsCorporateProfileEnable never adds or removes nodes,
                // it only sets flags. With support, the corporate block sits at positions 12 to
                // 31, counting from 0.
                if (IsSupportCorporateProfile)
                {
                    Nodes.Add(PwrFail);
                    Nodes.Add(RAMHealth);
                    Nodes.Add(ROMHealth);
                    Nodes.Add(AdcFail);
                    Nodes.Add(CPUFail);
                    Nodes.Add(FWFail);
                    Nodes.Add(TmpHealth);
                    Nodes.Add(AIunitSt1);
                    Nodes.Add(DIOunitSt1);
                    Nodes.Add(AuxIOUnitSt1);
                    Nodes.Add(SrvConn);
                    Nodes.Add(CybSecEvt);
                    Nodes.Add(MemRs);
                    Nodes.Add(CRFail);
                    Nodes.Add(CRChg);
                    Nodes.Add(NamVariant);
                    Nodes.Add(NamHzRtg);
                    Nodes.Add(NamAuxVRtg);
                    Nodes.Add(NamHoldRtg);
                    Nodes.Add(NamMaxDlRtg);
                }

                // RsStat and Sim are appended after the optional block, so they stay last in both
                // cases: positions 12 and 13 without support, 32 and 33 with it.
                Nodes.Add(RsStat);
                Nodes.Add(Sim);
            }

            // Runs once per node, only after the list and every flag above are final.
            Nodes.ForEach(x => x.UpdateSupport());
        }

        /// <summary>
        /// Called from the constructor once all fields exist. It only rebuilds the node list.
        /// </summary>
        public virtual void Init()
        {
            InitNodes();
        }

        /// <summary>
        /// Changing the edition rebuilds the whole list through InitNodes, including the Mandatory
        /// and IsExData updates in the later-edition branch.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
            InitNodes();
        }
        #endregion
    }
}
