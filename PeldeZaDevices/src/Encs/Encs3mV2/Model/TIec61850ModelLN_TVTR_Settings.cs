using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
	[DataContract]
	public class TIec61850ModelLN_TVTR_Settings : TIec61850ModelCDC_NodeLN
	{
		/// <summary>
		/// Vol is listed only for edition 1.0 and VolSv only for later editions, but both are
		/// always constructed.
		/// </summary>
		public TIec61850ModelCDC_SAV_Settings Vol { get; set; }
		public TIec61850ModelCDC_SPS_Settings FuFail { get; set; }
		public TIec61850ModelCDC_ASG_Settings VRtg { get; set; }
		public TIec61850ModelCDC_ASG_Settings HzRtg { get; set; }
		public TIec61850ModelCDC_ASG_Settings Rat { get; set; }
		public TIec61850ModelCDC_ASG_Settings Cor { get; set; }
		public TIec61850ModelCDC_ASG_Settings AngCor { get; set; }
		public TIec61850ModelCDC_DPL_Settings EEName { get; set; }
		public TIec61850ModelCDC_ENS_Settings EEHealth { get; set; }
		public TIec61850ModelCDC_INS_Settings OpTmh { get; set; }
		public TIec61850ModelCDC_SAV_Settings VolSv { get; set; }
		public TIec61850ModelCDC_CSG_Settings CorCrv { get; set; }
		public TIec61850ModelCDC_VSD_Settings NamAccRtg { get; set; }
		public TIec61850ModelCDC_VSD_Settings NamARtg { get; set; }
		public TIec61850ModelCDC_VSD_Settings NamClipRtg { get; set; }

		public TIec61850ModelLN_TVTR_Settings(Encs3mV2Model model)
			: base(model)
		{
			Common = new TIec61850ModelLN_Common_Settings(model) { Name = "Common" };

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

			// A null Standart takes the edition 1.0 path. model.Iec61850 must be non-null because
			// it is dereferenced first.
			if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == TKindStandart.Edition_1_0)
			{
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
				Nodes.Add(EEName);
				Nodes.Add(EEHealth);
				Nodes.Add(OpTmh);
				// FuFail appears in both editions but moves from second place to fourth, right
				// after OpTmh.
				Nodes.Add(FuFail);
				// The three VSD ratings go between FuFail and VolSv only when the flag is true;
				// otherwise the edition 2 list has eleven entries.
				if (IsSupportCorporateProfile)
				{
					Nodes.Add(NamAccRtg);
					Nodes.Add(NamARtg);
					Nodes.Add(NamClipRtg);
				}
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
}
