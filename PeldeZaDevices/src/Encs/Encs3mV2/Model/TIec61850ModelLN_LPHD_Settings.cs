/*
 * Builds the settings tree for one logical node. The constructor creates one CDC settings object
 * per data object, all bound to the same Encs3mV2Model. It then appends to the inherited Nodes
 * collection only those objects that the configured IEC 61850 edition and
 * IsSupportCorporateProfile call for. Nothing in this class revisits that choice after
 * construction. Properties hold their objects even when those objects are left out of Nodes.
 */
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    [DataContract]
    public class TIec61850ModelLN_LPHD_Settings : TIec61850ModelCDC_NodeLN
    {
        /// <summary>
        /// The twelve properties from PhyNam through RsStat are exactly the set the 2003 branch
        /// adds to Nodes, in this declaration order.
        /// </summary>
        public TIec61850ModelCDC_DPL_Settings PhyNam { get; set; }

        public TIec61850ModelCDC_INS_Settings PhyHealth { get; set; }

        public TIec61850ModelCDC_SPS_Settings OutOv { get; set; }
        public TIec61850ModelCDC_SPS_Settings Proxy { get; set; }
        public TIec61850ModelCDC_SPS_Settings InOv { get; set; }
        public TIec61850ModelCDC_INS_Settings NumPwrUp { get; set; }
        public TIec61850ModelCDC_INS_Settings WrmStr { get; set; }
        public TIec61850ModelCDC_INS_Settings WacTrg { get; set; }
        public TIec61850ModelCDC_SPS_Settings PwrUp { get; set; }
        public TIec61850ModelCDC_SPS_Settings PwrDn { get; set; }
        public TIec61850ModelCDC_SPS_Settings PwrSupAlm { get; set; }
        public TIec61850ModelCDC_SPC_Settings RsStat { get; set; }

        /// <summary>
        /// From here on, properties reach Nodes only through the non-2003 branch. PhyHealth_ed2_0,
        /// OpTmh and Sim are added whenever that branch runs. The twenty from PwrFail through
        /// NamMaxDlRtg are added only when IsSupportCorporateProfile is also true.
        /// </summary>
        public TIec61850ModelCDC_ENS_Settings PhyHealth_ed2_0 { get; set; }
        public TIec61850ModelCDC_INS_Settings OpTmh { get; set; }
        public TIec61850ModelCDC_SPC_Settings Sim { get; set; }
        public TIec61850ModelCDC_SPS_Settings PwrFail { get; set; }
        public TIec61850ModelCDC_ENS_Settings RAMHealth { get; set; }
        public TIec61850ModelCDC_ENS_Settings ROMHealth { get; set; }
        public TIec61850ModelCDC_SPS_Settings AdcFail { get; set; }
        public TIec61850ModelCDC_SPS_Settings CPUFail { get; set; }
        public TIec61850ModelCDC_SPS_Settings FWFail { get; set; }
        public TIec61850ModelCDC_ENS_Settings TmpHealth { get; set; }
        public TIec61850ModelCDC_SPS_Settings AIunitSt1 { get; set; }
        public TIec61850ModelCDC_SPS_Settings DIOunitSt1 { get; set; }
        public TIec61850ModelCDC_SPS_Settings AuxIOUnitSt1 { get; set; }
        public TIec61850ModelCDC_SPS_Settings SrvConn { get; set; }
        public TIec61850ModelCDC_SPS_Settings CybSecEvt { get; set; }
        public TIec61850ModelCDC_SPS_Settings MemRs { get; set; }
        public TIec61850ModelCDC_SPS_Settings CRFail { get; set; }
        public TIec61850ModelCDC_SPS_Settings CRChg { get; set; }
        public TIec61850ModelCDC_VSD_Settings NamVariant { get; set; }
        public TIec61850ModelCDC_VSD_Settings NamHzRtg { get; set; }
        public TIec61850ModelCDC_VSD_Settings NamAuxVRtg { get; set; }
        public TIec61850ModelCDC_VSD_Settings NamHoldRtg { get; set; }
        public TIec61850ModelCDC_VSD_Settings NamMaxDlRtg { get; set; }

        /// <summary>
        /// The model goes to the base constructor first and then to every child, so all 35 objects
        /// share it. Every object is built whatever the edition, so each property is non-null after
        /// construction even when its object never joins Nodes. On a 2003 model, for example, OpTmh
        /// still returns an object that is outside the tree.
        /// </summary>
        public TIec61850ModelLN_LPHD_Settings(Encs3mV2Model model) : base(model)
        {
            PhyNam = new TIec61850ModelCDC_DPL_Settings(model) { Name = "PhyNam" };
            PhyHealth = new TIec61850ModelCDC_INS_Settings(model) { Name = "PhyHealth" };
            OutOv = new TIec61850ModelCDC_SPS_Settings(model) { Name = "OutOv" };
            Proxy = new TIec61850ModelCDC_SPS_Settings(model) { Name = "Proxy" };
            InOv = new TIec61850ModelCDC_SPS_Settings(model) { Name = "InOv" };
            OpTmh = new TIec61850ModelCDC_INS_Settings(model) { Name = "OpTmh" };
            NumPwrUp = new TIec61850ModelCDC_INS_Settings(model) { Name = "NumPwrUp" };
            WrmStr = new TIec61850ModelCDC_INS_Settings(model) { Name = "WrmStr" };
            WacTrg = new TIec61850ModelCDC_INS_Settings(model) { Name = "WacTrg" };
            PwrUp = new TIec61850ModelCDC_SPS_Settings(model) { Name = "PwrUp" };
            PwrDn = new TIec61850ModelCDC_SPS_Settings(model) { Name = "PwrDn" };
            PwrSupAlm = new TIec61850ModelCDC_SPS_Settings(model) { Name = "PwrSupAlm" };
            RsStat = new TIec61850ModelCDC_SPC_Settings(model) { Name = "RsStat" };
            // This object shares the name "PhyHealth" with the INS-typed object above but uses the
            // ENS settings type. Each branch below adds exactly one of the two, so Nodes never
            // holds two children with that name.
            PhyHealth_ed2_0 = new TIec61850ModelCDC_ENS_Settings(model) { Name = "PhyHealth" };
            Sim = new TIec61850ModelCDC_SPC_Settings(model) { Name = "Sim" };
            PwrFail = new TIec61850ModelCDC_SPS_Settings(model) { Name = "PwrFail" };
            RAMHealth = new TIec61850ModelCDC_ENS_Settings(model) { Name = "RAMHealth" };
            ROMHealth = new TIec61850ModelCDC_ENS_Settings(model) { Name = "ROMHealth" };
            AdcFail = new TIec61850ModelCDC_SPS_Settings(model) { Name = "AdcFail" };
            CPUFail = new TIec61850ModelCDC_SPS_Settings(model) { Name = "CPUFail" };
            FWFail = new TIec61850ModelCDC_SPS_Settings(model) { Name = "FWFail" };
            TmpHealth = new TIec61850ModelCDC_ENS_Settings(model) { Name = "TmpHealth" };
            AIunitSt1 = new TIec61850ModelCDC_SPS_Settings(model) { Name = "AIunitSt1" };
            DIOunitSt1 = new TIec61850ModelCDC_SPS_Settings(model) { Name = "DIOunitSt1" };
            AuxIOUnitSt1 = new TIec61850ModelCDC_SPS_Settings(model) { Name = "AuxIOUnitSt1" };
            SrvConn = new TIec61850ModelCDC_SPS_Settings(model) { Name = "SrvConn" };
            CybSecEvt = new TIec61850ModelCDC_SPS_Settings(model) { Name = "CybSecEvt" };
            MemRs = new TIec61850ModelCDC_SPS_Settings(model) { Name = "MemRs" };
            CRFail = new TIec61850ModelCDC_SPS_Settings(model) { Name = "CRFail" };
            CRChg = new TIec61850ModelCDC_SPS_Settings(model) { Name = "CRChg" };
            NamVariant = new TIec61850ModelCDC_VSD_Settings(model) { Name = "NamVariant" };
            NamHzRtg = new TIec61850ModelCDC_VSD_Settings(model) { Name = "NamHzRtg" };
            NamAuxVRtg = new TIec61850ModelCDC_VSD_Settings(model) { Name = "NamAuxVRtg" };
            NamHoldRtg = new TIec61850ModelCDC_VSD_Settings(model) { Name = "NamHoldRtg" };
            NamMaxDlRtg = new TIec61850ModelCDC_VSD_Settings(model) { Name = "NamMaxDlRtg" };

            // A null Standart is treated as the 2003 edition, and any other Edition value takes
            // the else branch. The static object.Equals returns true here only for a null
            // reference. model and model.Iec61850 are dereferenced, so both must be non-null.
            if (Equals(model.Iec61850.Standart, null) || model.Iec61850.Standart.Edition == TEdition._2003)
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
                // Only this branch sets ParametersCount: 2 with the corporate profile, 1 without
                // it. The 2003 branch leaves the value the base class holds.
                ParametersCount = IsSupportCorporateProfile ? 2 : 1;
                Nodes.Add(PhyNam);
                // In this edition the ENS-typed PhyHealth replaces the INS one, and OpTmh joins
                // the list between InOv and NumPwrUp.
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

                // The corporate items sit between PwrSupAlm and RsStat, so RsStat and Sim always
                // close the list. This branch adds 14 nodes without the profile and 34 with it,
                // which is every property except the INS-typed PhyHealth.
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

                // RsStat is added in both branches; Sim is added only in this one.
                Nodes.Add(RsStat);
                Nodes.Add(Sim);
            }

        }
    }
}
