/*
 * Builds the settings model for four IEC 61850 logical nodes: physical device health, metering,
 * non-phase-related measurement and three-phase measurement. Each constructor creates every data
 * object its class declares, gives each one its Name, and then adds a chosen subset to the
 * inherited Nodes list, in an order the code keeps as the node's object order. LPHD and MMXU
 * choose that subset from the configured standard edition on the model and from the inherited
 * IsSupportCorporateProfile flag, and in edition 2 they also set ParametersCount. MMTR and MMXN
 * add a fixed list every time. Every object receives the same model instance as the node that owns
 * it.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model {
    /// <summary>
    /// Physical device health node. The set and order of its data objects depend on the configured
    /// standard edition and on vendor-profile support.
    /// </summary>
    [DataContract]
    public class TIec61850ModelLN_LPHD_Settings : TIec61850ModelCDC_NodeLN {
        
        #region ed1

        /// <summary>
        /// Added first in both edition lists, so it heads the objects this constructor adds in
        /// every configuration.
        /// </summary>
        public TIec61850ModelCDC_DPL_Settings PhyNam { get; set; }

        /// <summary>
        /// Edition 1.0 form of PhyHealth. Edition 2 attaches PhyHealth_ed2_0 in the same slot
        /// instead. Both objects carry the Name "PhyHealth", so either edition attaches exactly one
        /// object with that name, but of a different data class: INS here, ENS in edition 2.
        /// </summary>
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

        /// <summary>
        /// Last entry of the edition 1.0 list. In edition 2 only Sim follows it, so with the vendor
        /// profile it moves behind the 20 profile objects.
        /// </summary>
        public TIec61850ModelCDC_SPC_Settings RsStat { get; set; }

        #endregion

        #region ed2

        /// <summary>
        /// The property name differs from PhyHealth so that both typed objects can be held at once.
        /// The object Name string is identical for the two.
        /// </summary>
        public TIec61850ModelCDC_ENS_Settings PhyHealth_ed2_0 { get; set; }

        public TIec61850ModelCDC_INS_Settings OpTmh { get; set; }

        public TIec61850ModelCDC_SPC_Settings Sim { get; set; }

        /// <summary>
        /// First of the 20 vendor-profile objects, which run from PwrFail to NamMaxDlRtg. All of
        /// them are built for every model, but none is attached in edition 1.0 or when the profile
        /// flag is false.
        /// </summary>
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

        /// <summary>
        /// The five VSD nameplate objects close the vendor block, so when they are attached they
        /// sit directly before RsStat.
        /// </summary>
        public TIec61850ModelCDC_VSD_Settings NamVariant { get; set; }

        public TIec61850ModelCDC_VSD_Settings NamHzRtg { get; set; }

        public TIec61850ModelCDC_VSD_Settings NamAuxVRtg { get; set; }

        public TIec61850ModelCDC_VSD_Settings NamHoldRtg { get; set; }

        public TIec61850ModelCDC_VSD_Settings NamMaxDlRtg { get; set; }

        #endregion

        /// <summary>
        /// Every data object is built for both editions. Only the ones added to Nodes below become
        /// part of the node, so unattached objects exist in memory but are left out of the
        /// configured node. Nodes is filled in a fixed order, and the order of the Add calls is
        /// kept as the order of the list.
        /// </summary>
        public TIec61850ModelLN_LPHD_Settings(Encm3V5Model model) : base(model) {
            // Creation order does not affect list order: objects are built first, and only the Add
            // calls below fix their positions. The edition check later dereferences
            // model.Iec61850, so model and that member must be non-null by then, or a
            // NullReferenceException is thrown.
            PhyNam = new TIec61850ModelCDC_DPL_Settings(model) {Name = "PhyNam"};
            PhyHealth = new TIec61850ModelCDC_INS_Settings(model) {Name = "PhyHealth"};
            OutOv = new TIec61850ModelCDC_SPS_Settings(model) {Name = "OutOv"};
            Proxy = new TIec61850ModelCDC_SPS_Settings(model) {Name = "Proxy"};
            InOv = new TIec61850ModelCDC_SPS_Settings(model) {Name = "InOv"};

            // OpTmh is built for every edition but added to Nodes only in the edition 2 branch. In
            // edition 1.0 it stays unattached.
            OpTmh = new TIec61850ModelCDC_INS_Settings(model) {Name = "OpTmh"};
            NumPwrUp = new TIec61850ModelCDC_INS_Settings(model) {Name = "NumPwrUp"};
            WrmStr = new TIec61850ModelCDC_INS_Settings(model) {Name = "WrmStr"};
            WacTrg = new TIec61850ModelCDC_INS_Settings(model) {Name = "WacTrg"};
            PwrUp = new TIec61850ModelCDC_SPS_Settings(model) {Name = "PwrUp"};
            PwrDn = new TIec61850ModelCDC_SPS_Settings(model) {Name = "PwrDn"};
            PwrSupAlm = new TIec61850ModelCDC_SPS_Settings(model) {Name = "PwrSupAlm"};
            RsStat = new TIec61850ModelCDC_SPC_Settings(model) {Name = "RsStat"};

            //============= Ed2.0 ===============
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

            // A missing standard is treated as edition 1.0, so the node gets the edition 1.0
            // object list. Any other edition takes the else branch.
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition_1) {
                // Edition 1.0 adds 12 objects, PhyNam through RsStat, in the order they are
                // declared in the ed1 region. ParametersCount is not set on this path, so it keeps
                // whatever value the base class gave it.
                Nodes.Add(PhyNam);
                Nodes.Add(PhyHealth);
                Nodes.Add(OutOv);
                Nodes.Add(Proxy);
                Nodes.Add(InOv);
                // Apart from the PhyHealth swap and the inserted OpTmh, this part of the list is
                // shared with edition 2 up to PwrSupAlm.
                Nodes.Add(NumPwrUp);
                Nodes.Add(WrmStr);
                Nodes.Add(WacTrg);
                Nodes.Add(PwrUp);
                Nodes.Add(PwrDn);
                Nodes.Add(PwrSupAlm);
                Nodes.Add(RsStat);

            } else {
                // Edition 2 and later use ParametersCount 2 only when the vendor profile is
                // supported and 1 otherwise. MMXU always sets 2 in its edition 2 branch, so the
                // two node types differ here.
                ParametersCount = IsSupportCorporateProfile ? 2 : 1;

                // This list keeps the edition 1.0 objects in the same relative order. PhyHealth is
                // replaced by its ENS form, and OpTmh is inserted after InOv.
                Nodes.Add(PhyNam);
                // Takes the second position that PhyHealth holds in edition 1.0, so position two
                // holds a PhyHealth object in both editions.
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
                // The vendor-profile health, failure and nameplate objects go between PwrSupAlm
                // and RsStat. Without profile support the list holds only the standard edition 2
                // objects.
                if (IsSupportCorporateProfile) {
                    // Twenty objects are added here, in the declaration order of the ed2 region.
                    // PhyHealth_ed2_0, OpTmh and Sim are skipped because they are attached outside
                    // this block.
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
                // RsStat comes after the vendor block, and Sim is appended last. Sim is added only
                // for edition 2 and later.
                Nodes.Add(RsStat);
                // Worked count for edition 2: 12 objects up to PwrSupAlm, plus RsStat and Sim,
                // give 14 entries without the vendor profile. The 20-object block raises this to
                // 34.
                Nodes.Add(Sim);
            }
        }
    }

    /// <summary>
    /// Metering node. It has the same seven counter objects in the same order for every edition.
    /// </summary>
    [DataContract]
    public class TIec61850ModelLN_MMTR_Settings : TIec61850ModelCDC_NodeLN {
        /// <summary>
        /// All seven counters are BCR objects, and the properties are declared in the same order in
        /// which they are added to Nodes.
        /// </summary>
        public TIec61850ModelCDC_BCR_Settings TotVAh { get; set; }

        public TIec61850ModelCDC_BCR_Settings TotWh { get; set; }

        public TIec61850ModelCDC_BCR_Settings TotVArh { get; set; }

        public TIec61850ModelCDC_BCR_Settings SupWh { get; set; }

        public TIec61850ModelCDC_BCR_Settings SupVArh { get; set; }

        public TIec61850ModelCDC_BCR_Settings DmdWh { get; set; }

        public TIec61850ModelCDC_BCR_Settings DmdVArh { get; set; }

        /// <summary>
        /// No edition or vendor-profile check runs here, and ParametersCount is left at its base
        /// class value, so every model gets the same seven entries.
        /// </summary>
        public TIec61850ModelLN_MMTR_Settings(Encm3V5Model model) : base(model) {
            // Common is assigned here but never added to Nodes, so it is kept apart from the data
            // object list.
            Common = new TIec61850ModelLN_Common_Settings(model) { Name = "Common" };
            TotVAh = new TIec61850ModelCDC_BCR_Settings(model) {Name = "TotVAh"};
            TotWh = new TIec61850ModelCDC_BCR_Settings(model) { Name = "TotWh" };
            TotVArh = new TIec61850ModelCDC_BCR_Settings(model) { Name = "TotVArh" };
            SupWh = new TIec61850ModelCDC_BCR_Settings(model) { Name = "SupWh" };
            SupVArh = new TIec61850ModelCDC_BCR_Settings(model) { Name = "SupVArh" };
            DmdWh = new TIec61850ModelCDC_BCR_Settings(model) { Name = "DmdWh" };
            DmdVArh = new TIec61850ModelCDC_BCR_Settings(model) { Name = "DmdVArh" };

            // Setting one of these properties after construction does not update Nodes. The list
            // keeps the object added here, so a property and its list entry can then differ.
            Nodes.Add(TotVAh);
            Nodes.Add(TotWh);
            Nodes.Add(TotVArh);
            Nodes.Add(SupWh);
            Nodes.Add(SupVArh);
            Nodes.Add(DmdWh);
            Nodes.Add(DmdVArh);
        }
    }

    /// <summary>
    /// Non-phase-related measurement node. The eight objects are added in a fixed order for every
    /// edition.
    /// </summary>
    [DataContract]
    public class TIec61850ModelLN_MMXN_Settings : TIec61850ModelCDC_NodeLN {
        public TIec61850ModelCDC_MV_Settings Amp { get; set; }

        public TIec61850ModelCDC_MV_Settings Vol { get; set; }

        public TIec61850ModelCDC_MV_Settings Watt { get; set; }

        public TIec61850ModelCDC_MV_Settings VolAmpr { get; set; }

        public TIec61850ModelCDC_MV_Settings VolAmp { get; set; }

        public TIec61850ModelCDC_MV_Settings PwrFact { get; set; }

        /// <summary>
        /// Imp is the only CMV object in this node; the other seven are MV. It sits between PwrFact
        /// and Hz in the list.
        /// </summary>
        public TIec61850ModelCDC_CMV_Settings Imp { get; set; }

        public TIec61850ModelCDC_MV_Settings Hz { get; set; }

        /// <summary>
        /// As in MMTR, the list is fixed: eight entries from Amp to Hz, added in declaration order,
        /// with no edition branch and no change to ParametersCount.
        /// </summary>
        public TIec61850ModelLN_MMXN_Settings(Encm3V5Model model) : base(model) {
            // Common is set here, as in MMTR and MMXU, but is not added to Nodes. The LPHD
            // constructor does not assign Common at all.
            Common = new TIec61850ModelLN_Common_Settings(model) { Name = "Common" };
            Amp = new TIec61850ModelCDC_MV_Settings(model) { Name = "Amp" };            
            Vol = new TIec61850ModelCDC_MV_Settings(model) { Name = "Vol" };            
            Watt = new TIec61850ModelCDC_MV_Settings(model) { Name = "Watt" };            
            VolAmpr = new TIec61850ModelCDC_MV_Settings(model) { Name = "VolAmpr" };            
            VolAmp = new TIec61850ModelCDC_MV_Settings(model) { Name = "VolAmp" };            
            PwrFact = new TIec61850ModelCDC_MV_Settings(model) { Name = "PwrFact" };            
            Imp = new TIec61850ModelCDC_CMV_Settings(model) { Name = "Imp" };            
            Hz = new TIec61850ModelCDC_MV_Settings(model) { Name = "Hz" };

            Nodes.Add(Amp);
            Nodes.Add(Vol);
            Nodes.Add(Watt);
            Nodes.Add(VolAmpr);
            Nodes.Add(VolAmp);
            Nodes.Add(PwrFact);
            Nodes.Add(Imp);
            Nodes.Add(Hz);
        }
    }

    /// <summary>
    /// Three-phase measurement node. Edition 1.0 exposes only the basic totals and phase objects.
    /// Later editions add PNV and the average, maximum and minimum per-phase objects, with extra
    /// impedance objects when the vendor profile is supported.
    /// </summary>
    [DataContract]
    public class TIec61850ModelLN_MMXU_Settings : TIec61850ModelCDC_NodeLN {
        /// <summary>
        /// TotW through Z are the 13 objects attached in every edition. Only the objects placed
        /// around them change between editions.
        /// </summary>
        public TIec61850ModelCDC_MV_Settings TotW { get; set; }

        public TIec61850ModelCDC_MV_Settings TotVAr { get; set; }

        public TIec61850ModelCDC_MV_Settings TotVA { get; set; }

        public TIec61850ModelCDC_MV_Settings TotPF { get; set; }

        public TIec61850ModelCDC_MV_Settings Hz { get; set; }

        /// <summary>
        /// PPV and ZPP are the only DEL objects in this node. The other three-phase objects, PhV
        /// through Z and PNV, are WYE.
        /// </summary>
        public TIec61850ModelCDC_DEL_Settings PPV { get; set; }

        public TIec61850ModelCDC_WYE_Settings PhV { get; set; }

        public TIec61850ModelCDC_WYE_Settings A { get; set; }

        public TIec61850ModelCDC_WYE_Settings W { get; set; }

        public TIec61850ModelCDC_WYE_Settings VAr { get; set; }

        public TIec61850ModelCDC_WYE_Settings VA { get; set; }

        public TIec61850ModelCDC_WYE_Settings PF { get; set; }

        /// <summary>
        /// Z is attached in every edition. In edition 2 with the vendor profile, ZPP follows it
        /// directly.
        /// </summary>
        public TIec61850ModelCDC_WYE_Settings Z { get; set; }

        public TIec61850ModelCDC_WYE_Settings PNV { get; set; }

        /// <summary>
        /// The eight Av objects, AvAPhs to AvZPhs, are attached only in edition 2, as one
        /// contiguous group after Z, or after ZPP when it is present.
        /// </summary>
        public TIec61850ModelCDC_MV_Settings AvAPhs { get; set; }

        public TIec61850ModelCDC_MV_Settings AvPPVPhs { get; set; }

        public TIec61850ModelCDC_MV_Settings AvPhVPhs { get; set; }

        public TIec61850ModelCDC_MV_Settings AvWPhs { get; set; }

        public TIec61850ModelCDC_MV_Settings AvVAPhs { get; set; }

        public TIec61850ModelCDC_MV_Settings AvVArPhs { get; set; }

        public TIec61850ModelCDC_MV_Settings AvPFPhs { get; set; }

        public TIec61850ModelCDC_MV_Settings AvZPhs { get; set; }

        /// <summary>
        /// The Max group is eight MV objects. MaxPPZPhs is appended to it when the vendor profile
        /// is supported.
        /// </summary>
        public TIec61850ModelCDC_MV_Settings MaxAPhs { get; set; }

        public TIec61850ModelCDC_MV_Settings MaxPPVPhs { get; set; }

        public TIec61850ModelCDC_MV_Settings MaxPhVPhs { get; set; }

        public TIec61850ModelCDC_MV_Settings MaxWPhs { get; set; }

        public TIec61850ModelCDC_MV_Settings MaxVAPhs { get; set; }

        public TIec61850ModelCDC_MV_Settings MaxVArPhs { get; set; }

        public TIec61850ModelCDC_MV_Settings MaxPFPhs { get; set; }

        public TIec61850ModelCDC_MV_Settings MaxZPhs { get; set; }

        /// <summary>
        /// The Min group mirrors the Max group, with MinPPZPhs appended under the same condition.
        /// </summary>
        public TIec61850ModelCDC_MV_Settings MinAPhs { get; set; }

        public TIec61850ModelCDC_MV_Settings MinPPVPhs { get; set; }

        public TIec61850ModelCDC_MV_Settings MinPhVPhs { get; set; }

        public TIec61850ModelCDC_MV_Settings MinWPhs { get; set; }

        public TIec61850ModelCDC_MV_Settings MinVAPhs { get; set; }

        public TIec61850ModelCDC_MV_Settings MinVArPhs { get; set; }

        public TIec61850ModelCDC_MV_Settings MinPFPhs { get; set; }

        public TIec61850ModelCDC_MV_Settings MinZPhs { get; set; }

        /// <summary>
        /// ClcTotVA and PFSign are the only ENG objects in this node.
        /// </summary>
        public TIec61850ModelCDC_ENG_Settings ClcTotVA { get; set; }

        public TIec61850ModelCDC_ENG_Settings PFSign { get; set; }

        //ed2,0
        public TIec61850ModelCDC_DEL_Settings ZPP { get; set; }

        /// <summary>
        /// With ZPP, these are the three vendor-profile additions. Each is attached only when
        /// IsSupportCorporateProfile is true in an edition 2 model.
        /// </summary>
        public TIec61850ModelCDC_MV_Settings MaxPPZPhs { get; set; }

        public TIec61850ModelCDC_MV_Settings MinPPZPhs { get; set; }


        /// <summary>
        /// Every object, including the edition 2 and vendor-profile ones, is built before the
        /// edition check. Each property is therefore non-null after construction, whichever entries
        /// reach Nodes.
        /// </summary>
        public TIec61850ModelLN_MMXU_Settings(Encm3V5Model model) : base(model) {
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
            // PNV is built for every edition but attached only for edition 2 and later.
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

            //ed2,0
            ZPP = new TIec61850ModelCDC_DEL_Settings(model) { Name = "ZPP" };
            MaxPPZPhs = new TIec61850ModelCDC_MV_Settings(model) { Name = "MaxPPZPhs" };
            MinPPZPhs = new TIec61850ModelCDC_MV_Settings(model) { Name = "MinPPZPhs" };
            

            // As in LPHD, a missing standard falls back to the edition 1.0 list.
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition_1) {
                // Edition 1.0 adds 13 objects in declaration order from TotW to Z. PNV, the 24 Av,
                // Max and Min objects, ClcTotVA, PFSign and the three vendor-profile objects all
                // stay unattached, and ParametersCount is not set.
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
            } else {
                // Fixed at 2 for every edition 2 model, whether or not the vendor profile is
                // supported.
                ParametersCount = 2;

                // The first six entries match edition 1.0, so the edition 2 list first differs at
                // PNV.
                Nodes.Add(TotW);
                Nodes.Add(TotVAr);
                Nodes.Add(TotVA);
                Nodes.Add(TotPF);
                Nodes.Add(Hz);               
                Nodes.Add(PPV);
                // PNV sits right after PPV, ahead of the per-phase WYE objects, so the voltage
                // objects stay together.
                Nodes.Add(PNV);                
                Nodes.Add(PhV);
                Nodes.Add(A);
                Nodes.Add(W);
                Nodes.Add(VAr);
                Nodes.Add(VA);
                Nodes.Add(PF);
                Nodes.Add(Z);               

                // The phase-to-phase impedance object follows Z, keeping it next to the other
                // impedance objects.
                if (IsSupportCorporateProfile) {
                    Nodes.Add(ZPP);
                }

                // Without ZPP, AvAPhs directly follows Z. With the vendor profile, ZPP sits
                // between them.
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

                // Each vendor-profile impedance extreme is placed at the end of its Max or Min
                // group, after the matching ZPhs object. This keeps each group contiguous.
                if (IsSupportCorporateProfile) {
                    Nodes.Add(MaxPPZPhs);
                }

                // The Min group starts after MaxZPhs, or after MaxPPZPhs when the vendor profile
                // is supported.
                Nodes.Add(MinAPhs);                
                Nodes.Add(MinPPVPhs);
                Nodes.Add(MinPhVPhs);
                Nodes.Add(MinWPhs);
                Nodes.Add(MinVAPhs);
                Nodes.Add(MinVArPhs);
                Nodes.Add(MinPFPhs);
                Nodes.Add(MinZPhs);

                // This is the third separate read of IsSupportCorporateProfile. ZPP, MaxPPZPhs and
                // MinPPZPhs appear together only if the flag reads the same value at each check.
                if (IsSupportCorporateProfile) {
                    Nodes.Add(MinPPZPhs);
                }

                // ClcTotVA and PFSign close the edition 2 list. They are never attached in edition
                // 1.0 even though they are built for it.
                Nodes.Add(ClcTotVA);                
                // Worked count for edition 2: 14 objects through Z (the 13 shared ones plus PNV),
                // 24 Av, Max and Min objects, and ClcTotVA and PFSign give 40 entries. The three
                // vendor-profile objects raise this to 43.
                Nodes.Add(PFSign);
            }
        }
    }
}
