/*
 * Models an XSWI logical node: the standard data objects of both editions plus the
 * corporate-profile extension RepMod. The constructor builds every object, marks RepMod as
 * edition-2-only, places it in CorporateProfileCDC and then calls Init. InitNodes sets the
 * mandatory flags that suit the edition, adds that edition's objects after the base nodes, inserts
 * RepMod only when IsSupportCorporateProfile holds, and finally calls UpdateSupport on each node.
 */
using System.Collections.Generic;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
	public class XSWI : COMMON
	{
		public override LogicalNodeType LnType
		{
			get { return LogicalNodeType.XSWI; }
		}

		public DoublePointControl Pos { get; set; }
		public SPC BlkOpn { get; set; }
		public SPC BlkCls { get; set; }
		public SPC ChaMotEna { get; set; }
		public INS SwTyp { get; set; }
		public INS SwOpCap { get; set; }
		public INS MaxOpCap { get; set; }

		//Ed2.0
		public DPL EEName_ed2_0 { get; set; }
		public ENS EEHealth_ed2_0 { get; set; }
		/// <summary>
		/// LocKey and LocSta appear only in edition 2 and are mandatory there exactly when the
		/// corporate profile is enabled.
		/// </summary>
		public SinglePointStatus LocKey { get; set; }
		/// <summary>
		/// These reuse the node names Loc, OpCnt, SwTyp and SwOpCap; each edition adds only one
		/// object per name.
		/// </summary>
		public SinglePointStatus Loc_ed2_0 { get; set; }
		public INS OpCnt_ed2_0 { get; set; }
		public ENS SwTyp_ed2_0 { get; set; }
		public ENS SwOpCap_ed2_0 { get; set; }
		public SinglePointStatus Dsc { get; set; }
		public SPC LocSta { get; set; }

		//Expand
		public SPC RepMod { get; set; }
		/// <summary>
		/// Holds the single extension, so the edition 2 refresh loop has the same shape as in the
		/// sibling node classes.
		/// </summary>
		private List<CDC> CorporateProfileCDC { get; set; }

		public XSWI(LogicalDevice parentNode)
			: this(parentNode, false)
		{
		}

		public XSWI(LogicalDevice parentNode, bool mandatory)
			: base(parentNode, string.Empty, mandatory)
		{
			Pos = new DoublePointControl(this, "Pos", true);
			BlkOpn = new SPC(this, "BlkOpn", true);
			BlkCls = new SPC(this, "BlkCls", true);
			ChaMotEna = new SPC(this, "ChaMotEna");
			SwTyp = new INS(this, "SwTyp", true);
			SwOpCap = new INS(this, "SwOpCap", true);
			MaxOpCap = new INS(this, "MaxOpCap");

			EEName_ed2_0 = new DPL(this, "EEName");
			EEHealth_ed2_0 = new ENS(this, "EEHealth");
			LocKey = new SinglePointStatus(this, "LocKey");
			Loc_ed2_0 = new SinglePointStatus(this, "Loc", true);
			OpCnt_ed2_0 = new INS(this, "OpCnt", true);
			SwTyp_ed2_0 = new ENS(this, "SwTyp", true);
			SwOpCap_ed2_0 = new ENS (this, "SwOpCap");
			Dsc = new SinglePointStatus(this, "Dsc");
			LocSta = new SPC(this, "LocSta");

			// RepMod is flagged as edition-2-only corporate-profile data, so edition 1 never lists
			// it.
			RepMod = new SPC(this, "RepMod")
			{
				EditionSupportList = EditionSince2_0,
				IsCorporateProfile = true,
			};

			CorporateProfileCDC = new List<CDC>();
			CorporateProfileCDC.Add(RepMod);

			Init();
		}

		public override void InitNodes()
		{
			base.InitNodes();

			if (Edition == StandardEdition.EDITION_1)
			{
				//Must
				Loc.Mandatory = true;
				OpCnt.Mandatory = true;

				Nodes.Add(Pos);
				Nodes.Add(BlkOpn);
				Nodes.Add(BlkCls);
				Nodes.Add(ChaMotEna);
				Nodes.Add(SwTyp);
				Nodes.Add(SwOpCap);
				Nodes.Add(MaxOpCap);
			}
			else
			{
				//Ed2.0
				LocKey.Mandatory = IsCorporateProfileEnable;
				LocSta.Mandatory = IsCorporateProfileEnable;

				// Updates RepMod's IsExData and re-runs its own InitNodes even when RepMod is not
				// added to Nodes.
				CorporateProfileCDC.ForEach(c =>
				{
					c.IsExData = IsCorporateProfileEnable;
					c.InitNodes();
				});

				Nodes.Add(EEName_ed2_0);
				Nodes.Add(EEHealth_ed2_0);
				Nodes.Add(LocKey);
				Nodes.Add(Loc_ed2_0);
				Nodes.Add(OpCnt_ed2_0);
				Nodes.Add(SwTyp_ed2_0);
				Nodes.Add(SwOpCap_ed2_0);
				Nodes.Add(MaxOpCap);
				Nodes.Add(Dsc);

				// When support is on, RepMod sits between Dsc and LocSta; otherwise Dsc is
				// followed directly by LocSta.
				if (IsSupportCorporateProfile)
					Nodes.Add(RepMod);
				Nodes.Add(LocSta);
				Nodes.Add(Pos);
				Nodes.Add(BlkOpn);
				Nodes.Add(BlkCls);
				Nodes.Add(ChaMotEna);
			}

			// Runs after the list is complete, so base nodes and edition nodes alike get
			// UpdateSupport.
			Nodes.ForEach(x => x.UpdateSupport());
		}
	}
}
