using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
	[DataContract]
	public class TIec61850ModelLN_TCTR_Settings : TIec61850ModelCDC_NodeLN	
	{
		/// <summary>
		/// Amp is added to Nodes only for edition 1.0. Later editions list AmpSv under its own
		/// name, "AmpSv", instead.
		/// </summary>
		public TIec61850ModelCDC_SAV_Settings Amp { get; set; }
		public TIec61850ModelCDC_ASG_Settings ARtg { get; set; }
		public TIec61850ModelCDC_ASG_Settings HzRtg { get; set; }
		public TIec61850ModelCDC_ASG_Settings Rat { get; set; }
		public TIec61850ModelCDC_ASG_Settings Cor { get; set; }
		public TIec61850ModelCDC_ASG_Settings AngCor { get; set; }
		public TIec61850ModelCDC_DPL_Settings EEName { get; set; }
		public TIec61850ModelCDC_ENS_Settings EEHealth { get; set; }
		public TIec61850ModelCDC_INS_Settings OpTmh { get; set; }
		public TIec61850ModelCDC_SAV_Settings AmpSv { get; set; }
		public TIec61850ModelCDC_CSG_Settings CorCrv { get; set; }
		public TIec61850ModelCDC_SPS_Settings AlmOp { get; set; }
		public TIec61850ModelCDC_VSD_Settings NamAccRtg { get; set; }
		public TIec61850ModelCDC_VSD_Settings NamARtg { get; set; }
		public TIec61850ModelCDC_VSD_Settings NamClipRtg { get; set; }
		
		public TIec61850ModelLN_TCTR_Settings(Encs3mV2Model model)
			: base(model)
		{
			Common = new TIec61850ModelLN_Common_Settings(model) { Name = "Common" };

			Amp = new TIec61850ModelCDC_SAV_Settings(model) { Name = "Amp" };
			ARtg = new TIec61850ModelCDC_ASG_Settings(model) { Name = "ARtg" };
			HzRtg = new TIec61850ModelCDC_ASG_Settings(model) { Name = "HzRtg" };
			Rat = new TIec61850ModelCDC_ASG_Settings(model) { Name = "Rat" };
			Cor = new TIec61850ModelCDC_ASG_Settings(model) { Name = "Cor" };
			AngCor = new TIec61850ModelCDC_ASG_Settings(model) { Name = "AngCor" };
			
			EEName = new TIec61850ModelCDC_DPL_Settings(model) { Name = "EEName" };
			EEHealth = new TIec61850ModelCDC_ENS_Settings(model) { Name = "EEHealth" };
			OpTmh = new TIec61850ModelCDC_INS_Settings(model) { Name = "OpTmh" };
			AmpSv = new TIec61850ModelCDC_SAV_Settings(model) { Name = "AmpSv" };
			CorCrv = new TIec61850ModelCDC_CSG_Settings(model) { Name = "CorCrv" };
			AlmOp = new TIec61850ModelCDC_SPS_Settings(model) { Name = "AlmOp" };
			NamAccRtg = new TIec61850ModelCDC_VSD_Settings(model) { Name = "NamAccRtg" };
			NamARtg = new TIec61850ModelCDC_VSD_Settings(model) { Name = "NamARtg" };
			NamClipRtg = new TIec61850ModelCDC_VSD_Settings(model) { Name = "NamClipRtg" };

			// A null Standart is treated as edition 1.0, so none of the EE, OpTmh, CorCrv or VSD
			// settings are listed.
			if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == TKindStandart.Edition_1_0)
			{
				Nodes.Add(Amp);
				Nodes.Add(ARtg);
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

				// The flag is consulted here, during construction, so Nodes reflects its value at
				// that moment. When it is false, the four objects are still constructed but left
				// out of Nodes.
				if (IsSupportCorporateProfile)
				{
					Nodes.Add(AlmOp);
					Nodes.Add(NamAccRtg);
					Nodes.Add(NamARtg);
					Nodes.Add(NamClipRtg);
				}
	
				// The ratings and corrections keep their edition 1.0 relative order after AmpSv,
				// with CorCrv appended last.
				Nodes.Add(AmpSv);
				Nodes.Add(ARtg);
				Nodes.Add(HzRtg);
				Nodes.Add(Rat);
				Nodes.Add(Cor);
				Nodes.Add(AngCor);
				Nodes.Add(CorCrv);
			}
		}
	}
}
