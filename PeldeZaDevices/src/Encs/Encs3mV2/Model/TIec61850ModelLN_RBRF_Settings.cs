using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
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
		public TIec61850ModelCDC_INC_Settings OpCntRs { get; set; }
		/// <summary>
		/// These pair with FailMod and ReTrMod. Only one member of each pair is added to Nodes, so
		/// the names "FailMod" and "ReTrMod" never appear twice.
		/// </summary>
		public TIec61850ModelCDC_ENG_Settings FailMod_ed2_0 { get; set; }
		public TIec61850ModelCDC_ENG_Settings ReTrMod_ed2_0 { get; set; }

		public TIec61850ModelLN_RBRF_Settings(Encs3mV2Model model)
			: base(model)
		{
			Common = new TIec61850ModelLN_Common_Settings(model) { Name = "Common" };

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
			FailMod_ed2_0 = new TIec61850ModelCDC_ENG_Settings(model) { Name = "FailMod" };
			ReTrMod_ed2_0 = new TIec61850ModelCDC_ENG_Settings(model) { Name = "ReTrMod" };

			// A null Standart is handled as edition 1.0.
			if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == TKindStandart.Edition_1_0)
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
				Nodes.Add(Str);
				Nodes.Add(OpEx);
				Nodes.Add(OpIn);
				Nodes.Add(OpCntRs);
				// Each ENG variant keeps the position its ING counterpart holds in the edition 1.0
				// list. For example, FailMod stays just before FailTmms and ReTrMod stays last.
				Nodes.Add(FailMod_ed2_0);
				Nodes.Add(FailTmms);
				Nodes.Add(SPlTrTmms);
				Nodes.Add(TPTrTmms);
				Nodes.Add(DetValA);
				Nodes.Add(ReTrMod_ed2_0);
			}
		}
	}
}
