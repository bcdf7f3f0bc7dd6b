/*
 * Builds the settings tree for a TCTR logical node. Which children it registers depends on the
 * model's IEC 61850 edition and, for later editions, on the inherited IsSupportCorporateProfile
 * flag. All fifteen candidate children are created first. The constructor then adds to Nodes
 * either the six-child Edition 1 layout or a later-edition layout of eleven children, or fifteen
 * when the flag is set. Children that a layout leaves out are still held by their properties.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    [DataContract]
    public class TIec61850ModelLN_TCTR_Settings : TIec61850ModelCDC_NodeLN
    {
        #region Children
        public TIec61850ModelCDC_SAV_Settings Amp { get; set; }
        public TIec61850ModelCDC_ASG_Settings ARtg { get; set; }
        public TIec61850ModelCDC_ASG_Settings HzRtg { get; set; }
        public TIec61850ModelCDC_ASG_Settings Rat { get; set; }
        public TIec61850ModelCDC_ASG_Settings Cor { get; set; }
        public TIec61850ModelCDC_ASG_Settings AngCor { get; set; }
        public TIec61850ModelCDC_DPL_Settings EEName { get; set; }
        public TIec61850ModelCDC_ENS_Settings EEHealth { get; set; }
        public TIec61850ModelCDC_INS_Settings OpTmh { get; set; }
        /// <summary>
        /// AmpSv stands in for Amp in later editions. Unlike the _ed2_0 pairs in the other node
        /// classes here, the two carry different Names, so the registered SAV child is named Amp or
        /// AmpSv depending on the edition.
        /// </summary>
        public TIec61850ModelCDC_SAV_Settings AmpSv { get; set; }
        public TIec61850ModelCDC_CSG_Settings CorCrv { get; set; }
        public TIec61850ModelCDC_SPS_Settings AlmOp { get; set; }
        public TIec61850ModelCDC_VSD_Settings NamAccRtg { get; set; }
        public TIec61850ModelCDC_VSD_Settings NamARtg { get; set; }
        public TIec61850ModelCDC_VSD_Settings NamClipRtg { get; set; }
        #endregion

        #region Constructor
        public TIec61850ModelLN_TCTR_Settings(Encm3V5Model model)
            : base(model)
        {
            Common = new TIec61850ModelLN_Common_Settings(model) { Name = "Common" };

            Amp = new TIec61850ModelCDC_SAV_Settings(model) { Name = "Amp" };
            ARtg = new TIec61850ModelCDC_ASG_Settings(model) { Name = "ARtg" };
            HzRtg = new TIec61850ModelCDC_ASG_Settings(model) { Name = "HzRtg" };
            Rat = new TIec61850ModelCDC_ASG_Settings(model) { Name = "Rat" };
            Cor = new TIec61850ModelCDC_ASG_Settings(model) { Name = "Cor" };
            AngCor = new TIec61850ModelCDC_ASG_Settings(model) { Name = "AngCor" };
            EEName = new TIec61850ModelCDC_DPL_Settings(model) { Name = "EEName" };
            EEHealth = new TIec61850ModelCDC_ENS_Settings(model) { Name = "EEHealth" };
            OpTmh = new TIec61850ModelCDC_INS_Settings(model) { Name = "OpTmh" };
            AmpSv = new TIec61850ModelCDC_SAV_Settings(model) { Name = "AmpSv" };
            CorCrv = new TIec61850ModelCDC_CSG_Settings(model) { Name = "CorCrv" };
            AlmOp = new TIec61850ModelCDC_SPS_Settings(model) { Name = "AlmOp" };
            NamAccRtg = new TIec61850ModelCDC_VSD_Settings(model) { Name = "NamAccRtg" };
            NamARtg = new TIec61850ModelCDC_VSD_Settings(model) { Name = "NamARtg" };
            NamClipRtg = new TIec61850ModelCDC_VSD_Settings(model) { Name = "NamClipRtg" };

            // A missing Standart counts as Edition 1. That layout registers Amp followed by the
            // five ASG settings and nothing else.
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition_1)
            {
                Nodes.Add(Amp);
                Nodes.Add(ARtg);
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
                // IsSupportCorporateProfile is inherited and is read after base(model) has run.
                // When it is true, AlmOp and the three VSD settings are inserted between OpTmh and
                // AmpSv.
                if (IsSupportCorporateProfile)
                {
                    Nodes.Add(AlmOp);
                    Nodes.Add(NamAccRtg);
                    Nodes.Add(NamARtg);
                    Nodes.Add(NamClipRtg);
                }
                Nodes.Add(AmpSv);
                // ARtg through AngCor are the same objects used in the Edition 1 layout, now
                // placed after AmpSv, and CorCrv is appended last. The first three additions,
                // EEName, EEHealth and OpTmh, appear only in this branch.
                Nodes.Add(ARtg);
                Nodes.Add(HzRtg);
                Nodes.Add(Rat);
                Nodes.Add(Cor);
                Nodes.Add(AngCor);
                Nodes.Add(CorCrv);
            }
        }
        #endregion
    }
}
