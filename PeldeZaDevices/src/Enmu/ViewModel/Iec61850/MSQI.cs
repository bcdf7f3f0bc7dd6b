/*
 * Logical node whose constructor adds thirteen data objects in a fixed order. These are three SEQ,
 * then a mix of WyeMeasurement, MV and DEL. There are seven MV, two WyeMeasurement and one DEL.
 * Its contents change only through code elsewhere.
 */
using System.Windows;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
	public class MSQI : COMMON
	{
		public override LogicalNodeType LnType => LogicalNodeType.MSQI;

		/// <summary>
		/// Логический узел MSQI Logical Node
		/// </summary>
		public MSQI(LogicalDevice parentNode) : this(parentNode, false) { }

		/// <summary>
		/// Логический узел MSQI Logical Node
		/// </summary>
		public MSQI(LogicalDevice parentNode, bool mandatory) : base(parentNode, string.Empty, mandatory)
		{
			Nodes.Add(new SEQ(this, "SeqA"));
			Nodes.Add(new SEQ(this, "SeqV"));
			Nodes.Add(new SEQ(this, "DQ0Seq"));
			Nodes.Add(new WyeMeasurement(this, "ImbA"));
			Nodes.Add(new MV(this, "ImbNgA"));
			Nodes.Add(new MV(this, "ImbNgV"));
			Nodes.Add(new DEL(this, "ImbPPV"));
			Nodes.Add(new WyeMeasurement(this, "ImbV"));
			Nodes.Add(new MV(this, "ImbZroA"));
			Nodes.Add(new MV(this, "ImbZroV"));
			Nodes.Add(new MV(this, "MaxImbA"));
			Nodes.Add(new MV(this, "MaxImbPPV"));
			Nodes.Add(new MV(this, "MaxImbV"));
		}
	}
}
