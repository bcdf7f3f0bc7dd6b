/*
 * Builds settings trees for six logical-node classes from one shared Encs3mEXModel. Each
 * constructor passes the model to the base, creates a Common settings object and one settings
 * object per data object, each given a Name, then appends a chosen subset to the inherited Nodes
 * collection. Five classes pick that subset and its order from the model's IEC 61850 edition,
 * treating a null Standart as Edition 1. TVTR and TCTR also read IsSupportCorporateProfile in the
 * later-edition branch. MSQI appends all its objects with no edition check. Objects left out of
 * Nodes are still constructed and reachable through their properties.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// The Nodes list depends on edition and profile: 7 entries for Edition 1, and 11 or 14 entries
    /// for later editions, depending on IsSupportCorporateProfile.
    /// </summary>
    [DataContract]
    public class TIec61850ModelLN_TVTR_Settings : TIec61850ModelCDC_NodeLN
    {
        /// <summary>
        /// Vol is listed in Nodes only under Edition 1 or a null Standart; later editions list
        /// VolSv in its place, though the constructor creates both.
        /// </summary>
        public TIec61850ModelCDC_SAV_Settings Vol { get; set; }
        public TIec61850ModelCDC_SPS_Settings FuFail { get; set; }
        public TIec61850ModelCDC_ASG_Settings VRtg { get; set; }
        public TIec61850ModelCDC_ASG_Settings HzRtg { get; set; }
        public TIec61850ModelCDC_ASG_Settings Rat { get; set; }
        public TIec61850ModelCDC_ASG_Settings Cor { get; set; }
        public TIec61850ModelCDC_ASG_Settings AngCor { get; set; }
        /// <summary>
        /// EEName, EEHealth, OpTmh, VolSv and CorCrv are appended only in the later-edition branch.
        /// </summary>
        public TIec61850ModelCDC_DPL_Settings EEName { get; set; }
        public TIec61850ModelCDC_ENS_Settings EEHealth { get; set; }
        public TIec61850ModelCDC_INS_Settings OpTmh { get; set; }
        public TIec61850ModelCDC_SAV_Settings VolSv { get; set; }
        public TIec61850ModelCDC_CSG_Settings CorCrv { get; set; }
        /// <summary>
        /// The three Nam objects are appended only when the edition is not Edition 1 and
        /// IsSupportCorporateProfile is true.
        /// </summary>
        public TIec61850ModelCDC_VSD_Settings NamAccRtg { get; set; }
        public TIec61850ModelCDC_VSD_Settings NamARtg { get; set; }
        public TIec61850ModelCDC_VSD_Settings NamClipRtg { get; set; }

        /// <summary>
        /// The edition and the profile flag are read once, here, so the Nodes layout is fixed when
        /// the object is built. Changing the model's edition afterwards does not reorder an
        /// existing instance.
        /// </summary>
        public TIec61850ModelLN_TVTR_Settings(Encs3mEXModel model)
            : base(model)
        {
            // Common is assigned through the inherited member and is not added to Nodes by this
            // constructor.
            this.Common = new TIec61850ModelLN_Common_Settings(model) { Name = "Common" };          
            // Every child receives the same model instance and a Name equal to its property name.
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


            // A null Standart counts as Edition 1, so a model without a standard gets the Edition
            // 1 layout. Every other edition value takes the else branch. model.Iec61850 is
            // dereferenced directly and must be set before construction.
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition_1)
            {
                // Edition 1 order is Vol, then FuFail, then the five ASG ratings and corrections.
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
                // In later editions, EEName, EEHealth and OpTmh come first, which moves FuFail
                // from second place to fourth.
                Nodes.Add(EEName);
                Nodes.Add(EEHealth);
                Nodes.Add(OpTmh);
                Nodes.Add(FuFail);

                // IsSupportCorporateProfile is inherited and is read after base(model) has run.
                // With it false, the list is EEName, EEHealth, OpTmh, FuFail, VolSv, VRtg, HzRtg,
                // Rat, Cor, AngCor, CorCrv (11 entries). With it true, the three Nam objects sit
                // between FuFail and VolSv (14 entries).
                if(IsSupportCorporateProfile)
                {
                    Nodes.Add(NamAccRtg);
                    Nodes.Add(NamARtg);
                    Nodes.Add(NamClipRtg);
                }

                // VolSv takes the slot Vol held in Edition 1. It is followed by the same five ASG
                // objects as Edition 1, with CorCrv last.
                Nodes.Add(VolSv);
                Nodes.Add(VRtg);
                Nodes.Add(HzRtg);
                Nodes.Add(Rat);
                Nodes.Add(Cor);
                Nodes.Add(AngCor);
                Nodes.Add(CorCrv);
            }
        }
    }

    /// <summary>
    /// Follows the TVTR pattern with Amp and AmpSv in place of Vol and VolSv, plus AlmOp. It gives
    /// 6 entries for Edition 1, and 10 or 14 for later editions.
    /// </summary>
    [DataContract]
    public class TIec61850ModelLN_TCTR_Settings : TIec61850ModelCDC_NodeLN
    {
        /// <summary>
        /// Amp is appended only for Edition 1; AmpSv replaces it in later editions.
        /// </summary>
        public TIec61850ModelCDC_SAV_Settings Amp { get; set; }
        public TIec61850ModelCDC_ASG_Settings ARtg { get; set; }
        public TIec61850ModelCDC_ASG_Settings HzRtg { get; set; }
        public TIec61850ModelCDC_ASG_Settings Rat { get; set; }
        public TIec61850ModelCDC_ASG_Settings Cor { get; set; }
        public TIec61850ModelCDC_ASG_Settings AngCor { get; set; }

        public TIec61850ModelCDC_DPL_Settings EEName { get; set; }
        public TIec61850ModelCDC_ENS_Settings EEHealth { get; set; }
        public TIec61850ModelCDC_INS_Settings OpTmh { get; set; }
        public TIec61850ModelCDC_SAV_Settings AmpSv { get; set; }
        public TIec61850ModelCDC_CSG_Settings CorCrv { get; set; }
        /// <summary>
        /// AlmOp has no counterpart in TVTR. It is appended only together with the three Nam
        /// objects under the corporate profile.
        /// </summary>
        public TIec61850ModelCDC_SPS_Settings AlmOp { get; set; }
        public TIec61850ModelCDC_VSD_Settings NamAccRtg { get; set; }
        public TIec61850ModelCDC_VSD_Settings NamARtg { get; set; }
        public TIec61850ModelCDC_VSD_Settings NamClipRtg { get; set; }


        public TIec61850ModelLN_TCTR_Settings(Encs3mEXModel model)
            : base(model)
        {
            this.Common = new TIec61850ModelLN_Common_Settings(model) { Name = "Common" };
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

            // Same edition test as TVTR: a null Standart or Edition_1 selects the first list.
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
                // Unlike TVTR, the later-edition list here has no FuFail, and the three
                // identification objects lead directly into the profile block.
                Nodes.Add(EEName);
                Nodes.Add(EEHealth);
                Nodes.Add(OpTmh);

                // With the flag set, AlmOp precedes the three Nam objects, for 14 entries. Without
                // it there are 10, running from EEName through CorCrv.
                if(IsSupportCorporateProfile)
                {
                    Nodes.Add(AlmOp);
                    Nodes.Add(NamAccRtg);
                    Nodes.Add(NamARtg);
                    Nodes.Add(NamClipRtg);
                }

                // AmpSv stands where Amp stood in Edition 1, then the five ASG objects, then
                // CorCrv.
                Nodes.Add(AmpSv);
                Nodes.Add(ARtg);
                Nodes.Add(HzRtg);
                Nodes.Add(Rat);
                Nodes.Add(Cor);
                Nodes.Add(AngCor);
                Nodes.Add(CorCrv);
            }
        }
    }

    /// <summary>
    /// Both editions share most entries. Later editions insert OpCntRs after OpIn and replace
    /// FailMod and ReTrMod with ENG-typed objects that carry the same names.
    /// </summary>
    [DataContract]
    public class TIec61850ModelLN_RBRF_Settings : TIec61850ModelCDC_NodeLN
    {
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
        /// OpCntRs is created for both editions but appended only in the later-edition branch.
        /// </summary>
        public TIec61850ModelCDC_INC_Settings OpCntRs { get; set; }

        /// <summary>
        /// These ENG-typed objects carry the Names "FailMod" and "ReTrMod", identical to the
        /// ING-typed properties above. This constructor puts only one object of each pair into
        /// Nodes.
        /// </summary>
        public TIec61850ModelCDC_ENG_Settings FailMod_ed2_0 { get; set; }
        public TIec61850ModelCDC_ENG_Settings ReTrMod_ed2_0 { get; set; }

        public TIec61850ModelLN_RBRF_Settings(Encs3mEXModel model)
            : base(model)
        {
            this.Common = new TIec61850ModelLN_Common_Settings(model) { Name = "Common" };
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

            // Edition 2.0
            FailMod_ed2_0 = new TIec61850ModelCDC_ENG_Settings(model) { Name = "FailMod" };
            ReTrMod_ed2_0 = new TIec61850ModelCDC_ENG_Settings(model) { Name = "ReTrMod" };

            // Edition 1 gives 9 entries using the ING-typed FailMod and ReTrMod.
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
                // Later editions give 10 entries: Str, OpEx, OpIn, OpCntRs, FailMod_ed2_0,
                // FailTmms, SPlTrTmms, TPTrTmms, DetValA, ReTrMod_ed2_0. Each ENG object holds the
                // relative slot its ING namesake had in Edition 1.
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
    }

    /// <summary>
    /// Uses the same edition switch as RBRF: 5 entries for Edition 1, and 6 for later editions,
    /// which add OpCntRs and use an ENG-typed TrMod.
    /// </summary>
    [DataContract]
    public class TIec61850ModelLN_PTRC_Settings : TIec61850ModelCDC_NodeLN
    {
        public TIec61850ModelCDC_ACT_Settings Tr { get; set; }
        public TIec61850ModelCDC_ACT_Settings Op { get; set; }
        public TIec61850ModelCDC_ACD_Settings Str { get; set; }
        public TIec61850ModelCDC_ING_Settings TrMod { get; set; }
        public TIec61850ModelCDC_ING_Settings TrPlsTmms { get; set; }
        public TIec61850ModelCDC_INC_Settings OpCntRs { get; set; }

        /// <summary>
        /// Named "TrMod", like the ING-typed TrMod, so whichever one is in Nodes carries that name.
        /// </summary>
        public TIec61850ModelCDC_ENG_Settings TrMod_ed2_0 { get; set; }

        public TIec61850ModelLN_PTRC_Settings(Encs3mEXModel model)
            : base(model)
        {
            this.Common = new TIec61850ModelLN_Common_Settings(model) { Name = "Common" };
            Tr = new TIec61850ModelCDC_ACT_Settings(model) { Name = "Tr" };
            Op = new TIec61850ModelCDC_ACT_Settings(model) { Name = "Op" };
            Str = new TIec61850ModelCDC_ACD_Settings(model) { Name = "Str" };
            TrMod = new TIec61850ModelCDC_ING_Settings(model) { Name = "TrMod" };
            TrPlsTmms = new TIec61850ModelCDC_ING_Settings(model) { Name = "TrPlsTmms" };
            OpCntRs = new TIec61850ModelCDC_INC_Settings(model) { Name = "OpCntRs" };
            // Built unconditionally, like every other child, even though only one of TrMod and
            // TrMod_ed2_0 reaches Nodes.
            TrMod_ed2_0 = new TIec61850ModelCDC_ENG_Settings(model) { Name = "TrMod" };

            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition_1)
            {
                Nodes.Add(Tr);
                Nodes.Add(Op);
                Nodes.Add(Str);
                Nodes.Add(TrMod);
                Nodes.Add(TrPlsTmms);
            }
            else
            {
                Nodes.Add(Tr);
                Nodes.Add(Op);
                Nodes.Add(Str);
                // OpCntRs is inserted after Str, which pushes TrMod_ed2_0 and TrPlsTmms one place
                // later than their Edition 1 positions.
                Nodes.Add(OpCntRs);
                Nodes.Add(TrMod_ed2_0);
                Nodes.Add(TrPlsTmms);               
            }
        }
    }

    /// <summary>
    /// The Edition 1 list has 12 entries. The later-edition list has 14 entries and a changed
    /// order.
    /// </summary>
    [DataContract]
    public class TIec61850ModelLN_PTOC_Settings : TIec61850ModelCDC_NodeLN
    {
        public TIec61850ModelCDC_ACD_Settings Str { get; set; }
        public TIec61850ModelCDC_ACT_Settings Op { get; set; }
        public TIec61850ModelCDC_CSD_Settings TmASt { get; set; }
        public TIec61850ModelCDC_CURVE_Settings TmACrv { get; set; }
        public TIec61850ModelCDC_ASG_Settings StrVal { get; set; }
        public TIec61850ModelCDC_ASG_Settings TmMult { get; set; }
        public TIec61850ModelCDC_ING_Settings MinOpTmms { get; set; }
        public TIec61850ModelCDC_ING_Settings MaxOpTmms { get; set; }
        public TIec61850ModelCDC_ING_Settings OpDlTmms { get; set; }
        public TIec61850ModelCDC_ING_Settings TypRsCrv { get; set; }
        public TIec61850ModelCDC_ING_Settings RsDlTmms { get; set; }
        public TIec61850ModelCDC_ING_Settings DirMod { get; set; }
        public TIec61850ModelCDC_INC_Settings OpCntRs { get; set; }
        /// <summary>
        /// TmAChr33 is appended only for later editions, directly after TmACrv.
        /// </summary>
        public TIec61850ModelCDC_CSG_Settings TmAChr33 { get; set; }


        /// <summary>
        /// The Names match TypRsCrv and DirMod, so the ENG-typed and ING-typed objects of each pair
        /// share a name but never appear together in Nodes from this constructor.
        /// </summary>
        public TIec61850ModelCDC_ENG_Settings TypRsCrv_ed2_0 { get; set; }
        public TIec61850ModelCDC_ENG_Settings DirMod_ed2_0 { get; set; }

        public TIec61850ModelLN_PTOC_Settings(Encs3mEXModel model)
            : base(model)
        {
            this.Common = new TIec61850ModelLN_Common_Settings(model) { Name = "Common" };
            Str = new TIec61850ModelCDC_ACD_Settings(model) { Name = "Str" };
            Op = new TIec61850ModelCDC_ACT_Settings(model) { Name = "Op" };
            TmASt = new TIec61850ModelCDC_CSD_Settings(model) { Name = "TmASt" };
            TmACrv = new TIec61850ModelCDC_CURVE_Settings(model) { Name = "TmACrv" };
            StrVal = new TIec61850ModelCDC_ASG_Settings(model) { Name = "StrVal" };
            TmMult = new TIec61850ModelCDC_ASG_Settings(model) { Name = "TmMult" };
            MinOpTmms = new TIec61850ModelCDC_ING_Settings(model) { Name = "MinOpTmms" };
            MaxOpTmms = new TIec61850ModelCDC_ING_Settings(model) { Name = "MaxOpTmms" };
            OpDlTmms = new TIec61850ModelCDC_ING_Settings(model) { Name = "OpDlTmms" };
            TypRsCrv = new TIec61850ModelCDC_ING_Settings(model) { Name = "TypRsCrv" };
            RsDlTmms = new TIec61850ModelCDC_ING_Settings(model) { Name = "RsDlTmms" };
            DirMod = new TIec61850ModelCDC_ING_Settings(model) { Name = "DirMod" };
            OpCntRs = new TIec61850ModelCDC_INC_Settings(model) { Name = "OpCntRs" };
            TmAChr33 = new TIec61850ModelCDC_CSG_Settings(model) { Name = "TmAChr33" };

            TypRsCrv_ed2_0 = new TIec61850ModelCDC_ENG_Settings(model) { Name = "TypRsCrv" };
            DirMod_ed2_0 = new TIec61850ModelCDC_ENG_Settings(model) { Name = "DirMod" };

            // Edition 1 order keeps TmASt before TmACrv and uses the ING-typed TypRsCrv and
            // DirMod.
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition_1)
            {
                Nodes.Add(Str);
                Nodes.Add(Op);
                Nodes.Add(TmASt);
                Nodes.Add(TmACrv);
                Nodes.Add(StrVal);
                Nodes.Add(TmMult);
                Nodes.Add(MinOpTmms);
                Nodes.Add(MaxOpTmms);
                Nodes.Add(OpDlTmms);
                Nodes.Add(TypRsCrv);
                Nodes.Add(RsDlTmms);
                Nodes.Add(DirMod);
            }
            else
            {
                // The later-edition order is not simply the Edition 1 order with extras added. The
                // full list is Str, Op, OpCntRs, TmACrv, TmAChr33, TmASt, StrVal, TmMult,
                // MinOpTmms, MaxOpTmms, OpDlTmms, TypRsCrv_ed2_0, RsDlTmms, DirMod_ed2_0, so
                // TmACrv now precedes TmASt.
                Nodes.Add(Str);
                Nodes.Add(Op);
                Nodes.Add(OpCntRs);
                Nodes.Add(TmACrv);
                Nodes.Add(TmAChr33);
                Nodes.Add(TmASt);
                Nodes.Add(StrVal);
                Nodes.Add(TmMult);
                Nodes.Add(MinOpTmms);
                Nodes.Add(MaxOpTmms);
                Nodes.Add(OpDlTmms);
                // The ENG variants occupy the same relative slots as TypRsCrv and DirMod in
                // Edition 1, around the unchanged RsDlTmms.
                Nodes.Add(TypRsCrv_ed2_0);
                Nodes.Add(RsDlTmms);
                Nodes.Add(DirMod_ed2_0);
            }
        }
    }

    /// <summary>
    /// Unlike the other classes here, there is no edition or profile branch: the same 13 data
    /// objects are appended for every model.
    /// </summary>
    [DataContract]
    public class TIec61850ModelLN_MSQI_Settings : TIec61850ModelCDC_NodeLN
    {
        public TIec61850ModelCDC_SEQ_Settings SeqA { get; set; }
        public TIec61850ModelCDC_SEQ_Settings SeqV { get; set; }
        public TIec61850ModelCDC_SEQ_Settings DQ0Seq { get; set; }
        public TIec61850ModelCDC_WYE_Settings ImbA { get; set; }
        public TIec61850ModelCDC_MV_Settings ImbNgA { get; set; }
        public TIec61850ModelCDC_MV_Settings ImbNgV { get; set; }
        public TIec61850ModelCDC_DEL_Settings ImbPPV { get; set; }
        public TIec61850ModelCDC_WYE_Settings ImbV { get; set; }
        public TIec61850ModelCDC_MV_Settings ImbZroA { get; set; }
        public TIec61850ModelCDC_MV_Settings ImbZroV { get; set; }
        public TIec61850ModelCDC_MV_Settings MaxImbA { get; set; }
        public TIec61850ModelCDC_MV_Settings MaxImbPPV { get; set; }
        public TIec61850ModelCDC_MV_Settings MaxImbV { get; set; }

        public TIec61850ModelLN_MSQI_Settings(Encs3mEXModel model)
            : base(model)
        {
            // Common is created as in the other classes and is likewise not appended to Nodes.
            this.Common = new TIec61850ModelLN_Common_Settings(model) { Name = "Common" };
            SeqA = new TIec61850ModelCDC_SEQ_Settings(model) { Name = "SeqA" };
            SeqV = new TIec61850ModelCDC_SEQ_Settings(model) { Name = "SeqV" };
            DQ0Seq = new TIec61850ModelCDC_SEQ_Settings(model) { Name = "DQ0Seq" };
            ImbA = new TIec61850ModelCDC_WYE_Settings(model) { Name = "ImbA" };
            ImbNgA = new TIec61850ModelCDC_MV_Settings(model) { Name = "ImbNgA" };
            ImbNgV = new TIec61850ModelCDC_MV_Settings(model) { Name = "ImbNgV" };
            ImbPPV = new TIec61850ModelCDC_DEL_Settings(model) { Name = "ImbPPV" };
            ImbV = new TIec61850ModelCDC_WYE_Settings(model) { Name = "ImbV" };
            ImbZroA = new TIec61850ModelCDC_MV_Settings(model) { Name = "ImbZroA" };
            ImbZroV = new TIec61850ModelCDC_MV_Settings(model) { Name = "ImbZroV" };
            MaxImbA = new TIec61850ModelCDC_MV_Settings(model) { Name = "MaxImbA" };
            MaxImbPPV = new TIec61850ModelCDC_MV_Settings(model) { Name = "MaxImbPPV" };
            MaxImbV = new TIec61850ModelCDC_MV_Settings(model) { Name = "MaxImbV" };

            // Nodes order follows the property declaration order exactly, from SeqA through
            // MaxImbV. Keep the two in step when adding a member.
            Nodes.Add(SeqA);
            Nodes.Add(SeqV);
            Nodes.Add(DQ0Seq);
            Nodes.Add(ImbA);
            Nodes.Add(ImbNgA);
            Nodes.Add(ImbNgV);
            Nodes.Add(ImbPPV);
            Nodes.Add(ImbV);
            Nodes.Add(ImbZroA);
            Nodes.Add(ImbZroV);
            Nodes.Add(MaxImbA);
            Nodes.Add(MaxImbPPV);
            Nodes.Add(MaxImbV);
        }
       
    }
    
}
