/*
 * Models a security violation counting data object as a tree of data attributes: counter,
 * severity, time, source address and extra information, plus description and extension strings.
 * The full constructor builds each attribute, then Init calls InitNodes to fill the inherited
 * Nodes list. The list has no edition branch, and UpdateEditionCurrentNode does nothing.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
	/// <summary>
	/// 安全违例计数
	/// </summary>
	public class SEC : CDC
	{
		public override tCDCEnum cdc => tCDCEnum.SEC;

		/// <summary>
		/// 计数器
		/// </summary>
		public DA_INT32U cnt { get; set; }

		/// <summary>
		/// 严重程度
		/// </summary>
		public DA_sev sev { get; set; }

		/// <summary>
		/// 时间
		/// </summary>
		public DA_TimeStamp t { get; set; }

		/// <summary>
		/// 源IED
		/// </summary>
		public DA_OCTET_STRING addr { get; set; }

		/// <summary>
		/// 额外信息
		/// </summary>
		public DA_VISIBLE_STRING addInfo { get; set; }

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
		public SEC(ModelNode parentNode, string name) : this(parentNode, name, false, false) { }

		public SEC(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false) { }

		public SEC(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
		{
			// cnt, sev, t and dataNs are mandatory. Only cnt carries the dchg trigger, and this
			// class has no quality attribute.
			cnt = new DA_INT32U(this, TypeFunctionalConstrain.ST, "cnt", true) { dchg = true };
			sev = new DA_sev(this, TypeFunctionalConstrain.ST, "sev", true);
			t = new DA_TimeStamp(this, TypeFunctionalConstrain.ST, "t", true);
			addr = new DA_OCTET_STRING(this, TypeFunctionalConstrain.ST, "addr");
			addInfo = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.ST, "addInfo");
			d = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
			dU = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
			cdcNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
			cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
			dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);
			// Init must stay last because InitNodes adds every attribute created above.
			Init();
		}

		public override void InitNodes()
		{
			// cdcNs and cdcName are flagged unavailable without IsExCDC, and dataNs without
			// IsExData, but all three are still added.
			cdcNs.IsUnAvailable = !IsExCDC;
			cdcName.IsUnAvailable = !IsExCDC;
			dataNs.IsUnAvailable = !IsExData;
			// Clearing keeps a repeated InitNodes call from duplicating children.
			Nodes.Clear();
			Nodes.Add(cnt);
			Nodes.Add(sev);
			Nodes.Add(t);
			Nodes.Add(addr);
			Nodes.Add(addInfo);
			Nodes.Add(d);
			Nodes.Add(dU);
			Nodes.Add(cdcNs);
			Nodes.Add(cdcName);
			Nodes.Add(dataNs);
		}

		public void Init()
		{
			this.InitNodes();

		}
		/// <summary>
		/// Leaves Nodes unchanged, since InitNodes here does not read Edition.
		/// </summary>
		public override void UpdateEditionCurrentNode()
		{
		}
	}
}
