/*
 * Builds the settings tree for an RBRF logical node. The constructor creates a Common object and
 * twelve children, then lets the model's IEC 61850 edition decide which children go into the
 * inherited Nodes collection. Edition 1, or no declared standard, registers nine children, and any
 * other edition registers ten. FailMod and ReTrMod each have an ING form and an ENG form with the
 * _ed2_0 suffix. Both forms of a pair share one Name, and the edition picks which form is
 * registered.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    [DataContract]
    public class TIec61850ModelLN_RBRF_Settings : TIec61850ModelCDC_NodeLN
    {
        #region Children
        public TIec61850ModelCDC_ACD_Settings Str { get; set; }
        public TIec61850ModelCDC_ACT_Settings OpEx { get; set; }
        public TIec61850ModelCDC_ACT_Settings OpIn { get; set; }
        public TIec61850ModelCDC_ING_Settings FailMod { get; set; }
        public TIec61850ModelCDC_ING_Settings FailTmms { get; set; }
        public TIec61850ModelCDC_ING_Settings SPlTrTmms { get; set; }
        public TIec61850ModelCDC_ING_Settings TPTrTmms { get; set; }
        public TIec61850ModelCDC_ASG_Settings DetValA { get; set; }
        public TIec61850ModelCDC_ING_Settings ReTrMod { get; set; }
        /// <summary>
        /// OpCntRs is created for every edition but reaches Nodes only in the non-Edition 1 branch.
        /// </summary>
        public TIec61850ModelCDC_INC_Settings OpCntRs { get; set; }
        public TIec61850ModelCDC_ENG_Settings FailMod_ed2_0 { get; set; }
        public TIec61850ModelCDC_ENG_Settings ReTrMod_ed2_0 { get; set; }
        #endregion

        #region Constructor
        public TIec61850ModelLN_RBRF_Settings(Encm3V5Model model)
            : base(model)
        {
            Common = new TIec61850ModelLN_Common_Settings(model) { Name = "Common" };

            Str = new TIec61850ModelCDC_ACD_Settings(model) { Name = "Str" };
            OpEx = new TIec61850ModelCDC_ACT_Settings(model) { Name = "OpEx" };
            OpIn = new TIec61850ModelCDC_ACT_Settings(model) { Name = "OpIn" };                       
            FailMod = new TIec61850ModelCDC_ING_Settings(model) { Name = "FailMod" }; 
            FailTmms = new TIec61850ModelCDC_ING_Settings(model) { Name = "FailTmms" };
            SPlTrTmms = new TIec61850ModelCDC_ING_Settings(model) { Name = "SPlTrTmms" };
            TPTrTmms = new TIec61850ModelCDC_ING_Settings(model) { Name = "TPTrTmms" };
            DetValA = new TIec61850ModelCDC_ASG_Settings(model) { Name = "DetValA" };
            ReTrMod = new TIec61850ModelCDC_ING_Settings(model) { Name = "ReTrMod" }; 
            OpCntRs = new TIec61850ModelCDC_INC_Settings(model) { Name = "OpCntRs" };
            // These ENG objects reuse the plain FailMod and ReTrMod names. Whichever form is
            // registered, the child in Nodes carries the same Name.
            FailMod_ed2_0 = new TIec61850ModelCDC_ENG_Settings(model) { Name = "FailMod" };
            ReTrMod_ed2_0 = new TIec61850ModelCDC_ENG_Settings(model) { Name = "ReTrMod" };

            // The Edition 1 layout keeps the ING forms of FailMod and ReTrMod and leaves out
            // OpCntRs.
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition_1)
            {
                Nodes.Add(Str);
                Nodes.Add(OpEx);
                Nodes.Add(OpIn);
                Nodes.Add(FailMod);
                Nodes.Add(FailTmms);
                Nodes.Add(SPlTrTmms);
                Nodes.Add(TPTrTmms);
                Nodes.Add(DetValA);
                Nodes.Add(ReTrMod);
            }
            else
            {
                // In this layout OpCntRs comes right after OpIn. The ENG variants take the slots
                // that FailMod and ReTrMod hold in Edition 1, and every other child keeps its
                // relative position.
                Nodes.Add(Str);
                Nodes.Add(OpEx);
                Nodes.Add(OpIn);
                Nodes.Add(OpCntRs);
                Nodes.Add(FailMod_ed2_0);
                Nodes.Add(FailTmms);
                Nodes.Add(SPlTrTmms);
                Nodes.Add(TPTrTmms);
                Nodes.Add(DetValA);
                Nodes.Add(ReTrMod_ed2_0);
            }
        }
        #endregion
    }
}
