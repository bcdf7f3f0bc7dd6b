using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
	[DataContract]
	public class TIec61850ModelLN_PTRC_Settings : TIec61850ModelCDC_NodeLN
	{
		public TIec61850ModelCDC_ACT_Settings Tr { get; set; }
		public TIec61850ModelCDC_ACT_Settings Op { get; set; }
		public TIec61850ModelCDC_ACD_Settings Str { get; set; }
		public TIec61850ModelCDC_ING_Settings TrMod { get; set; }
		public TIec61850ModelCDC_ING_Settings TrPlsTmms { get; set; }
		public TIec61850ModelCDC_INC_Settings OpCntRs { get; set; }
		public TIec61850ModelCDC_ENG_Settings TrMod_ed2_0 { get; set; }

		public TIec61850ModelLN_PTRC_Settings(Encs3mV2Model model)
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

			// A null Standart falls into the edition 1.0 branch.
			if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == TKindStandart.Edition_1_0)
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
				Nodes.Add(OpCntRs);
				// TrMod_ed2_0 takes TrMod's slot, just before TrPlsTmms.
				Nodes.Add(TrMod_ed2_0);
				Nodes.Add(TrPlsTmms);
			}
		}
	}
}
