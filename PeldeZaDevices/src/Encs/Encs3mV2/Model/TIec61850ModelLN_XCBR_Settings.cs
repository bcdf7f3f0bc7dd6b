/*
 * Builds the XCBR logical-node settings. The constructor creates one named child object for every
 * data object this class declares, covering both editions. It then adds only the children that
 * apply to the inherited Nodes list, in a fixed order. A missing Standart or edition 1.0 gives an
 * eight-child list. Any other edition gives a sixteen-child list, or eighteen when
 * IsSupportCorporateProfile is set. Children left out of Nodes still exist as properties.
 */
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model {

    [DataContract]
    public class TIec61850ModelLN_XCBR_Settings : TIec61850ModelCDC_NodeLN {
        
        #region PROPERTIES
        /// <summary>
        /// These properties carry no DataMember, so under DataContract they are not serialized
        /// themselves; their objects reach the serialized form only as entries in Nodes.
        /// </summary>
        public TIec61850ModelCDC_DPC_Settings Pos { get; set; }
        public TIec61850ModelCDC_SPC_Settings BlkOpn { get; set; }
        public TIec61850ModelCDC_SPC_Settings BlkCls { get; set; }
        public TIec61850ModelCDC_SPC_Settings ChaMotEna { get; set; }        
        public TIec61850ModelCDC_BCR_Settings SumSwARs { get; set; }

        //ed1.0
        public TIec61850ModelCDC_INS_Settings CBOpCap { get; set; }        
        public TIec61850ModelCDC_INS_Settings POWCap { get; set; }        
        public TIec61850ModelCDC_INS_Settings MaxOpCap { get; set; }
        
        //ed2.0
        public TIec61850ModelCDC_DPL_Settings EEName { get; set; }
        public TIec61850ModelCDC_ENS_Settings EEHealth { get; set; }
        public TIec61850ModelCDC_SPS_Settings LocKey { get; set; }
        public TIec61850ModelCDC_SPS_Settings Loc { get; set; }
        public TIec61850ModelCDC_INS_Settings OpCnt { get; set; }        
        public TIec61850ModelCDC_ENS_Settings CBOpCap_ed2_0 { get; set; }        
        public TIec61850ModelCDC_ENS_Settings POWCap_ed2_0 { get; set; }
        public TIec61850ModelCDC_SPS_Settings Dsc { get; set; }
        public TIec61850ModelCDC_SPC_Settings LocSta { get; set; }
                
        public TIec61850ModelCDC_ING_Settings CBTmms { get; set; }
        #endregion

        #region EXTENDED PROPERTIES CORPORATE PROFILE
        public TIec61850ModelCDC_SPS_Settings EmgTr { get; set; }
        public TIec61850ModelCDC_SPC_Settings RepMod { get; set; }
        #endregion

        #region CONSTRUCTOR

        /// <summary>
        /// model and model.Iec61850 must not be null, because the edition check below reads
        /// model.Iec61850.Standart directly. Every child receives the same model.
        /// </summary>
        public TIec61850ModelLN_XCBR_Settings(Encs3mV2Model model) : base(model) {

            // Common is created and named here, but it is never added to Nodes.
            Common = new TIec61850ModelLN_Common_Settings(model) { Name = "Common" };
            Pos = new TIec61850ModelCDC_DPC_Settings(model) { Name = "Pos" };
            BlkOpn = new TIec61850ModelCDC_SPC_Settings(model) { Name = "BlkOpn" };
            BlkCls = new TIec61850ModelCDC_SPC_Settings(model) { Name = "BlkCls" };
            ChaMotEna = new TIec61850ModelCDC_SPC_Settings(model) { Name = "ChaMotEna" };
            SumSwARs = new TIec61850ModelCDC_BCR_Settings(model) { Name = "SumSwARs" };
            CBOpCap = new TIec61850ModelCDC_INS_Settings(model) { Name = "CBOpCap" };
            POWCap = new TIec61850ModelCDC_INS_Settings(model) { Name = "POWCap" };
            MaxOpCap = new TIec61850ModelCDC_INS_Settings(model) { Name = "MaxOpCap" };
            EEName = new TIec61850ModelCDC_DPL_Settings(model) { Name = "EEName" };
            EEHealth = new TIec61850ModelCDC_ENS_Settings(model) { Name = "EEHealth" };
            LocKey = new TIec61850ModelCDC_SPS_Settings(model) { Name = "LocKey" };
            Loc = new TIec61850ModelCDC_SPS_Settings(model) { Name = "Loc" };
            OpCnt = new TIec61850ModelCDC_INS_Settings(model) { Name = "OpCnt" };
            // This has the same Name as CBOpCap, and POWCap_ed2_0 shares its Name with POWCap. The
            // edition branches below add only one object of each pair, so Nodes never holds two
            // children with the same name.
            CBOpCap_ed2_0 = new TIec61850ModelCDC_ENS_Settings(model) { Name = "CBOpCap" };
            POWCap_ed2_0 = new TIec61850ModelCDC_ENS_Settings(model) { Name = "POWCap" };
            Dsc = new TIec61850ModelCDC_SPS_Settings(model) { Name = "Dsc" };
            LocSta = new TIec61850ModelCDC_SPC_Settings(model) { Name = "LocSta" };            
            CBTmms = new TIec61850ModelCDC_ING_Settings(model) { Name = "CBTmms" };
            EmgTr = new TIec61850ModelCDC_SPS_Settings(model) { Name = "EmgTr" };
            RepMod = new TIec61850ModelCDC_SPC_Settings(model) { Name = "RepMod" };

            // A null Standart is treated like edition 1.0, so a model without a standard still
            // gets the edition 1.0 children.
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == IEDEdition.ED1_0) {
                Nodes.Add(Pos);
                Nodes.Add(BlkOpn);
                Nodes.Add(BlkCls);
                Nodes.Add(ChaMotEna);
                Nodes.Add(SumSwARs);
                Nodes.Add(CBOpCap);
                Nodes.Add(POWCap);                
                Nodes.Add(MaxOpCap);
            }
            else {
                // The edition 2.0 list starts with these status objects and puts the control
                // objects Pos, BlkOpn, BlkCls and ChaMotEna near the end. The position of a child
                // in Nodes is set only by the order of these Add calls.
                Nodes.Add(EEName);
                Nodes.Add(EEHealth);
                Nodes.Add(LocKey);
                Nodes.Add(Loc);
                Nodes.Add(OpCnt);
                Nodes.Add(CBOpCap_ed2_0);
                Nodes.Add(POWCap_ed2_0);                
                // The same MaxOpCap object is added under both editions.
                Nodes.Add(MaxOpCap);
                Nodes.Add(Dsc);
                // EmgTr and RepMod are inserted around SumSwARs only for the corporate profile.
                // With the flag set, SumSwARs is the eleventh child instead of the tenth.
                if (IsSupportCorporateProfile) { Nodes.Add(EmgTr); }
                Nodes.Add(SumSwARs);
                if (IsSupportCorporateProfile) { Nodes.Add(RepMod); }
                Nodes.Add(LocSta);
                Nodes.Add(Pos);
                Nodes.Add(BlkOpn);
                Nodes.Add(BlkCls);
                Nodes.Add(ChaMotEna);
                // CBTmms appears only in the edition 2.0 list and is always its last child.
                Nodes.Add(CBTmms);
            }
        }

        #endregion
    }
}
