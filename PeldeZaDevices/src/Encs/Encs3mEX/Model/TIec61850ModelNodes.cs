/*
 * Builds settings trees for several IEC 61850 logical nodes and a shared common data-object block,
 * plus small data holders for mappings and logical devices. Each logical-node constructor first
 * creates every possible child settings object, names it and keeps it in a property. It then adds
 * only some of them to the inherited Nodes collection. Which ones depends on
 * model.Iec61850.Standart and, in two classes, on the inherited IsSupportCorporateProfile flag.
 * The same Encs3mEXModel is passed to every child, and the order of the Add calls is the order in
 * which children enter Nodes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// Every data object is created up front, so a property such as SelOpn is never null after
    /// construction even when it is left out of Nodes. The properties carry no [DataMember], so
    /// DataContractSerializer does not write them as members of this class.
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
        /// base(model) runs before this body, so inherited members are already set by the time
        /// Nodes is filled. Common is an inherited member, and this constructor does not add it to
        /// Nodes.
        /// </summary>
        public TIec61850ModelLN_CSWI_Settings(Encs3mEXModel model)
            : base(model)
        {
            // Common is built from the same model, so its own edition choice always matches the
            // one made below.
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

            // A null Standart takes the same path as Edition_2_0, and any other edition takes the
            // else path. model.Iec61850 itself must be non-null, or this line throws
            // NullReferenceException. On this path only the four position objects and the two
            // operation objects are added, so LocKey, Loc, SelOpn, SelCls, OpCntRs and LocSta
            // exist but are not children.
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition_2_0)
            {
                Nodes.Add(Pos);
                Nodes.Add(PosA);
                Nodes.Add(PosB);
                Nodes.Add(PosC);
                Nodes.Add(OpOpn);
                Nodes.Add(OpCls);
            }
            else
            {
                // This path adds all twelve objects. The local-control, select and counter objects
                // come ahead of Pos…PosC, which is the reverse of the first path, where the
                // position objects come first.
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

    /// <summary>
    /// There are two sets of data objects, one for each edition path. NamPlt_ed2_0, Beh_ed2_0,
    /// Health_ed2_0 and Mod_ed2_0 reuse the Name of their counterparts but have other CDC types;
    /// for example, Beh is INS and Beh_ed2_0 is ENS. Each path adds only one object of each
    /// same-named pair, so names in Nodes stay unique.
    /// </summary>
    [DataContract]
    public class TIec61850ModelLN_Common_Settings : TIec61850ModelCDC_NodeDO
    {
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

        public TIec61850ModelCDC_LPL_Settings NamPlt_ed2_0 { get; set; }
        public TIec61850ModelCDC_ENS_Settings Beh_ed2_0 { get; set; }
        public TIec61850ModelCDC_ENS_Settings Health_ed2_0 { get; set; }
        public TIec61850ModelCDC_SPS_Settings Blk { get; set; }
        public TIec61850ModelCDC_ENC_Settings Mod_ed2_0 { get; set; }
        public TIec61850ModelCDC_SPC_Settings CmdBlk { get; set; }
        public TIec61850ModelCDC_ORG_Settings InRef1 { get; set; }
        public TIec61850ModelCDC_ORG_Settings BlkRef1 { get; set; }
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
        /// <summary>
        /// No base(model) call is made, so the parameterless TIec61850ModelCDC_NodeDO constructor
        /// runs. The model is passed on only to the child objects.
        /// </summary>
        public TIec61850ModelLN_Common_Settings(Encs3mEXModel model)
        {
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

            // Name is given as "NamPlt", not "NamPlt_ed2_0", so this object shows the same name as
            // NamPlt once it is chosen in place of it.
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

            // The first path adds ten objects and the else path adds twenty, and no object appears
            // on both paths. For example, Loc, EEHealth and OpTmh are children only on the first
            // path, and Blk and the Clc* settings only on the else path.
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition_2_0)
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
                // These are the same-named objects of the other CDC types, followed by the
                // blocking, reference and calculation settings that exist only on this path.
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
    /// Unlike the other classes here, this node's children are data attributes rather than data
    /// objects. They are created with the parameterless TIec61850ModelCDC_NodeDA constructor, each
    /// with an explicit DataType. All four are added in a fixed order, with no edition check.
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_PulseConfig_Settings : TIec61850ModelCDC_NodeDO
    {
        public TIec61850ModelCDC_NodeDA cmdQual { get; set; }
        public TIec61850ModelCDC_NodeDA onDur { get; set; }
        public TIec61850ModelCDC_NodeDA offDur { get; set; }
        public TIec61850ModelCDC_NodeDA numPls { get; set; }
        public TIec61850ModelCDC_PulseConfig_Settings(Encs3mEXModel model)
        {
            // cmdQual is ENUMERATED. onDur, offDur and numPls are INT32U, an unsigned 32-bit type
            // with values from 0 to 4294967295.
            cmdQual = new TIec61850ModelCDC_NodeDA() { Name = "cmdQual", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
            onDur = new TIec61850ModelCDC_NodeDA() { Name = "onDur", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U };
            offDur = new TIec61850ModelCDC_NodeDA() { Name = "offDur", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U };
            numPls = new TIec61850ModelCDC_NodeDA() { Name = "numPls", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U };

            Nodes.Add(cmdQual);
            Nodes.Add(onDur);
            Nodes.Add(offDur);
            Nodes.Add(numPls);
        }
    }

    /// <summary>
    /// There is no edition branch here. EnaOpn and EnaCls are always children, and RelOp is only a
    /// child when the corporate-profile flag is set.
    /// </summary>
    [DataContract]
    public class TIec61850ModelLN_CILO_Settings : TIec61850ModelCDC_NodeLN
    {
        public TIec61850ModelCDC_SPS_Settings EnaOpn { get; set; }
        public TIec61850ModelCDC_SPS_Settings EnaCls { get; set; }
        public TIec61850ModelCDC_SPS_Settings RelOp { get; set; }

        public TIec61850ModelLN_CILO_Settings(Encs3mEXModel model)
            : base(model)
        {
            Common = new TIec61850ModelLN_Common_Settings(model) { Name = "Common" };
            EnaOpn = new TIec61850ModelCDC_SPS_Settings(model) { Name = "EnaOpn" };
            EnaCls = new TIec61850ModelCDC_SPS_Settings(model) { Name = "EnaCls" };
            RelOp = new TIec61850ModelCDC_SPS_Settings(model) { Name = "RelOp" };

            Nodes.Add(EnaOpn);
            Nodes.Add(EnaCls);

            // The inherited flag is read once, after base(model) has run. Changing it later does
            // not add RelOp to Nodes or remove it.
            if (IsSupportCorporateProfile)
            {
                Nodes.Add(RelOp);
            }
        }
    }

    /// <summary>
    /// Unlike the CSWI, CILO and LLN0 classes, this constructor does not assign Common.
    /// </summary>
    [DataContract]
    public class TIec61850ModelLN_LPHD_Settings : TIec61850ModelCDC_NodeLN
    {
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
        /// All thirty-four data objects are created whatever the edition or profile, and the
        /// branches below pick which of them are added.
        /// </summary>
        public TIec61850ModelLN_LPHD_Settings(Encs3mEXModel model)
            : base(model)
        {
            PhyNam = new TIec61850ModelCDC_DPL_Settings(model) { Name = "PhyNam" };
            PhyHealth = new TIec61850ModelCDC_INS_Settings(model) { Name = "PhyHealth" };
            OutOv = new TIec61850ModelCDC_SPS_Settings(model) { Name = "OutOv" };
            Proxy = new TIec61850ModelCDC_SPS_Settings(model) { Name = "Proxy" };
            InOv = new TIec61850ModelCDC_SPS_Settings(model) { Name = "InOv" };
            // OpTmh is created with the first group, but only the else path adds it, placed after
            // InOv.
            OpTmh = new TIec61850ModelCDC_INS_Settings(model) { Name = "OpTmh" };
            NumPwrUp = new TIec61850ModelCDC_INS_Settings(model) { Name = "NumPwrUp" };
            WrmStr = new TIec61850ModelCDC_INS_Settings(model) { Name = "WrmStr" };
            WacTrg = new TIec61850ModelCDC_INS_Settings(model) { Name = "WacTrg" };
            PwrUp = new TIec61850ModelCDC_SPS_Settings(model) { Name = "PwrUp" };
            PwrDn = new TIec61850ModelCDC_SPS_Settings(model) { Name = "PwrDn" };
            PwrSupAlm = new TIec61850ModelCDC_SPS_Settings(model) { Name = "PwrSupAlm" };
            RsStat = new TIec61850ModelCDC_SPC_Settings(model) { Name = "RsStat" };

            // This object shares the name "PhyHealth" with PhyHealth but is ENS rather than INS.
            // Each path adds exactly one of the two.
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

            // The first path adds twelve objects with RsStat last. Sim and all corporate-profile
            // objects stay unregistered there.
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition_2_0)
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
                // ParametersCount is set only on this path: 2 with the corporate profile and 1
                // without. On the first path it keeps whatever value the base constructor left.
                ParametersCount = IsSupportCorporateProfile ? 2 : 1;

                // Without the corporate profile this path adds 12 objects, plus RsStat and Sim,
                // for 14 in total. With it, the 20 objects below are added as well, for 34 in
                // total.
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

                // The corporate block is inserted after PwrSupAlm and before RsStat, so RsStat and
                // Sim stay the last two children in both cases.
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

                // These two follow the optional block. Sim is a child only on this path.
                Nodes.Add(RsStat);
                Nodes.Add(Sim);
            }
        }
    }

    /// <summary>
    /// Like CSWI, this class builds Common itself and leaves it out of Nodes. The remaining data
    /// objects are split by edition below.
    /// </summary>
    [DataContract]
    public class TIec61850ModelLN_LLN0_Settings : TIec61850ModelCDC_NodeLN
    {
        public TIec61850ModelCDC_SPC_Settings Diag { get; set; }
        public TIec61850ModelCDC_SPC_Settings LEDRs { get; set; }
        public TIec61850ModelCDC_SPS_Settings LocKey { get; set; }
        public TIec61850ModelCDC_SPS_Settings Loc { get; set; }
        public TIec61850ModelCDC_SPC_Settings LocSta { get; set; }
        public TIec61850ModelCDC_ORG_Settings GrRef { get; set; }
        public TIec61850ModelCDC_SPG_Settings MltLev { get; set; }
        public TIec61850ModelLN_LLN0_Settings(Encs3mEXModel model)
            : base(model)
        {
            Common = new TIec61850ModelLN_Common_Settings(model) { Name = "Common" };

            Diag = new TIec61850ModelCDC_SPC_Settings(model) { Name = "Diag" };
            LEDRs = new TIec61850ModelCDC_SPC_Settings(model) { Name = "LEDRs" };
            LocKey = new TIec61850ModelCDC_SPS_Settings(model) { Name = "LocKey" };
            Loc = new TIec61850ModelCDC_SPS_Settings(model) { Name = "Loc" };
            LocSta = new TIec61850ModelCDC_SPC_Settings(model) { Name = "LocSta" };
            GrRef = new TIec61850ModelCDC_ORG_Settings(model) { Name = "GrRef" };
            MltLev = new TIec61850ModelCDC_SPG_Settings(model) { Name = "MltLev" };

            // The first path adds only Diag and LEDRs. The else path adds seven objects, putting
            // LocKey, Loc and LocSta before Diag and LEDRs, and GrRef and MltLev after them. GrRef
            // and MltLev are children only on the else path.
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition_2_0)
            {
                Nodes.Add(Diag);
                Nodes.Add(LEDRs);
            }
            else
            {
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

    /// <summary>
    /// These two members are one byte each, so each holds a value from 0 to 255.
    /// </summary>
    [DataContract]
    public class TIec61850Mapping_NodeBase
    {
        [DataMember]
        public byte Source { get; set; }
        [DataMember]
        public byte Type { get; set; }
    }

    /// <summary>
    /// Both indexes are ushort values from 0 to 65535. This class gives Value no initial list, so
    /// it stays null until a caller assigns one.
    /// </summary>
    [DataContract]
    public class TIec61850Mapping_NodeValue
    {
        [DataMember]
        public ushort Index { get; set; }
        [DataMember]
        public ushort Index2 { get; set; }
        /// <summary>
        /// Value is a byte list, and its length is not limited by this class.
        /// </summary>
        [DataMember]
        public List<byte> Value { get; set; }
    }

    /// <summary>
    /// Unlike the other nodes here, this one carries its own mapping settings and value objects as
    /// members marked [DataMember].
    /// </summary>
    [DataContract]
    public class TIec61850Mapping_Node : TIec61850ModelCDC_Node
    {
        /// <summary>
        /// Type always reports DA, whatever Settings and Value hold.
        /// </summary>
        [DataMember]
        public override TIec61850ModelCDC_NodeTypeEnum Type { get => TIec61850ModelCDC_NodeTypeEnum.DA; }
        [DataMember]
        public TIec61850Mapping_NodeBase Settings { get; set; }
        [DataMember]
        public TIec61850Mapping_NodeValue Value { get; set; }
        /// <summary>
        /// For objects built with new, Settings and Value are never null after this constructor.
        /// DataContractSerializer creates objects without running constructors, so deserialized
        /// instances hold only what the data supplied.
        /// </summary>
        public TIec61850Mapping_Node()
            : base()
        {
            Settings = new TIec61850Mapping_NodeBase();
            // Only the wrapper is created here, so Value.Value is still null until a list is
            // assigned.
            Value = new TIec61850Mapping_NodeValue();
        }
    }

    /// <summary>
    /// Neither member is initialised, so Name and ListLn are null until assigned. ListLn is typed
    /// to the logical-node base class, which the LN settings classes above derive from.
    /// </summary>
    [DataContract]
    public class TIec61850Model_LogicalDevice
    {
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public List<TIec61850ModelCDC_NodeLN> ListLn { get; set; }
    }
}
