/*
 * Builds the XSWI logical-node settings in the same way as the XCBR class. Every child is created
 * and named first. Then, depending on model.Iec61850.Standart, one of two ordered sets goes into
 * the inherited Nodes list. A null standard or edition 1.0 gives seven children: the four
 * controls, then SwTyp, SwOpCap and MaxOpCap. Any other edition gives fourteen, or fifteen with
 * RepMod when IsSupportCorporateProfile is set.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model {

    [DataContract]
    public class TIec61850ModelLN_XSWI_Settings : TIec61850ModelCDC_NodeLN {
        
        #region PROPERTIES
        /// <summary>
        /// No DataMember here, so these properties are not serialized in their own right; only the
        /// children placed in Nodes appear in serialized output.
        /// </summary>
        public TIec61850ModelCDC_DPC_Settings Pos { get; set; }
        public TIec61850ModelCDC_SPC_Settings BlkOpn { get; set; }
        public TIec61850ModelCDC_SPC_Settings BlkCls { get; set; }
        public TIec61850ModelCDC_SPC_Settings ChaMotEna { get; set; }        

        //ed1.0
        public TIec61850ModelCDC_INS_Settings SwTyp { get; set; }
        public TIec61850ModelCDC_INS_Settings SwOpCap { get; set; }        
        public TIec61850ModelCDC_INS_Settings MaxOpCap { get; set; }
        
        //ed2.0
        public TIec61850ModelCDC_DPL_Settings EEName { get; set; }
        public TIec61850ModelCDC_ENS_Settings EEHealth { get; set; }
        public TIec61850ModelCDC_SPS_Settings LocKey { get; set; }
        public TIec61850ModelCDC_SPS_Settings Loc { get; set; }
        public TIec61850ModelCDC_INS_Settings OpCnt { get; set; }        
        public TIec61850ModelCDC_ENS_Settings SwTyp_ed2_0 { get; set; }        
        public TIec61850ModelCDC_ENS_Settings SwOpCap_ed2_0 { get; set; }
        
        public TIec61850ModelCDC_SPS_Settings Dsc { get; set; }
        public TIec61850ModelCDC_SPC_Settings LocSta { get; set; }
        #endregion

        #region EXTENDED PROPERTIES CORPORATE PROFILE      
        public TIec61850ModelCDC_SPC_Settings RepMod { get; set; }
        #endregion

        #region CONSTRUCTOR

        /// <summary>
        /// Reads model.Iec61850.Standart without a null check on model or Iec61850, so both must be
        /// set before construction.
        /// </summary>
        public TIec61850ModelLN_XSWI_Settings(Encs3mV2Model model) : base(model) {

            // Common is assigned but not placed in Nodes by this constructor.
            Common = new TIec61850ModelLN_Common_Settings(model) { Name = "Common" };
            Pos = new TIec61850ModelCDC_DPC_Settings(model) { Name = "Pos" };
            BlkOpn = new TIec61850ModelCDC_SPC_Settings(model) { Name = "BlkOpn" };
            BlkCls = new TIec61850ModelCDC_SPC_Settings(model) { Name = "BlkCls" };
            ChaMotEna = new TIec61850ModelCDC_SPC_Settings(model) { Name = "ChaMotEna" };
            SwTyp = new TIec61850ModelCDC_INS_Settings(model) { Name = "SwTyp" };
            SwOpCap = new TIec61850ModelCDC_INS_Settings(model) { Name = "SwOpCap" };
            MaxOpCap = new TIec61850ModelCDC_INS_Settings(model) { Name = "MaxOpCap" };
            EEName = new TIec61850ModelCDC_DPL_Settings(model) { Name = "EEName" };
            EEHealth = new TIec61850ModelCDC_ENS_Settings(model) { Name = "EEHealth" };
            LocKey = new TIec61850ModelCDC_SPS_Settings(model) { Name = "LocKey" };
            Loc = new TIec61850ModelCDC_SPS_Settings(model) { Name = "Loc" };
            OpCnt = new TIec61850ModelCDC_INS_Settings(model) { Name = "OpCnt" };
            // SwTyp_ed2_0 and SwOpCap_ed2_0 reuse the names SwTyp and SwOpCap. Only one object of
            // each pair is added, chosen by edition, so names stay unique within Nodes.
            SwTyp_ed2_0 = new TIec61850ModelCDC_ENS_Settings(model) { Name = "SwTyp" };
            SwOpCap_ed2_0 = new TIec61850ModelCDC_ENS_Settings(model) { Name = "SwOpCap" };
            Dsc = new TIec61850ModelCDC_SPS_Settings(model) { Name = "Dsc" };
            LocSta = new TIec61850ModelCDC_SPC_Settings(model) { Name = "LocSta" };            
            RepMod = new TIec61850ModelCDC_SPC_Settings(model) { Name = "RepMod" };

            // A null Standart falls into this branch, so it behaves as edition 1.0.
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == IEDEdition.ED1_0) {
                Nodes.Add(Pos);
                Nodes.Add(BlkOpn);
                Nodes.Add(BlkCls);
                Nodes.Add(ChaMotEna);
                Nodes.Add(SwTyp);
                Nodes.Add(SwOpCap);                                
                Nodes.Add(MaxOpCap);
            }
            else {
                // In edition 2.0 the status objects come first and the four controls last, the
                // reverse of the edition 1.0 layout.
                Nodes.Add(EEName);
                Nodes.Add(EEHealth);
                Nodes.Add(LocKey);
                Nodes.Add(Loc);
                Nodes.Add(OpCnt);
                Nodes.Add(SwTyp_ed2_0);
                Nodes.Add(SwOpCap_ed2_0);                                
                // MaxOpCap is shared between the editions; the same instance is added in either
                // branch.
                Nodes.Add(MaxOpCap);
                Nodes.Add(Dsc);
                // With the corporate profile, RepMod sits just before LocSta, which moves LocSta
                // and every later child down one place.
                if (IsSupportCorporateProfile) { Nodes.Add(RepMod); }
                Nodes.Add(LocSta);
                Nodes.Add(Pos);
                Nodes.Add(BlkOpn);
                Nodes.Add(BlkCls);
                Nodes.Add(ChaMotEna);                
            }

        }

        #endregion
    }
}
