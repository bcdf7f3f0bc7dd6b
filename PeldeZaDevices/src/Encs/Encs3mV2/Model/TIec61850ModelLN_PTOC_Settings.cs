using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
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
		public TIec61850ModelCDC_CSG_Settings TmAChr33 { get; set; }
		/// <summary>
		/// The _ed2_0 variants pair with TypRsCrv and DirMod. Each branch adds only one member of
		/// each pair, so Nodes never holds two entries with the same name.
		/// </summary>
		public TIec61850ModelCDC_ENG_Settings TypRsCrv_ed2_0 { get; set; }
		public TIec61850ModelCDC_ENG_Settings DirMod_ed2_0 { get; set; }

		public TIec61850ModelLN_PTOC_Settings(Encs3mV2Model model)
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
			// Name is set to "TypRsCrv" rather than the property name, so the node keeps the same
			// identifier as its edition 1.0 counterpart.
			TypRsCrv_ed2_0 = new TIec61850ModelCDC_ENG_Settings(model) { Name = "TypRsCrv" };
			DirMod_ed2_0 = new TIec61850ModelCDC_ENG_Settings(model) { Name = "DirMod" };


			// A null Standart is treated as edition 1.0. model.Iec61850 itself is dereferenced
			// here, so it has to be non-null.
			if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == TKindStandart.Edition_1_0)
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
				// The edition 2 order differs beyond the additions: OpCntRs follows Op, and TmASt
				// moves after TmACrv and TmAChr33.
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
	}
}
