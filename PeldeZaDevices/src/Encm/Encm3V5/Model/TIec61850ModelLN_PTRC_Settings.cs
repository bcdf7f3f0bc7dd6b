/*
 * Builds the settings tree for a PTRC logical node. All seven candidate children are created
 * against the model, and the declared IEC 61850 edition decides which of them go into the
 * inherited Nodes collection and in what order. TrMod and TrMod_ed2_0 share the Name TrMod but
 * differ in type, and only one of them is registered.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    [DataContract]
    public class TIec61850ModelLN_PTRC_Settings : TIec61850ModelCDC_NodeLN
    {
        #region Children
        public TIec61850ModelCDC_ACT_Settings Tr { get; set; }
        public TIec61850ModelCDC_ACT_Settings Op { get; set; }
        public TIec61850ModelCDC_ACD_Settings Str { get; set; }
        public TIec61850ModelCDC_ING_Settings TrMod { get; set; }
        public TIec61850ModelCDC_ING_Settings TrPlsTmms { get; set; }
        public TIec61850ModelCDC_INC_Settings OpCntRs { get; set; }
        public TIec61850ModelCDC_ENG_Settings TrMod_ed2_0 { get; set; }
        #endregion

        #region Constructor
        public TIec61850ModelLN_PTRC_Settings(Encm3V5Model model)
            : base(model)
        {
            Common = new TIec61850ModelLN_Common_Settings(model) { Name = "Common" };

            Tr = new TIec61850ModelCDC_ACT_Settings(model) { Name = "Tr" };
            Op = new TIec61850ModelCDC_ACT_Settings(model) { Name = "Op" };
            Str = new TIec61850ModelCDC_ACD_Settings(model) { Name = "Str" };
            TrMod = new TIec61850ModelCDC_ING_Settings(model) { Name = "TrMod" };
            TrPlsTmms = new TIec61850ModelCDC_ING_Settings(model) { Name = "TrPlsTmms" };
            OpCntRs = new TIec61850ModelCDC_INC_Settings(model) { Name = "OpCntRs" };
            TrMod_ed2_0 = new TIec61850ModelCDC_ENG_Settings(model) { Name = "TrMod" };

            // A null Standart is treated as Edition 1, which gives five children: Tr, Op, Str,
            // TrMod and TrPlsTmms. OpCntRs and TrMod_ed2_0 stay out of Nodes.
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
                // Other editions insert OpCntRs after Str and use the ENG TrMod in place of the
                // ING one, giving six children. TrPlsTmms stays last.
                Nodes.Add(Tr);
                Nodes.Add(Op);
                Nodes.Add(Str);
                Nodes.Add(OpCntRs);
                Nodes.Add(TrMod_ed2_0);
                Nodes.Add(TrPlsTmms);
            }
        }
        #endregion
    }
}
