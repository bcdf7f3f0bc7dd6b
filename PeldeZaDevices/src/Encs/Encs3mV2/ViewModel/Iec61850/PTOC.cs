/*
 * Describes the data objects of a PTOC logical node and which of them appear for the active
 * standard edition. The constructor builds every object for both editions up front, then calls
 * Init. InitNodes picks the edition 1 or edition 2 set, appends it after whatever base.InitNodes
 * placed in Nodes, and refreshes support on each node. IsAllowEnable lets TmASt be switched off
 * but never on.
 */
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
	public class PTOC : COMMON
	{
		public override LogicalNodeType LnType
		{
			get { return LogicalNodeType.PTOC; }
		}

		public ACD Str { get; set; }
		public ACT Op { get; set; }
		public CSD TmASt { get; set; }
		public CURVE TmACrv { get; set; }
		public ASG StrVal { get; set; }
		public ASG TmMult { get; set; }
		public IntegerSettingGroup MinOpTmms { get; set; }
		public IntegerSettingGroup MaxOpTmms { get; set; }
		public IntegerSettingGroup OpDlTmms { get; set; }
		public IntegerSettingGroup TypRsCrv { get; set; }
		public IntegerSettingGroup RsDlTmms { get; set; }
		public IntegerSettingGroup DirMod { get; set; }

		//Ed.2.0 Added
		public INC OpCntRs_ed2_0 { get; set; }
		public CSG TmAChr33 { get; set; }
		/// <summary>
		/// These edition 2 objects reuse the node names TypRsCrv and DirMod, but as enum settings;
		/// InitNodes adds only one object of each pair, so each name appears once in Nodes.
		/// </summary>
		public EnumSettingGroup TypRsCrv_ed2_0 { get; set; }
		public EnumSettingGroup DirMod_ed2_0 { get; set; }

		public PTOC (LogicalDevice parentNode)
			: this(parentNode, false)
		{
		}

		/// <summary>
		/// Init is called only after every property is assigned, so anything it triggers sees all
		/// data objects, including those of the edition not in use.
		/// </summary>
		public PTOC(LogicalDevice parentNode, bool mandatory)
			: base(parentNode, string.Empty, mandatory)
		{
			Str = new ACD(this, "Str", true);
			Op = new ACT(this, "Op", true);
			TmASt = new CSD(this, "TmASt");
			TmACrv = new CURVE(this, "TmACrv");
			StrVal = new ASG(this, "StrVal");
			TmMult = new ASG(this, "TmMult");
			MinOpTmms = new IntegerSettingGroup(this, "MinOpTmms");
			MaxOpTmms = new IntegerSettingGroup(this, "MaxOpTmms");
			OpDlTmms = new IntegerSettingGroup(this, "OpDlTmms");
			TypRsCrv = new IntegerSettingGroup(this, "TypRsCrv");
			RsDlTmms = new IntegerSettingGroup(this, "RsDlTmms");
			DirMod = new IntegerSettingGroup(this, "DirMod");

			OpCntRs_ed2_0 = new INC(this, "OpCntRs");
			TmAChr33 = new CSG(this, "TmAChr33");
			TypRsCrv_ed2_0 = new EnumSettingGroup(this, "TypRsCrv");
			DirMod_ed2_0 = new EnumSettingGroup(this, "DirMod");

			Init();
		}

		public override void InitNodes()
		{
			base.InitNodes();

			// Any edition other than EDITION_1 takes the else branch.
			if (Edition == StandardEdition.EDITION_1)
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
				// StrVal and OpDlTmms become mandatory only when the corporate profile is enabled;
				// the flags are reassigned on each edition 2 run, so turning the profile off
				// clears them again.
				StrVal.Mandatory = IsCorporateProfileEnable;
				OpDlTmms.Mandatory = IsCorporateProfileEnable;

				// The add order fixes the node order: edition 2 places OpCntRs and TmAChr33 among
				// the shared objects rather than at the end.
				Nodes.Add(Str);
				Nodes.Add(Op);
				Nodes.Add(OpCntRs_ed2_0);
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

			// Runs after the list is complete, so UpdateSupport also reaches the nodes that
			// base.InitNodes added.
			Nodes.ForEach(x => x.UpdateSupport());
		}

		public override bool IsAllowEnable(ModelNode node, bool value)
		{
			// Example: TmASt with value true returns false, TmASt with false returns true, and any
			// other node name returns true whatever the value.
			if (node.Name == "TmASt" && value)
				return false;

			return true;
		}
	}
}
