/*
 * Models a double-point status data object as a tree of data attributes under a parent model node.
 * The four-argument constructor creates every attribute with its functional constraint, mandatory
 * flag and trigger options, then calls Init, which runs InitNodes to fill the inherited Nodes
 * list. InitNodes picks the children by Edition: edition1 leaves out blkEna and later editions
 * include it. In both cases the extension namespace attributes are marked unavailable unless the
 * matching IsEx flags are set. UpdateEditionCurrentNode reruns InitNodes so the child list follows
 * an edition change.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
	/// <summary>
	/// 双点状态
	/// </summary>
	public class DoublePointStatus : CDC
	{
		/// <summary>
		/// Reports the DPS common data class code for this object.
		/// </summary>
		public override tCDCEnum cdc => tCDCEnum.DPS;

		/// <summary>
		/// 状态值
		/// </summary>
		public DA_Dbpos stVal { get; set; }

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
		public DA_Dbpos subVal { get; set; }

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
		public DoublePointStatus(ModelNode parentNode, string name) : this(parentNode, name, false, false) { }

		public DoublePointStatus(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false) { }

		public DoublePointStatus(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
		{
			// stVal, q, t and dataNs pass true for mandatory, and stVal carries the dchg trigger
			// while q carries qchg. The substitution, blocking, description and extension
			// attributes are optional and carry no triggers.
			stVal = new DA_Dbpos(this, TypeFunctionalConstrain.ST, "stVal", true) { dchg = true };
			q = new DA_Quality(this, TypeFunctionalConstrain.ST, "q", true) { qchg = true };
			t = new DA_TimeStamp(this, TypeFunctionalConstrain.ST, "t", true);
			subEna = new DA_BOOLEAN(this, TypeFunctionalConstrain.SV, "subEna");
			subVal = new DA_Dbpos(this, TypeFunctionalConstrain.SV, "subVal");
			subQ = new DA_Quality(this, TypeFunctionalConstrain.SV, "subQ");
			subID = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.SV, "subID");
			blkEna = new DA_BOOLEAN(this, TypeFunctionalConstrain.BL, "blkEna");
			d = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
			dU = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
			cdcNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
			cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
			dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);
			// Init must run after all attributes exist, because InitNodes reads them and adds them
			// to Nodes.
			Init();
		}

		public override void InitNodes()
		{
			// Clearing first keeps repeated calls from UpdateEditionCurrentNode from adding
			// duplicate children.
			Nodes.Clear();
			if (Edition == EditionEnum.edition1)
			{
				// cdcNs and cdcName stay in the list but are flagged unavailable when IsExCDC is
				// false, and dataNs follows IsExData the same way.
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
		/// <summary>
		/// Rebuilds Nodes so that blkEna is added or dropped to match the current Edition.
		/// </summary>
		public override void UpdateEditionCurrentNode()
		{
			this.InitNodes();
		}
	}
}
