/*
 * Builds the settings tree for a TVTR logical node on the same pattern as TCTR. Every candidate
 * child is created against the model. The IEC 61850 edition then decides which children join the
 * inherited Nodes collection and in what order, and for later editions the inherited
 * IsSupportCorporateProfile flag decides as well. Edition 1 registers seven children. Later
 * editions register eleven, or fourteen when the flag is set.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    [DataContract]
    public class TIec61850ModelLN_TVTR_Settings : TIec61850ModelCDC_NodeLN
    {
        #region Children
        public TIec61850ModelCDC_SAV_Settings Vol { get; set; }
        public TIec61850ModelCDC_SPS_Settings FuFail { get; set; }
        public TIec61850ModelCDC_ASG_Settings VRtg { get; set; }
        public TIec61850ModelCDC_ASG_Settings HzRtg { get; set; }
        public TIec61850ModelCDC_ASG_Settings Rat { get; set; }
        public TIec61850ModelCDC_ASG_Settings Cor { get; set; }
        public TIec61850ModelCDC_ASG_Settings AngCor { get; set; }
        public TIec61850ModelCDC_DPL_Settings EEName { get; set; }
        public TIec61850ModelCDC_ENS_Settings EEHealth { get; set; }
        public TIec61850ModelCDC_INS_Settings OpTmh { get; set; }
        /// <summary>
        /// VolSv replaces Vol in later editions and has its own Name. The registered SAV child is
        /// therefore named Vol in Edition 1 and VolSv otherwise.
        /// </summary>
        public TIec61850ModelCDC_SAV_Settings VolSv { get; set; }
        public TIec61850ModelCDC_CSG_Settings CorCrv { get; set; }
        public TIec61850ModelCDC_VSD_Settings NamAccRtg { get; set; }
        public TIec61850ModelCDC_VSD_Settings NamARtg { get; set; }
        public TIec61850ModelCDC_VSD_Settings NamClipRtg { get; set; }
 
        #endregion

        #region Constructor
        public TIec61850ModelLN_TVTR_Settings(Encm3V5Model model)
            : base(model)
        {
            Common = new TIec61850ModelLN_Common_Settings(model) { Name = "Common" };

            Vol = new TIec61850ModelCDC_SAV_Settings(model) { Name = "Vol" };
            FuFail = new TIec61850ModelCDC_SPS_Settings(model) { Name = "FuFail" };
            VRtg = new TIec61850ModelCDC_ASG_Settings(model) { Name = "VRtg" };
            HzRtg = new TIec61850ModelCDC_ASG_Settings(model) { Name = "HzRtg" };
            Rat = new TIec61850ModelCDC_ASG_Settings(model) { Name = "Rat" };
            Cor = new TIec61850ModelCDC_ASG_Settings(model) { Name = "Cor" };
            AngCor = new TIec61850ModelCDC_ASG_Settings(model) { Name = "AngCor" };
            EEName = new TIec61850ModelCDC_DPL_Settings(model) { Name = "EEName" };
            EEHealth = new TIec61850ModelCDC_ENS_Settings(model) { Name = "EEHealth" };
            OpTmh = new TIec61850ModelCDC_INS_Settings(model) { Name = "OpTmh" };
            VolSv = new TIec61850ModelCDC_SAV_Settings(model) { Name = "VolSv" };
            CorCrv = new TIec61850ModelCDC_CSG_Settings(model) { Name = "CorCrv" };
            NamAccRtg = new TIec61850ModelCDC_VSD_Settings(model) { Name = "NamAccRtg" };
            NamARtg = new TIec61850ModelCDC_VSD_Settings(model) { Name = "NamARtg" };
            NamClipRtg = new TIec61850ModelCDC_VSD_Settings(model) { Name = "NamClipRtg" };

            // A null Standart falls into this branch, so a model without a declared standard gets
            // the Edition 1 layout. model.Iec61850 itself is dereferenced without a check.
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition_1)
            {
                Nodes.Add(Vol);
                Nodes.Add(FuFail);
                Nodes.Add(VRtg);
                Nodes.Add(HzRtg);
                Nodes.Add(Rat);
                Nodes.Add(Cor);
                Nodes.Add(AngCor);
            }
            else
            {
                Nodes.Add(EEName);
                Nodes.Add(EEHealth);
                Nodes.Add(OpTmh);
                // FuFail is registered in both layouts. Here it follows OpTmh instead of Vol.
                Nodes.Add(FuFail);
                // Unlike in TCTR, the flag adds only the three VSD settings, because this class
                // has no AlmOp child. The flag is read from the base after base(model) has run.
                if (IsSupportCorporateProfile)
                {
                    Nodes.Add(NamAccRtg);
                    Nodes.Add(NamARtg);
                    Nodes.Add(NamClipRtg);
                }
                Nodes.Add(VolSv);
                Nodes.Add(VRtg);
                Nodes.Add(HzRtg);
                Nodes.Add(Rat);
                Nodes.Add(Cor);
                Nodes.Add(AngCor);
                // CorCrv exists only in the later-edition layout and is appended after AngCor as
                // the final child.
                Nodes.Add(CorCrv);
            }
        }
        #endregion
    }
}
