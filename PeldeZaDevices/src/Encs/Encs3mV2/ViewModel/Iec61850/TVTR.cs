/*
 * Models a TVTR logical node with the standard data objects of both editions plus three extension
 * objects tied to a corporate profile. The constructor builds all of them, marks the extensions as
 * edition-2-only corporate-profile data, collects them in CorporateProfileCDC and then calls Init.
 * In edition 2, InitNodes refreshes each extension's IsExData from IsCorporateProfileEnable and
 * re-runs its InitNodes, but lists the extensions only when IsSupportCorporateProfile holds.
 * Support is updated on every node after the list is built.
 */
using System.Collections.Generic;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
	public class TVTR : COMMON
	{
		public override LogicalNodeType LnType
		{
			get { return LogicalNodeType.TVTR; }
		}

		public SAV Vol { get; set; }
		/// <summary>
		/// FuFail is shared by both editions, though it sits at a different position in each node
		/// order.
		/// </summary>
		public SinglePointStatus FuFail { get; set; }
		public ASG VRtg { get; set; }
		public ASG HzRtg { get; set; }

		public ASG Rat { get; set; }
		public ASG Cor { get; set; }
		public ASG AngCor { get; set; }

		//Ed.2.0 Added
		public DPL EEName_ed2_0 { get; set; }
		public ENS EEHealth_ed2_0 { get; set; }
		public INS OpTmh_ed2_0 { get; set; }
		public SAV VolSv { get; set; }
		public CSG CorCrv { get; set; }

		//Extension
		public VisibleStringDescription NamAccRtg { get; set; }
		public VisibleStringDescription NamARtg { get; set; }
		public VisibleStringDescription NamClipRtg { get; set; }
		/// <summary>
		/// Holds the extension objects reconfigured together on each edition 2 run; it is filled
		/// once, in the constructor.
		/// </summary>
		private List<CDC> CorporateProfileCDC { get; set; }

		public TVTR (LogicalDevice parentNode)
			: this(parentNode, false)
		{
		}

		public TVTR(LogicalDevice parentNode, bool mandatory)
			: base(parentNode, string.Empty, mandatory)
		{
			Vol = new SAV(this, "Vol", true);
			FuFail = new SinglePointStatus(this, "FuFail");
			VRtg = new ASG(this, "VRtg");
			HzRtg = new ASG(this, "HzRtg");

			Rat = new ASG(this, "Rat");
			Cor = new ASG(this, "Cor");
			AngCor = new ASG(this, "AngCor");

			EEName_ed2_0 = new DPL(this, "EEName");
			EEHealth_ed2_0 = new ENS(this, "EEHealth");
			OpTmh_ed2_0 = new INS(this, "OpTmh");
			VolSv = new SAV(this, "VolSv", true);
			CorCrv = new CSG(this, "CorCrv");

			// Each extension is flagged as supported from edition 2 and as corporate-profile data,
			// so the edition 1 branch never lists it.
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
				//Ed2.0
				CorporateProfileCDC.ForEach(c =>
				{
					c.IsExData = IsCorporateProfileEnable;
					c.InitNodes();
				});

				Nodes.Add(EEName_ed2_0);
				Nodes.Add(EEHealth_ed2_0);
				Nodes.Add(OpTmh_ed2_0);
				// In edition 2, FuFail moves ahead of the extensions and the voltage values, right
				// after the edition 2 header objects.
				Nodes.Add(FuFail);

				// Example: with support on and the profile disabled, all three extensions are
				// added with IsExData false; with support off none of them is added.
				if(IsSupportCorporateProfile)
				{
					Nodes.Add(NamAccRtg);
					Nodes.Add(NamARtg);
					Nodes.Add(NamClipRtg);
				}

				// VolSv takes the place of Vol in edition 2, followed by the ratings and
				// corrections, with CorCrv last.
				Nodes.Add(VolSv);
				Nodes.Add(VRtg);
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
