/*
 * Builds the switch-controller logical node with its common block and twelve data-object settings,
 * all bound to the same device model. Every child is created regardless of edition. The IEC 61850
 * edition in model.Iec61850.Standart then decides which children go into Nodes and in what order.
 * Children left out of Nodes stay reachable through their properties.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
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
        /// Common is assigned here rather than added to Nodes, so it sits beside the per-edition
        /// data objects instead of among them.
        /// </summary>
        public TIec61850ModelLN_CSWI_Settings(Encs3mV2Model model) : base(model) 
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

            // A missing Standart counts as edition 1, so this reads Standart only after the null
            // test short-circuits. Any edition other than EDITION_1 takes the else branch.
            if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == en_Iec61850StandartEdition.EDITION_1)
            {
                // Edition 1 layout: the four position controls then the two operate activations,
                // six entries in all; LocKey, Loc, SelOpn, SelCls, OpCntRs and LocSta are not
                // listed.
                Nodes.Add(Pos);
                Nodes.Add(PosA);
                Nodes.Add(PosB);
                Nodes.Add(PosC);
                Nodes.Add(OpOpn);
                Nodes.Add(OpCls);
            }
            else
            {
                // Edition 2 layout puts the local-control, select and counter-reset objects first,
                // with OpOpn and OpCls interleaved with their select indications, for twelve
                // entries in all.
                Nodes.Add(LocKey);
                Nodes.Add(Loc);
                Nodes.Add(OpOpn);
                Nodes.Add(SelOpn);
                Nodes.Add(OpCls);
                Nodes.Add(SelCls);
                Nodes.Add(OpCntRs);
                Nodes.Add(LocSta);

                // The position group that leads the edition 1 list comes last here, so code that
                // walks Nodes sees a different order per edition.
                Nodes.Add(Pos);
                Nodes.Add(PosA);
                Nodes.Add(PosB);
                Nodes.Add(PosC);
            }
        }
    }
}
