/*
 * Builds in-memory trees of IEC 61850 settings objects for the GGIO, CSWI, CILO and LLN0 logical
 * nodes, plus the Common data-object set each of them holds. Each constructor takes the
 * Encm3V5Model and creates every child settings object up front, each with a Name and, for
 * repeated objects, a one-based Index. It then appends a subset of those children to the inherited
 * Nodes list. Except in CILO, the subset and its order depend on model.Iec61850.Standart: a null
 * value or Edition_1 selects the first-edition layout, and any other edition selects the second.
 * Nodes keeps the order of the Add calls, so reordering them changes the sequence any consumer
 * iterating Nodes sees.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    #region GGIO
    /// <summary>
    /// Settings for the GGIO logical node. The uint count members are marked for serialization, and
    /// the constructor builds child objects for both edition layouts.
    /// </summary>
    [DataContract]
    public class TIec61850ModelLN_GGIO_Settings : TIec61850ModelCDC_NodeLN
    {

        /// <summary>
        /// Only members marked DataMember take part in DataContract serialization. The lists and
        /// single child objects in this class do not.
        /// </summary>
        [DataMember]
        public uint AnInParameters { get; set; }

        [DataMember]
        public uint SPCSOParameters { get; set; }

        [DataMember]
        public uint DPCSOParameters { get; set; }

        [DataMember]
        public uint ISCSOParameters { get; set; }

        [DataMember]
        public uint IntInParameters { get; set; }

        [DataMember]
        public uint AlmParameters { get; set; }

        [DataMember]
        public uint IndParameters { get; set; }
        /// <summary>
        /// One list per repeated data object. The constructor fills each list to the count allowed
        /// for that name, whether or not the active edition places it in Nodes.
        /// </summary>
        public List<TIec61850ModelCDC_MV_Settings> AnIn { get; set; }
        public List<TIec61850ModelCDC_SPC_Settings> SPCSO { get; set; }
        public List<TIec61850ModelCDC_DPC_Settings> DPCSO { get; set; }
        public List<TIec61850ModelCDC_INC_Settings> ISCSO { get; set; }
        public List<TIec61850ModelCDC_INS_Settings> IntIn { get; set; }
        public List<TIec61850ModelCDC_SPS_Settings> Alm { get; set; }
        public List<TIec61850ModelCDC_SPS_Settings> Ind { get; set; }

        /// <summary>
        /// These counts are serialized like the ones above. The Wrn, AnOut and CntRs lists beside
        /// them reach Nodes only in the second-edition layout.
        /// </summary>
        [DataMember]
        public uint WrnParameters { get; set; }

        [DataMember]
        public uint AnOutParameters { get; set; }

        [DataMember]
        public uint CntRsParameters { get; set; }
        /// <summary>
        /// The _ed2_0 suffix marks objects used only in the second-edition branch, but their Name
        /// has no suffix; for example, Loc_ed2_0 is named "Loc". LocKey and LocSta are also
        /// second-edition only, despite having no suffix.
        /// </summary>
        public TIec61850ModelCDC_DPL_Settings EEName_ed2_0 { get; set; }
        public TIec61850ModelCDC_ENS_Settings EEHealth_ed2_0 { get; set; }

        public TIec61850ModelCDC_SPS_Settings LocKey { get; set; }
        public TIec61850ModelCDC_SPS_Settings Loc_ed2_0 { get; set; }

        public List<TIec61850ModelCDC_SPS_Settings> Wrn { get; set; }
        public List<TIec61850ModelCDC_APC_Settings> AnOut { get; set; }
        public List<TIec61850ModelCDC_BCR_Settings> CntRs { get; set; }

        public TIec61850ModelCDC_INC_Settings OpCntRs_ed2_0 { get; set; }
        public TIec61850ModelCDC_SPC_Settings LocSta { get; set; }
        
        /// <summary>
        /// Creates Common, then every list and single object, then picks the Nodes layout. Every
        /// child exists after construction, so code can reach Wrn or AnOut even when the
        /// first-edition layout left them out of Nodes.
        /// </summary>
        public TIec61850ModelLN_GGIO_Settings(Encm3V5Model model) : base(model)
        {
            // Common is not added to Nodes. Its own constructor applies the same edition test to
            // choose its children.
            Common = new TIec61850ModelLN_Common_Settings(model) { Name = "Common" };
            AnIn = new List<TIec61850ModelCDC_MV_Settings>();
            // The loop bound is looked up by data-object name and by firmware version, taken from
            // model.deviceInfo.version.ver_proshivka cast to Encm3V5Version. It is re-evaluated on
            // each pass. A count of zero leaves the list empty.
            for (int i = 0; i < Encm3V5Constants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT((Encm3V5Version)model.deviceInfo.version.ver_proshivka, "AnIn"); i++)
            {
                // Index is one-based. With a count of 3, the loop runs i = 0, 1, 2 and creates
                // AnIn entries with Index 1, 2 and 3.
                AnIn.Add(new TIec61850ModelCDC_MV_Settings(model) { Name = "AnIn", Index = i + 1 });
            }
            SPCSO = new List<TIec61850ModelCDC_SPC_Settings>();
            for (int i = 0; i < Encm3V5Constants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT((Encm3V5Version)model.deviceInfo.version.ver_proshivka, "SPCSO"); i++)
            {
                SPCSO.Add(new TIec61850ModelCDC_SPC_Settings(model) { Name = "SPCSO", Index = i + 1 });
            }
            DPCSO = new List<TIec61850ModelCDC_DPC_Settings>();
            for (int i = 0; i < Encm3V5Constants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT((Encm3V5Version)model.deviceInfo.version.ver_proshivka, "DPCSO"); i++)
            {
                DPCSO.Add(new TIec61850ModelCDC_DPC_Settings(model) { Name = "DPCSO", Index = i + 1 });
            }
            ISCSO = new List<TIec61850ModelCDC_INC_Settings>();
            for (int i = 0; i < Encm3V5Constants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT((Encm3V5Version)model.deviceInfo.version.ver_proshivka, "ISCSO"); i++)
            {
                ISCSO.Add(new TIec61850ModelCDC_INC_Settings(model) { Name = "ISCSO", Index = i + 1 });
            }
            IntIn = new List<TIec61850ModelCDC_INS_Settings>();
            for (int i = 0; i < Encm3V5Constants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT((Encm3V5Version)model.deviceInfo.version.ver_proshivka, "IntIn"); i++)
            {
                IntIn.Add(new TIec61850ModelCDC_INS_Settings(model) { Name = "IntIn", Index = i + 1 });
            }
            Alm = new List<TIec61850ModelCDC_SPS_Settings>();
            for (int i = 0; i < Encm3V5Constants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT((Encm3V5Version)model.deviceInfo.version.ver_proshivka, "Alm"); i++)
            {
                Alm.Add(new TIec61850ModelCDC_SPS_Settings(model) { Name = "Alm", Index = i + 1 });
            }
            Ind = new List<TIec61850ModelCDC_SPS_Settings>();
            for (int i = 0; i < Encm3V5Constants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT((Encm3V5Version)model.deviceInfo.version.ver_proshivka, "Ind"); i++)
            {
                Ind.Add(new TIec61850ModelCDC_SPS_Settings(model) { Name = "Ind", Index = i + 1 });
            }
            // Single objects get no Index, so Name alone tells them apart.
            EEName_ed2_0 = new TIec61850ModelCDC_DPL_Settings(model) { Name = "EEName" };
            EEHealth_ed2_0 = new TIec61850ModelCDC_ENS_Settings(model) { Name = "EEHealth" };
            LocKey = new TIec61850ModelCDC_SPS_Settings(model) { Name = "LocKey" };
            Loc_ed2_0 = new TIec61850ModelCDC_SPS_Settings(model) { Name = "Loc" };
            // Wrn, AnOut and CntRs are sized the same way as the lists above, even though the
            // first-edition layout never adds them to Nodes.
            Wrn = new List<TIec61850ModelCDC_SPS_Settings>();
            for (int i = 0; i < Encm3V5Constants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT((Encm3V5Version)model.deviceInfo.version.ver_proshivka, "Wrn"); i++)
            {
                Wrn.Add(new TIec61850ModelCDC_SPS_Settings(model) { Name = "Wrn", Index = i + 1 });
            }
            AnOut = new List<TIec61850ModelCDC_APC_Settings>();
            for (int i = 0; i < Encm3V5Constants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT((Encm3V5Version)model.deviceInfo.version.ver_proshivka, "AnOut"); i++)
            {
                AnOut.Add(new TIec61850ModelCDC_APC_Settings(model) { Name = "AnOut", Index = i + 1 });
            }
            CntRs = new List<TIec61850ModelCDC_BCR_Settings>();
            for (int i = 0; i < Encm3V5Constants.IEC61850_MODEL_LN_GGIO_DO_MAX_COUNT((Encm3V5Version)model.deviceInfo.version.ver_proshivka, "CntRs"); i++)
            {
                CntRs.Add(new TIec61850ModelCDC_BCR_Settings(model) { Name = "CntRs", Index = i + 1 });
            }
            OpCntRs_ed2_0 = new TIec61850ModelCDC_INC_Settings(model) { Name = "OpCntRs" };
            LocSta = new TIec61850ModelCDC_SPC_Settings(model) { Name = "LocSta" };

            // A missing Standart is treated like Edition_1, so a model with no edition set gets
            // the first-edition layout.
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition_1)
            {
                // ParametersCount is 0 here and 1 in the other branch. Only seven lists go into
                // Nodes, in the order AnIn, SPCSO, DPCSO, ISCSO, IntIn, Alm, Ind.
                ParametersCount = 0;
                Nodes.AddRange(AnIn);
                Nodes.AddRange(SPCSO);
                Nodes.AddRange(DPCSO);
                Nodes.AddRange(ISCSO);
                Nodes.AddRange(IntIn);
                Nodes.AddRange(Alm);
                Nodes.AddRange(Ind);
            }
            else
            {
                // The second-edition layout puts four single objects first. Then come the lists
                // IntIn, Alm, Wrn, Ind, AnIn, AnOut and CntRs, followed by the lists SPCSO, DPCSO
                // and ISCSO, whose order differs from the first-edition branch.
                ParametersCount = 1;
                Nodes.Add(EEName_ed2_0);
                Nodes.Add(EEHealth_ed2_0);
                Nodes.Add(LocKey);
                Nodes.Add(Loc_ed2_0);
                Nodes.AddRange(IntIn);
                Nodes.AddRange(Alm);
                Nodes.AddRange(Wrn);
                Nodes.AddRange(Ind);
                Nodes.AddRange(AnIn);
                Nodes.AddRange(AnOut);
                Nodes.AddRange(CntRs);
                Nodes.AddRange(SPCSO);
                Nodes.AddRange(DPCSO);
                Nodes.AddRange(ISCSO);
                // OpCntRs_ed2_0 and LocSta are appended after all lists, so they end the
                // second-edition Nodes sequence.
                Nodes.Add(OpCntRs_ed2_0);
                Nodes.Add(LocSta);
            }
        }
    }
    #endregion
    #region CSWI
    /// <summary>
    /// Settings for the CSWI logical node: position and open/close objects, plus local-control,
    /// selection and counter objects that only the second-edition layout uses.
    /// </summary>
    [DataContract]
    public class TIec61850ModelLN_CSWI_Settings : TIec61850ModelCDC_NodeLN
    {
        public TIec61850ModelCDC_DPC_Settings Pos { get; set; }
        public TIec61850ModelCDC_DPC_Settings PosA { get; set; }
        public TIec61850ModelCDC_DPC_Settings PosB { get; set; }
        public TIec61850ModelCDC_DPC_Settings PosC { get; set; }
        public TIec61850ModelCDC_ACT_Settings OpOpn { get; set; }
        public TIec61850ModelCDC_ACT_Settings OpCls { get; set; }

        public TIec61850ModelCDC_SPS_Settings LocKey { get; set; }
        public TIec61850ModelCDC_SPS_Settings Loc { get; set; }
        public TIec61850ModelCDC_SPS_Settings SelOpn { get; set; }
        public TIec61850ModelCDC_SPS_Settings SelCls { get; set; }
        public TIec61850ModelCDC_INC_Settings OpCntRs { get; set; }

        public TIec61850ModelCDC_SPC_Settings LocSta { get; set; }

        /// <summary>
        /// Common and all twelve child objects are always created. The edition test only decides
        /// which of them go into Nodes.
        /// </summary>
        public TIec61850ModelLN_CSWI_Settings(Encm3V5Model model) : base(model)
        {
            Common = new TIec61850ModelLN_Common_Settings(model) { Name = "Common" };
            Pos = new TIec61850ModelCDC_DPC_Settings(model) { Name = "Pos" };
            PosA = new TIec61850ModelCDC_DPC_Settings(model) { Name = "PosA" };
            PosB = new TIec61850ModelCDC_DPC_Settings(model) { Name = "PosB" };
            PosC = new TIec61850ModelCDC_DPC_Settings(model) { Name = "PosC" };
            OpOpn = new TIec61850ModelCDC_ACT_Settings(model) { Name = "OpOpn" };
            OpCls = new TIec61850ModelCDC_ACT_Settings(model) { Name = "OpCls" };

            LocKey = new TIec61850ModelCDC_SPS_Settings(model) { Name = "LocKey" };
            Loc = new TIec61850ModelCDC_SPS_Settings(model) { Name = "Loc" };
            SelOpn = new TIec61850ModelCDC_SPS_Settings(model) { Name = "SelOpn" };
            SelCls = new TIec61850ModelCDC_SPS_Settings(model) { Name = "SelCls" };
            OpCntRs = new TIec61850ModelCDC_INC_Settings(model) { Name = "OpCntRs" };

            
            LocSta = new TIec61850ModelCDC_SPC_Settings(model) { Name = "LocSta" };

            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition_1)
            {
                // The first-edition layout adds six nodes: Pos, PosA, PosB, PosC, then OpOpn and
                // OpCls.
                Nodes.Add(Pos);
                Nodes.Add(PosA);
                Nodes.Add(PosB);
                Nodes.Add(PosC);
                Nodes.Add(OpOpn);
                Nodes.Add(OpCls);
            }
            else
            {
                // The second-edition layout adds all twelve. Each SelOpn/SelCls follows its
                // OpOpn/OpCls, and the four position objects move to the end.
                Nodes.Add(LocKey);
                Nodes.Add(Loc);
                Nodes.Add(OpOpn);
                Nodes.Add(SelOpn);
                Nodes.Add(OpCls);
                Nodes.Add(SelCls);
                Nodes.Add(OpCntRs);
                Nodes.Add(LocSta);
                Nodes.Add(Pos);
                Nodes.Add(PosA);
                Nodes.Add(PosB);
                Nodes.Add(PosC);
            }
        }
    }
    #endregion
    #region CILO
    /// <summary>
    /// Settings for the CILO logical node. There is no edition switch; EnaOpn and EnaCls are always
    /// in Nodes.
    /// </summary>
    [DataContract]
    public class TIec61850ModelLN_CILO_Settings : TIec61850ModelCDC_NodeLN
    {
        public TIec61850ModelCDC_SPS_Settings EnaOpn { get; set; }
        public TIec61850ModelCDC_SPS_Settings EnaCls { get; set; }
        public TIec61850ModelCDC_SPS_Settings RelOp { get; set; }

        public TIec61850ModelLN_CILO_Settings(Encm3V5Model model) : base(model)
        {
            Common = new TIec61850ModelLN_Common_Settings(model) { Name = "Common" };
            EnaOpn = new TIec61850ModelCDC_SPS_Settings(model) { Name = "EnaOpn" };
            EnaCls = new TIec61850ModelCDC_SPS_Settings(model) { Name = "EnaCls" };
            RelOp = new TIec61850ModelCDC_SPS_Settings(model) { Name = "RelOp" };
            Nodes.Add(EnaOpn);
            Nodes.Add(EnaCls);
            // RelOp is created in every case but added only when the inherited
            // IsSupportCorporateProfile flag is set, so Nodes holds two or three entries.
            if (IsSupportCorporateProfile)
                Nodes.Add(RelOp);
        }
    }
    #endregion
    #region Common
    /// <summary>
    /// The data-object set that every logical-node class here holds in Common. It carries two
    /// alternative member groups, one per edition. Both groups are always built, and only one is
    /// added to Nodes.
    /// </summary>
    [DataContract]
    public class TIec61850ModelLN_Common_Settings : TIec61850ModelCDC_NodeDO
    {
        /// <summary>
        /// First-edition members. Mod uses the INC type here, and Beh and Health use INS.
        /// </summary>
        public TIec61850ModelCDC_INC_Settings Mod { get; set; }
        public TIec61850ModelCDC_INS_Settings Beh { get; set; }
        public TIec61850ModelCDC_INS_Settings Health { get; set; }
        public TIec61850ModelCDC_LPL_Settings NamPlt { get; set; }
        public TIec61850ModelCDC_SPS_Settings Loc { get; set; }
        public TIec61850ModelCDC_INS_Settings EEHealth { get; set; }
        public TIec61850ModelCDC_DPL_Settings EEName { get; set; }
        public TIec61850ModelCDC_INC_Settings OpCntRs { get; set; }
        public TIec61850ModelCDC_INS_Settings OpCnt { get; set; }
        public TIec61850ModelCDC_INS_Settings OpTmh { get; set; }

        /// <summary>
        /// Second-edition members reuse the names NamPlt, Beh, Health and Mod, but Beh and Health
        /// use ENS and Mod uses ENC. Two objects can therefore share a Name, yet only one of each
        /// pair ever lands in Nodes.
        /// </summary>
        public TIec61850ModelCDC_LPL_Settings NamPlt_ed2_0 { get; set; }
        public TIec61850ModelCDC_ENS_Settings Beh_ed2_0 { get; set; }
        public TIec61850ModelCDC_ENS_Settings Health_ed2_0 { get; set; }
        public TIec61850ModelCDC_SPS_Settings Blk { get; set; }
        public TIec61850ModelCDC_ENC_Settings Mod_ed2_0 { get; set; }
        public TIec61850ModelCDC_SPC_Settings CmdBlk { get; set; }
        public TIec61850ModelCDC_ORG_Settings InRef1 { get; set; }
        public TIec61850ModelCDC_ORG_Settings BlkRef1 { get; set; }
        
        /// <summary>
        /// The group from ClcExp to InSyn is added only in the second-edition branch, after
        /// BlkRef1.
        /// </summary>
        public TIec61850ModelCDC_SPS_Settings ClcExp { get; set; }
        public TIec61850ModelCDC_SPC_Settings ClcStr { get; set; }
        public TIec61850ModelCDC_ENG_Settings ClcMth { get; set; }
        public TIec61850ModelCDC_ENG_Settings ClcMod { get; set; }
        public TIec61850ModelCDC_ENG_Settings ClcIntvTyp { get; set; }
        public TIec61850ModelCDC_ING_Settings ClcIntvPer { get; set; }
        public TIec61850ModelCDC_ING_Settings NumSubIntv { get; set; }
        public TIec61850ModelCDC_ENG_Settings ClcRfTyp { get; set; }
        public TIec61850ModelCDC_ING_Settings ClcRfPer { get; set; }
        public TIec61850ModelCDC_ORG_Settings ClcSrc { get; set; }
        public TIec61850ModelCDC_ING_Settings ClcNxTmms { get; set; }
        public TIec61850ModelCDC_ORG_Settings InSyn { get; set; }

        public TIec61850ModelLN_Common_Settings(Encm3V5Model model)
        {
            // Every member is created regardless of edition, each with the Name it carries in its
            // layout.
            Mod = new TIec61850ModelCDC_INC_Settings(model) { Name = "Mod" };
            Beh = new TIec61850ModelCDC_INS_Settings(model) { Name = "Beh" };
            Health = new TIec61850ModelCDC_INS_Settings(model) { Name = "Health" };
            NamPlt = new TIec61850ModelCDC_LPL_Settings(model) { Name = "NamPlt" };
            Loc = new TIec61850ModelCDC_SPS_Settings(model) { Name = "Loc" };
            EEHealth = new TIec61850ModelCDC_INS_Settings(model) { Name = "EEHealth" };
            EEName = new TIec61850ModelCDC_DPL_Settings(model) { Name = "EEName" };
            OpCntRs = new TIec61850ModelCDC_INC_Settings(model) { Name = "OpCntRs" };
            OpCnt = new TIec61850ModelCDC_INS_Settings(model) { Name = "OpCnt" };
            OpTmh = new TIec61850ModelCDC_INS_Settings(model) { Name = "OpTmh" };

            NamPlt_ed2_0 = new TIec61850ModelCDC_LPL_Settings(model) { Name = "NamPlt" };
            Beh_ed2_0 = new TIec61850ModelCDC_ENS_Settings(model) { Name = "Beh" };
            Health_ed2_0 = new TIec61850ModelCDC_ENS_Settings(model) { Name = "Health" };
            Blk = new TIec61850ModelCDC_SPS_Settings(model) { Name = "Blk" };
            Mod_ed2_0 = new TIec61850ModelCDC_ENC_Settings(model) { Name = "Mod" };
            CmdBlk = new TIec61850ModelCDC_SPC_Settings(model) { Name = "CmdBlk" };
            InRef1 = new TIec61850ModelCDC_ORG_Settings(model) { Name = "InRef1" };
            BlkRef1 = new TIec61850ModelCDC_ORG_Settings(model) { Name = "BlkRef1" };
            
            ClcExp = new TIec61850ModelCDC_SPS_Settings(model) { Name = "ClcExp" };
            ClcStr = new TIec61850ModelCDC_SPC_Settings(model) { Name = "ClcStr" };
            ClcMth = new TIec61850ModelCDC_ENG_Settings(model) { Name = "ClcMth" };
            ClcMod = new TIec61850ModelCDC_ENG_Settings(model) { Name = "ClcMod" };
            ClcIntvTyp = new TIec61850ModelCDC_ENG_Settings(model) { Name = "ClcIntvTyp" };
            ClcIntvPer = new TIec61850ModelCDC_ING_Settings(model) { Name = "ClcIntvPer" };
            NumSubIntv = new TIec61850ModelCDC_ING_Settings(model) { Name = "NumSubIntv" };
            ClcRfTyp = new TIec61850ModelCDC_ENG_Settings(model) { Name = "ClcRfTyp" };
            ClcRfPer = new TIec61850ModelCDC_ING_Settings(model) { Name = "ClcRfPer" };
            ClcSrc = new TIec61850ModelCDC_ORG_Settings(model) { Name = "ClcSrc" };
            ClcNxTmms = new TIec61850ModelCDC_ING_Settings(model) { Name = "ClcNxTmms" };
            InSyn = new TIec61850ModelCDC_ORG_Settings(model) { Name = "InSyn" };
            // A null Standart falls back to the first-edition set of ten nodes, as in the
            // logical-node classes.
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition_1)
            {
                Nodes.Add(Mod);
                Nodes.Add(Beh);
                Nodes.Add(Health);
                Nodes.Add(NamPlt);
                Nodes.Add(Loc);
                Nodes.Add(EEHealth);
                Nodes.Add(EEName);
                Nodes.Add(OpCntRs);
                Nodes.Add(OpCnt);
                Nodes.Add(OpTmh);
            }
            else
            {
                // The second-edition set adds eight nodes, NamPlt_ed2_0 through BlkRef1, then the
                // twelve from ClcExp to InSyn: twenty in all.
                Nodes.Add(NamPlt_ed2_0);
                Nodes.Add(Beh_ed2_0);
                Nodes.Add(Health_ed2_0);
                Nodes.Add(Blk);
                Nodes.Add(Mod_ed2_0);
                Nodes.Add(CmdBlk);
                Nodes.Add(InRef1);
                Nodes.Add(BlkRef1);
                
                Nodes.Add(ClcExp);
                Nodes.Add(ClcStr);
                Nodes.Add(ClcMth);
                Nodes.Add(ClcMod);
                Nodes.Add(ClcIntvTyp);
                Nodes.Add(ClcIntvPer);
                Nodes.Add(NumSubIntv);
                Nodes.Add(ClcRfTyp);
                Nodes.Add(ClcRfPer);
                Nodes.Add(ClcSrc);
                Nodes.Add(ClcNxTmms);
                Nodes.Add(InSyn);
            }
        }
    }

    /// <summary>
    /// Settings for the LLN0 logical node. Diag and LEDRs appear in both layouts; the other five
    /// members appear only in the second.
    /// </summary>
    [DataContract]
    public class TIec61850ModelLN_LLN0_Settings : TIec61850ModelCDC_NodeLN
    {
        public TIec61850ModelCDC_SPC_Settings Diag { get; set; }
        public TIec61850ModelCDC_SPC_Settings LEDRs { get; set; }
        
        #region New LLN0 for ed2.1 and avobe
        /// <summary>
        /// These five are built for every model but reach Nodes only when Standart is set and its
        /// Edition is not Edition_1.
        /// </summary>
        public TIec61850ModelCDC_SPS_Settings LocKey { get; set; }
        public TIec61850ModelCDC_SPS_Settings Loc { get; set; }
        public TIec61850ModelCDC_SPC_Settings LocSta { get; set; }
        public TIec61850ModelCDC_ORG_Settings GrRef { get; set; }
        public TIec61850ModelCDC_SPG_Settings MltLev { get; set; }
        #endregion

        /// <summary>
        /// Common and all seven children are created before the edition test, matching the pattern
        /// of the other logical-node constructors.
        /// </summary>
        public TIec61850ModelLN_LLN0_Settings(Encm3V5Model model) : base(model)
        {
            Common = new TIec61850ModelLN_Common_Settings(model) { Name = "Common" };
            Diag = new TIec61850ModelCDC_SPC_Settings(model) { Name = "Diag" };
            LEDRs = new TIec61850ModelCDC_SPC_Settings(model) { Name = "LEDRs" };
            LocKey = new TIec61850ModelCDC_SPS_Settings(model) { Name = "LocKey" };
            Loc = new TIec61850ModelCDC_SPS_Settings(model) { Name = "Loc" };
            LocSta = new TIec61850ModelCDC_SPC_Settings(model) { Name = "LocSta" };
            GrRef = new TIec61850ModelCDC_ORG_Settings(model) { Name = "GrRef" };
            MltLev = new TIec61850ModelCDC_SPG_Settings(model) { Name = "MltLev" };
            // With a null Standart or Edition_1, Nodes gets just Diag, then LEDRs.
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition_1)
            {
                Nodes.Add(Diag);
                Nodes.Add(LEDRs);
            }
            else
            {
                // Otherwise Nodes gets seven entries: LocKey, Loc and LocSta first, then Diag and
                // LEDRs, then GrRef and MltLev.
                Nodes.Add(LocKey);
                Nodes.Add(Loc);
                Nodes.Add(LocSta);
                Nodes.Add(Diag);
                Nodes.Add(LEDRs);
                Nodes.Add(GrRef);
                Nodes.Add(MltLev);
            }
        }
    }
    #endregion
}
