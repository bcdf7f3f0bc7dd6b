/*
 * Defines the data objects of a PTRC logical node and picks the edition 1 or edition 2 set when
 * InitNodes runs, after the base nodes, then refreshes support on every node. All objects for both
 * editions are created in the constructor before Init is called.
 */
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
	public class PTRC : COMMON
	{
		public override LogicalNodeType LnType
		{
			get { return LogicalNodeType.PTRC; }
		}

		public ACT Tr { get; set; }
		public ACT Op { get; set; }
		public ACD Str { get; set; }
		public IntegerSettingGroup TrMod { get; set; }
		public IntegerSettingGroup TrPlsTmms { get; set; }

		//Ed.2.0 Added
		public INC OpCntRs_ed2_0 { get; set; }
		/// <summary>
		/// Same node name as TrMod but an enum setting; only one of the pair is added for a given
		/// edition.
		/// </summary>
		public EnumSettingGroup TrMod_ed2_0 { get; set; }

		public PTRC(LogicalDevice parentNode)
			: this(parentNode, false)
		{
		}

		public PTRC(LogicalDevice parentNode, bool mandatory)
			: base(parentNode, string.Empty, mandatory)
		{
			Tr = new ACT(this, "Tr");
			Op = new ACT(this, "Op");
			Str = new ACD(this, "Str");
			TrMod = new IntegerSettingGroup(this, "TrMod");
			TrPlsTmms = new IntegerSettingGroup(this, "TrPlsTmms");

			OpCntRs_ed2_0 = new INC(this, "OpCntRs");
			TrMod_ed2_0 = new EnumSettingGroup(this, "TrMod");

			Init();
		}

		public override void InitNodes()
		{
			base.InitNodes();

			if (Edition == StandardEdition.EDITION_1)
			{
				Nodes.Add(Tr);
				Nodes.Add(Op);
				Nodes.Add(Str);
				Nodes.Add(TrMod);
				Nodes.Add(TrPlsTmms);
			}
			else
			{
				// In edition 2, Str and TrMod_ed2_0 are mandatory exactly when the corporate
				// profile is enabled; edition 1 leaves their flags as built.
				Str.Mandatory = IsCorporateProfileEnable;
				TrMod_ed2_0.Mandatory = IsCorporateProfileEnable;

				Nodes.Add(Tr);
				Nodes.Add(Op);
				Nodes.Add(Str);
				// OpCntRs goes after Str and before the mode setting, which sets its position in
				// Nodes.
				Nodes.Add(OpCntRs_ed2_0);
				Nodes.Add(TrMod_ed2_0);
				Nodes.Add(TrPlsTmms);
			}

			Nodes.ForEach(x => x.UpdateSupport());
		}
	}
}
