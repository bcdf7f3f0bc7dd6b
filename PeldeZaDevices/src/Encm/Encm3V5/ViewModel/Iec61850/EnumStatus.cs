/*
 * Models an enumerated status data object as a tree of data attributes under a parent model node.
 * The full constructor builds each attribute with its functional constraint and mandatory flag. It
 * uses GetENUMERATED to choose the enumeration type of stVal and subVal from this object's name,
 * then calls Init so that InitNodes fills the inherited Nodes list. InitNodes adds blkEna only for
 * editions after edition1 and marks the extension namespace attributes unavailable unless the IsEx
 * flags are set. UpdateEditionCurrentNode rebuilds the list after an edition change.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
	/// <summary>
	/// 枚举状态
	/// </summary>
	public class EnumStatus : CDC
	{
		public override tCDCEnum cdc => tCDCEnum.ENS;

		/// <summary>
		/// 状态值
		/// </summary>
		public DA_ENUMERATED stVal { get; set; }

		/// <summary>
		/// 品质
		/// </summary>
		public DA_Quality q { get; set; }

		/// <summary>
		/// 时间
		/// </summary>
		public DA_TimeStamp t { get; set; }

		/// <summary>
		/// 替代使能
		/// </summary>
		public DA_BOOLEAN subEna { get; set; }

		/// <summary>
		/// 替代值
		/// </summary>
		public DA_ENUMERATED subVal { get; set; }

		/// <summary>
		/// 替代品质
		/// </summary>
		public DA_Quality subQ { get; set; }

		/// <summary>
		/// 替代源描述
		/// </summary>
		public DA_VISIBLE_STRING subID { get; set; }

		/// <summary>
		/// 禁止使能
		/// </summary>
		public DA_BOOLEAN blkEna { get; set; }

		/// <summary>
		/// 描述
		/// </summary>
		public DA_VISIBLE_STRING d { get; set; }

		/// <summary>
		/// 描述Unicode版
		/// </summary>
		public DA_UNICODE_STRING dU { get; set; }

		/// <summary>
		/// 描述用的数据组织的命名空间
		/// </summary>
		public DA_VISIBLE_STRING cdcNs { get; set; }

		/// <summary>
		/// 描述用的数据组织的名称
		/// </summary>
		public DA_VISIBLE_STRING cdcName { get; set; }

		/// <summary>
		/// 数据的命名空间
		/// </summary>
		public DA_VISIBLE_STRING dataNs { get; set; }

		/// <summary>
		/// The shorter overloads forward to the full constructor with mandatory and isExLN set to
		/// false.
		/// </summary>
		public EnumStatus(ModelNode parentNode, string name) : this(parentNode, name, false, false) { }

		public EnumStatus(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false) { }

		public EnumStatus(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
		{
			// GetENUMERATED receives this object as its parent, so the switch inside reads this
			// node's own Name, such as Beh or Mod, to pick the enumeration type.
			stVal = GetENUMERATED(this, TypeFunctionalConstrain.ST, "stVal", true);
			q = new DA_Quality(this, TypeFunctionalConstrain.ST, "q", true) { qchg = true };
			t = new DA_TimeStamp(this, TypeFunctionalConstrain.ST, "t", true);
			subEna = new DA_BOOLEAN(this, TypeFunctionalConstrain.SV, "subEna");
			// subVal comes from the same factory as stVal, so it gets the same enumeration type.
			// It also carries dchg and dupd, unlike subVal in the other status classes here.
			subVal = GetENUMERATED(this, TypeFunctionalConstrain.SV, "subVal", false);
			subQ = new DA_Quality(this, TypeFunctionalConstrain.SV, "subQ");
			subID = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.SV, "subID");
			blkEna = new DA_BOOLEAN(this, TypeFunctionalConstrain.BL, "blkEna");
			d = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
			dU = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
			cdcNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
			cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
			dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);
			// Init must run only after all attributes exist, because InitNodes adds each of them
			// to Nodes.
			Init();
		}

		/// <summary>
		/// Maps a data object name to a specific enumerated attribute class by exact,
		/// case-sensitive string match, and every branch sets the dchg and dupd triggers. For
		/// example, a parent named RAMHealth, ROMHealth or TmpHealth gets DA_ENS_Health, the same
		/// as Health. An unlisted name such as Foo falls through to the plain DA_ENUMERATED.
		/// mandatory defaults to false.
		/// </summary>
		private DA_ENUMERATED GetENUMERATED(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory = false)
		{
			switch (parentNode.Name)
			{
				case "AdjSt":
					return new DA_ENS_AdjSt(parentNode, fc, name, mandatory) { dchg = true, dupd = true };
				case "AutoRecSt":
					return new DA_ENS_AutoRecSt(parentNode, fc, name, mandatory) { dchg = true, dupd = true };
				case "Beh":
					return new DA_ENS_Beh(parentNode, fc, name, mandatory) { dchg = true, dupd = true };
				case "CBOpCap":
					return new DA_ENS_CBOpCap(parentNode, fc, name, mandatory) { dchg = true, dupd = true };
				case "EEHealth":
					return new DA_ENS_EEHealth(parentNode, fc, name, mandatory) { dchg = true, dupd = true };
				case "GnSt":
					return new DA_ENS_GnSt(parentNode, fc, name, mandatory) { dchg = true, dupd = true };
				case "Health":
					return new DA_ENS_Health(parentNode, fc, name, mandatory) { dchg = true, dupd = true };
				case "RAMHealth":
					return new DA_ENS_Health(parentNode, fc, name, mandatory) { dchg = true, dupd = true };
				case "ROMHealth":
					return new DA_ENS_Health(parentNode, fc, name, mandatory) { dchg = true, dupd = true };
				case "TmpHealth":
					return new DA_ENS_Health(parentNode, fc, name, mandatory) { dchg = true, dupd = true };
				case "Mod":
					return new DA_ENS_Mod(parentNode, fc, name, mandatory) { dchg = true, dupd = true };
				case "PhyHealth":
					return new DA_ENS_PhyHealth(parentNode, fc, name, mandatory) { dchg = true, dupd = true };
				case "POWCap":
					return new DA_ENS_POWCap(parentNode, fc, name, mandatory) { dchg = true, dupd = true };
				case "SwOpCap":
					return new DA_ENS_SwOpCap(parentNode, fc, name, mandatory) { dchg = true, dupd = true };
				case "SwTyp":
					return new DA_ENS_SwTyp(parentNode, fc, name, mandatory) { dchg = true, dupd = true };
				default:
					return new DA_ENUMERATED(parentNode, fc, name, mandatory) { dchg = true, dupd = true };
			}
		}



		public override void InitNodes()
		{
			// Clearing first lets InitNodes run again from UpdateEditionCurrentNode without
			// duplicating children.
			Nodes.Clear();
			if (Edition == EditionEnum.edition1)
			{
				// In both branches cdcNs and cdcName are still added, but they are flagged
				// unavailable when IsExCDC is false; dataNs is flagged the same way when IsExData
				// is false.
				cdcNs.IsUnAvailable = !IsExCDC;
				cdcName.IsUnAvailable = !IsExCDC;
				dataNs.IsUnAvailable = !IsExData;
				Nodes.Add(stVal);
				Nodes.Add(q);
				Nodes.Add(t);
				Nodes.Add(subEna);
				Nodes.Add(subVal);
				Nodes.Add(subQ);
				Nodes.Add(subID);
				Nodes.Add(d);
				Nodes.Add(dU);
				Nodes.Add(cdcNs);
				Nodes.Add(cdcName);
				Nodes.Add(dataNs);
			}
			else
			{

				cdcNs.IsUnAvailable = !IsExCDC;
				cdcName.IsUnAvailable = !IsExCDC;
				dataNs.IsUnAvailable = !IsExData;
				Nodes.Add(stVal);
				Nodes.Add(q);
				Nodes.Add(t);
				Nodes.Add(subEna);
				Nodes.Add(subVal);
				Nodes.Add(subQ);
				Nodes.Add(subID);
				// blkEna appears only in this non-edition1 branch; otherwise both branches add the
				// same attributes in the same order.
				Nodes.Add(blkEna);
				Nodes.Add(d);
				Nodes.Add(dU);
				Nodes.Add(cdcNs);
				Nodes.Add(cdcName);
				Nodes.Add(dataNs);
			}
		}

		public void Init()
		{
			this.InitNodes();

		}
		public override void UpdateEditionCurrentNode()
		{
			// Rebuilds Nodes so that blkEna matches the current Edition.
			this.InitNodes();
		}
	}

}
