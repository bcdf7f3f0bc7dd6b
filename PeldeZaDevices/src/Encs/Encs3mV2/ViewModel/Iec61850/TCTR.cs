/*
 * Models a TCTR logical node with the standard data objects of both editions plus four extension
 * objects tied to a corporate profile. The constructor creates everything, marks the extensions as
 * edition-2-only corporate-profile data, groups them in CorporateProfileCDC, then calls Init. In
 * edition 2, InitNodes re-initialises each extension with IsExData taken from
 * IsCorporateProfileEnable, but adds the extensions to Nodes only when IsSupportCorporateProfile
 * holds; these are two separate flags. Each node gets UpdateSupport once the list is built.
 */
using System.Collections.Generic;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
	public class TCTR : COMMON
	{
		public override LogicalNodeType LnType
		{
			get { return LogicalNodeType.TCTR; }
		}

		public SAV Amp { get; set; }
		public ASG ARtg { get; set; }
		public ASG HzRtg { get; set; }
		public ASG Rat { get; set; }
		public ASG Cor { get; set; }
		public ASG AngCor { get; set; }

		//Ed.2.0 Added
		public DPL EEName_ed2_0 { get; set; }
		public ENS EEHealth_ed2_0 { get; set; }
		public INS OpTmh_ed2_0 { get; set; }
		/// <summary>
		/// AmpSv takes the place of Amp in edition 2 under its own name, so the two never both
		/// appear in Nodes.
		/// </summary>
		public SAV AmpSv { get; set; }
		public CSG CorCrv { get; set; }

		//Extension
		public SinglePointStatus AlmOp { get; set; }
		public VisibleStringDescription NamAccRtg { get; set; }
		public VisibleStringDescription NamARtg { get; set; }
		public VisibleStringDescription NamClipRtg { get; set; }
		/// <summary>
		/// Holds the extension objects that InitNodes reconfigures together on each edition 2 run;
		/// it is filled once, in the constructor.
		/// </summary>
		private List<CDC> CorporateProfileCDC { get; set; }

		public TCTR(LogicalDevice parentNode)
			: this(parentNode, false)
		{
		}

		public TCTR(LogicalDevice parentNode, bool mandatory)
			: base(parentNode, string.Empty, mandatory)
		{
			Amp = new SAV(this, "Amp", true);
			ARtg = new ASG(this, "ARtg");
			HzRtg = new ASG(this, "HzRtg");
			Rat = new ASG(this, "Rat");
			Cor = new ASG(this, "Cor");
			AngCor = new ASG(this, "AngCor");

			EEName_ed2_0 = new DPL(this, "EEName");
			EEHealth_ed2_0 = new ENS(this, "EEHealth");
			OpTmh_ed2_0 = new INS(this, "OpTmh");
			AmpSv = new SAV(this, "AmpSv", true);
			CorCrv = new CSG(this, "CorCrv");

			// The object initialisers mark each extension as supported from edition 2 and as
			// corporate-profile data; the edition 1 branch never adds them.
			AlmOp = new SinglePointStatus(this, "AlmOp")
			{
				EditionSupportList = EditionSince2_0,
				IsCorporateProfile = true,
			};

			NamAccRtg = new VisibleStringDescription(this, "NamAccRtg")
			{
				EditionSupportList = EditionSince2_0,
				IsCorporateProfile = true,
			};

			NamARtg = new VisibleStringDescription(this, "NamARtg")
			{
				EditionSupportList = EditionSince2_0,
				IsCorporateProfile = true,
			};

			NamClipRtg = new VisibleStringDescription(this, "NamClipRtg")
			{
				EditionSupportList = EditionSince2_0,
				IsCorporateProfile = true,
			};

			CorporateProfileCDC = new List<CDC>();
			CorporateProfileCDC.Add(AlmOp);
			CorporateProfileCDC.Add(NamAccRtg);
			CorporateProfileCDC.Add(NamARtg);
			CorporateProfileCDC.Add(NamClipRtg);

			Init();
		}

		public override void InitNodes()
		{
			base.InitNodes();

			if (Edition == StandardEdition.EDITION_1)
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
				//Ed2.0
				CorporateProfileCDC.ForEach(c =>
				{
					c.IsExData = IsCorporateProfileEnable;
					c.InitNodes();
				});

				Nodes.Add(EEName_ed2_0);
				Nodes.Add(EEHealth_ed2_0);
				Nodes.Add(OpTmh_ed2_0);

				// Example: with support on and the profile disabled, all four extensions are still
				// added, with IsExData false; with support off they are left out entirely.
				if(IsSupportCorporateProfile)
				{
					Nodes.Add(AlmOp);
					Nodes.Add(NamAccRtg);
					Nodes.Add(NamARtg);
					Nodes.Add(NamClipRtg);
				}

				// The sampled value, the ratings and the corrections follow the extensions, with
				// CorCrv last.
				Nodes.Add(AmpSv);
				Nodes.Add(ARtg);
				Nodes.Add(HzRtg);
				Nodes.Add(Rat);
				Nodes.Add(Cor);
				Nodes.Add(AngCor);
				Nodes.Add(CorCrv);
			}

			Nodes.ForEach(x => x.UpdateSupport());
		}
	}
}
