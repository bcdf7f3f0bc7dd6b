/*
 * Holds the data objects of an RBRF logical node and chooses the edition 1 or edition 2 set in
 * InitNodes, appended after the nodes that base.InitNodes adds. The constructor creates both sets
 * before calling Init. This InitNodes sets no mandatory flags from the corporate profile, so the
 * node list depends on the edition alone.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
	public class RBRF : COMMON
	{
		public override LogicalNodeType LnType
		{
			get { return LogicalNodeType.RBRF; }
		}

		public ACD Str { get; set; }
		public ACT OpEx { get; set; }
		public ACT OpIn { get; set; }
		public IntegerSettingGroup FailMod { get; set; }
		public IntegerSettingGroup FailTmms { get; set; }
		public IntegerSettingGroup SPlTrTmms { get; set; }
		public IntegerSettingGroup TPTrTmms { get; set; }
		public ASG DetValA { get; set; }
		public IntegerSettingGroup ReTrMod { get; set; }

		//Ed.2.0 Added
		public INC OpCntRs_ed2_0 { get; set; }
		/// <summary>
		/// The edition 2 versions of FailMod and ReTrMod reuse those node names as enum settings;
		/// each edition adds only one object of each pair.
		/// </summary>
		public EnumSettingGroup FailMod_ed2_0 { get; set; }
		public EnumSettingGroup ReTrMod_ed2_0 { get; set; }

		public RBRF(LogicalDevice parentNode)
			: this(parentNode, false)
		{
		}

		/// <summary>
		/// Init is called last, once every object of both editions exists.
		/// </summary>
		public RBRF(LogicalDevice parentNode, bool mandatory)
			: base(parentNode, string.Empty, mandatory)
		{
			Str = new ACD(this, "Str");
			OpEx = new ACT(this, "OpEx");
			OpIn = new ACT(this, "OpIn");
			FailMod = new IntegerSettingGroup(this, "FailMod");
			FailTmms = new IntegerSettingGroup(this, "FailTmms");
			SPlTrTmms = new IntegerSettingGroup(this, "SPlTrTmms");
			TPTrTmms = new IntegerSettingGroup(this, "TPTrTmms");
			DetValA = new ASG(this, "DetValA");
			ReTrMod = new IntegerSettingGroup(this, "ReTrMod");

			OpCntRs_ed2_0 = new INC(this, "OpCntRs");
			FailMod_ed2_0 = new EnumSettingGroup(this, "FailMod");
			ReTrMod_ed2_0 = new EnumSettingGroup(this, "ReTrMod");

			Init();
		}

		public override void InitNodes()
		{
			base.InitNodes();

			// Edition 2 keeps the timer settings and DetValA from edition 1, swaps only the two
			// mode settings for their enum versions, and inserts OpCntRs after OpIn.
			if (Edition == StandardEdition.EDITION_1)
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
				//Ed2.0
				Nodes.Add(Str);
				Nodes.Add(OpEx);
				Nodes.Add(OpIn);
				Nodes.Add(OpCntRs_ed2_0);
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
