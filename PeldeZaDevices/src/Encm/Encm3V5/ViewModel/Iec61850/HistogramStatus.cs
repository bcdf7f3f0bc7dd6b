/*
 * Models a histogram data object as a tree of data attributes. These are the array of histogram
 * values with its quality and time, configuration for point counts, the range array and axis
 * units, and description and extension strings. The full constructor builds each attribute with
 * its functional constraint, mandatory flag and triggers, then Init calls InitNodes to fill the
 * inherited Nodes list. Unlike the status classes with edition branches, InitNodes here adds the
 * same attributes for every edition, and UpdateEditionCurrentNode does nothing.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
	/// <summary>
	/// 直方图的数据配置
	/// </summary>
	public class HistogramStatus : CDC
	{
		public override tCDCEnum cdc => tCDCEnum.HST;

		/// <summary>
		/// 状态值
		/// </summary>
		public ARRAY hstVal { get; set; }

		/// <summary>
		/// 品质
		/// </summary>
		public DA_Quality q { get; set; }

		/// <summary>
		/// 时间
		/// </summary>
		public DA_TimeStamp t { get; set; }

		/// <summary>
		/// 点数量
		/// </summary>
		public DA_INT16U numPts { get; set; }

		/// <summary>
		/// 区间对照表
		/// </summary>
		public ARRAY hstRangeC { get; set; }

		/// <summary>
		/// x轴坐标单位
		/// </summary>
		public Unit xUnits { get; set; }

		/// <summary>
		/// y轴坐标单位
		/// </summary>
		public Unit yUnits { get; set; }

		/// <summary>
		/// 单位
		/// </summary>
		public Unit units { get; set; }

		/// <summary>
		/// 数据集的最大值
		/// </summary>
		public DA_INT16U maxPts { get; set; }

		/// <summary>
		/// 描述
		/// </summary>
		public DA_VISIBLE_STRING xd { get; set; }

		/// <summary>
		/// 描述Unicode版
		/// </summary>
		public DA_UNICODE_STRING xdU { get; set; }

		/// <summary>
		/// 描述
		/// </summary>
		public DA_VISIBLE_STRING yd { get; set; }

		/// <summary>
		/// 描述Unicode版
		/// </summary>
		public DA_UNICODE_STRING ydU { get; set; }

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
		public HistogramStatus(ModelNode parentNode, string name) : this(parentNode, name, false, false) { }

		public HistogramStatus(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false) { }

		public HistogramStatus(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
		{
			// The mandatory attributes are hstVal, q, t, numPts, hstRangeC, xUnits, maxPts and
			// dataNs; yUnits and units are optional.
			hstVal = new ARRAY(this, TypeFunctionalConstrain.ST, "hstVal", true);
			q = new DA_Quality(this, TypeFunctionalConstrain.ST, "q", true) { qchg = true };
			t = new DA_TimeStamp(this, TypeFunctionalConstrain.ST, "t", true);
			// The dchg trigger is set on numPts, hstRangeC, xUnits and yUnits but not on units or
			// maxPts, and q carries qchg.
			numPts = new DA_INT16U(this, TypeFunctionalConstrain.CF, "numPts", true) { dchg = true };
			hstRangeC = new ARRAY(this, TypeFunctionalConstrain.CF, "hstRangeC", true) { dchg = true };
			xUnits = new Unit(this, TypeFunctionalConstrain.CF, "xUnits", true) { dchg = true };
			yUnits = new Unit(this, TypeFunctionalConstrain.CF, "yUnits") { dchg = true };
			units = new Unit(this, TypeFunctionalConstrain.CF, "units");
			maxPts = new DA_INT16U(this, TypeFunctionalConstrain.CF, "maxPts", true);
			xd = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "xd");
			xdU = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "xdU");
			yd = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "yd");
			ydU = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "ydU");
			d = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
			dU = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
			cdcNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
			cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
			dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);
			// Init must follow the assignments above, since InitNodes adds every one of these
			// attributes.
			Init();
		}

		public override void InitNodes()
		{
			// cdcNs and cdcName are flagged unavailable when IsExCDC is false, and dataNs when
			// IsExData is false. All three are still added below.
			cdcNs.IsUnAvailable = !IsExCDC;
			cdcName.IsUnAvailable = !IsExCDC;
			dataNs.IsUnAvailable = !IsExData;
			// Clearing before adding keeps the list free of duplicates if InitNodes runs more than
			// once.
			Nodes.Clear();
			Nodes.Add(hstVal);
			Nodes.Add(q);
			Nodes.Add(t);
			Nodes.Add(numPts);
			Nodes.Add(hstRangeC);
			Nodes.Add(xUnits);
			Nodes.Add(yUnits);
			Nodes.Add(units);
			Nodes.Add(maxPts);
			Nodes.Add(xd);
			Nodes.Add(xdU);
			Nodes.Add(yd);
			Nodes.Add(ydU);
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
		/// Leaves Nodes as InitNodes last built it, since InitNodes here does not read Edition.
		/// </summary>
		public override void UpdateEditionCurrentNode()
		{
		}
	}
}
