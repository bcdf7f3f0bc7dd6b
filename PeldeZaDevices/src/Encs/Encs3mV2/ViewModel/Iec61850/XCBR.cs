/*
 * Models an XCBR logical node: the standard data objects of both editions plus two
 * corporate-profile extensions, EmgTr and RepMod. The constructor builds every object, marks the
 * extensions as edition-2-only, lists them in CorporateProfileCDC, then calls Init. InitNodes sets
 * mandatory flags for the chosen edition, adds that edition's objects in a fixed order after the
 * base nodes, and slots each extension into its own position only when IsSupportCorporateProfile
 * holds. UpdateSupport then runs on every node.
 */
using System.Collections.Generic;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
	public class XCBR : COMMON
	{
		public override LogicalNodeType LnType
		{
			get { return LogicalNodeType.XCBR; }
		}

		public DoublePointControl Pos { get; set; }
		public SPC BlkOpn { get; set; }
		public SPC BlkCls { get; set; }
		public SPC ChaMotEna { get; set; }
		public BCR SumSwARs { get; set; }
		public INS CBOpCap { get; set; }
		public INS POWCap { get; set; }
		public INS MaxOpCap { get; set; }

		//Ed.2.0 Added
		public DPL EEName_ed2_0 { get; set; }
		public ENS EEHealth_ed2_0 { get; set; }
		/// <summary>
		/// LocKey and LocSta exist only in the edition 2 list and are mandatory there only when the
		/// corporate profile is enabled.
		/// </summary>
		public SinglePointStatus LocKey { get; set; }
		/// <summary>
		/// These reuse the node names Loc and OpCnt and are built with the same true argument that
		/// edition 1 sets through Mandatory.
		/// </summary>
		public SinglePointStatus Loc_ed2_0 { get; set; }
		public INS OpCnt_ed2_0 { get; set; }
		/// <summary>
		/// CBOpCap_ed2_0 and POWCap_ed2_0 share their node names with the INS objects CBOpCap and
		/// POWCap; each edition adds only one object of each pair.
		/// </summary>
		public ENS CBOpCap_ed2_0 { get; set; }
		public ENS POWCap_ed2_0 { get; set; }
		public SinglePointStatus Dsc { get; set; }
		public SPC LocSta { get; set; }
		public IntegerSettingGroup CBTmms { get; set; }

		//Expand
		public SinglePointStatus EmgTr { get; set; }
		public SPC RepMod { get; set; }
		/// <summary>
		/// Holds the two extensions that each edition 2 run reconfigures together; it is filled
		/// once, in the constructor.
		/// </summary>
		private List<CDC> CorporateProfileCDC { get; set; }

		public XCBR (LogicalDevice parentNode)
			: this(parentNode, false)
		{
		}

		public XCBR(LogicalDevice parentNode, bool mandatory)
			: base(parentNode, string.Empty, mandatory)
		{
			Pos = new DoublePointControl(this, "Pos", true);
			BlkOpn = new SPC(this, "BlkOpn", true);
			BlkCls = new SPC(this, "BlkCls", true);
			ChaMotEna = new SPC(this, "ChaMotEna");
			SumSwARs = new BCR(this, "SumSwARs");
			CBOpCap = new INS(this, "CBOpCap", true);
			POWCap = new INS(this, "POWCap");
			MaxOpCap = new INS(this, "MaxOpCap");

			EEName_ed2_0 = new DPL(this, "EEName");
			EEHealth_ed2_0 = new ENS(this, "EEHealth");
			LocKey = new SinglePointStatus(this, "LocKey");
			Loc_ed2_0 = new SinglePointStatus(this, "Loc", true);
			OpCnt_ed2_0 = new INS(this, "OpCnt", true);
			CBOpCap_ed2_0 = new ENS (this, "CBOpCap");
			POWCap_ed2_0 = new ENS (this, "POWCap");
			Dsc = new SinglePointStatus(this, "Dsc");
			LocSta = new SPC(this, "LocSta");
			CBTmms = new IntegerSettingGroup (this, "CBTmms");

			// EmgTr and RepMod are marked as edition-2-only corporate-profile data; EmgTr is also
			// built with the extra true argument.
			EmgTr = new SinglePointStatus(this, "EmgTr", true)
			{
				EditionSupportList = EditionSince2_0,
				IsCorporateProfile = true,
			};

			RepMod = new SPC(this, "RepMod")
			{
				EditionSupportList = EditionSince2_0,
				IsCorporateProfile = true,
			};

			CorporateProfileCDC = new List<CDC>();
			CorporateProfileCDC.Add(EmgTr);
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
				Nodes.Add(SumSwARs);
				Nodes.Add(CBOpCap);
				Nodes.Add(POWCap);
				Nodes.Add(MaxOpCap);
			}
			else
			{
				//Ed2.0
				LocKey.Mandatory = IsCorporateProfileEnable;
				LocSta.Mandatory = IsCorporateProfileEnable;

				// Refreshes IsExData and each extension's own nodes before the list is built, even
				// if the extensions end up left out.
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
				Nodes.Add(CBOpCap_ed2_0);
				Nodes.Add(POWCap_ed2_0);
				Nodes.Add(MaxOpCap);
				Nodes.Add(Dsc);

				// Two separate checks keep EmgTr between Dsc and SumSwARs and RepMod between
				// SumSwARs and LocSta; with support off, the shared objects close up around those
				// positions.
				if (IsSupportCorporateProfile)
					Nodes.Add(EmgTr);

				Nodes.Add(SumSwARs);

				if (IsSupportCorporateProfile)
					Nodes.Add(RepMod);

				Nodes.Add(LocSta);
				Nodes.Add(Pos);
				Nodes.Add(BlkOpn);
				Nodes.Add(BlkCls);
				Nodes.Add(ChaMotEna);
				// CBTmms is added only in edition 2, as the last node.
				Nodes.Add(CBTmms);
			}

			Nodes.ForEach(x => x.UpdateSupport());
		}
	}
}
