/*
 * Builds the settings tree for a PTOC logical node and picks its children by the model's IEC 61850
 * edition. The constructor first creates every candidate child. It then adds to the inherited
 * Nodes collection only the subset, and the order, that fits the edition. Objects left out stay
 * reachable through their properties but are not in Nodes. Two settings exist twice: an ING form
 * for Edition 1 and an ENG form with the _ed2_0 suffix for other editions. Each pair shares one
 * Name, so the registered child has the same name whichever form is used.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    [DataContract]
    public class TIec61850ModelLN_PTOC_Settings : TIec61850ModelCDC_NodeLN
    {
        #region Children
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
        public TIec61850ModelCDC_CSG_Settings TmAChr33 { get; set; }
        /// <summary>
        /// Only one of TypRsCrv and TypRsCrv_ed2_0 ever enters Nodes, and likewise only one of
        /// DirMod and DirMod_ed2_0. The edition branch below picks which one.
        /// </summary>
        public TIec61850ModelCDC_ENG_Settings TypRsCrv_ed2_0 { get; set; }
        public TIec61850ModelCDC_ENG_Settings DirMod_ed2_0 { get; set; }
        #endregion

        #region Constructor
        public TIec61850ModelLN_PTOC_Settings(Encm3V5Model model)
            : base(model)
        {
            Common = new TIec61850ModelLN_Common_Settings(model) { Name = "Common" };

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
            // The Name has no _ed2_0 suffix, so it equals TypRsCrv's Name. This causes no clash,
            // because the two objects never appear in Nodes together.
            TypRsCrv_ed2_0 = new TIec61850ModelCDC_ENG_Settings(model) { Name = "TypRsCrv" };
            DirMod_ed2_0 = new TIec61850ModelCDC_ENG_Settings(model) { Name = "DirMod" };

            // A null Standart counts as Edition 1, so a model with no declared standard gets the
            // twelve-child Edition 1 layout. model.Iec61850 is read without a null check, so it
            // must be set before this constructor runs.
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
                // Any edition other than Edition 1 gets fourteen children. OpCntRs and TmAChr33
                // are added only here, and the ENG variants replace TypRsCrv and DirMod. TmASt
                // moves from third place to sixth, after TmAChr33.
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
                Nodes.Add(TypRsCrv_ed2_0);
                Nodes.Add(RsDlTmms);
                Nodes.Add(DirMod_ed2_0);
            }
        }
        #endregion
    }
}
