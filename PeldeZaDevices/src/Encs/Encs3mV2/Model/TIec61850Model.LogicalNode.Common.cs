/*
 * Holds the data objects shared by every logical node in this model, in two alternative sets. It
 * creates both an edition 1 set and an edition 2 set from the same device model. It then adds only
 * the set matching model.Iec61850.Standart to Nodes. The logical-node classes assign one instance
 * of it to their Common property, so each node carries its own copy of this block. Properties
 * outside the chosen set still exist but are not in Nodes.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    /// <summary>
    /// Unlike the logical-node classes, this derives from the data-object node base and is held
    /// through a property rather than listed in a parent's Nodes.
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


        /// <summary>
        /// Edition 2 counterparts of some edition 1 objects; several use a different class, for
        /// example Beh and Health become ENS and Mod becomes ENC, while NamPlt_ed2_0 keeps the LPL
        /// class.
        /// </summary>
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
        /// The constructor takes the model but does not pass it to a base constructor, so the base
        /// is built with its parameterless constructor and the model only reaches the child
        /// objects.
        /// </summary>
        public TIec61850ModelLN_Common_Settings(Encs3mV2Model model) 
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

            // These four get the same Name as their edition 1 counterparts ("NamPlt", "Beh",
            // "Health", "Mod"). Only one set is added to Nodes, so each layout still holds one
            // child of each name.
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

            // The edition test matches the logical-node classes: no Standart object means edition
            // 1, and any edition other than EDITION_1 uses the second set.
            if (model.Iec61850.Standart == null ||  model.Iec61850.Standart.Edition == en_Iec61850StandartEdition.EDITION_1)
            {
                // Edition 1 set: ten objects, from mode and behaviour through the operation
                // counters OpCntRs, OpCnt and OpTmh.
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
                // Edition 2 set: twenty objects, starting with nameplate, behaviour, health,
                // blocking and mode. It continues with the input and blocking references and the
                // calculation-period settings, ending with InSyn. Loc, EEHealth, EEName and the
                // operation counters from the edition 1 set are not included.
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
}
