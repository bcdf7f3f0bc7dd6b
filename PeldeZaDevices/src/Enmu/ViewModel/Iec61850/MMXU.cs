
/*
 * Measurement logical node populated in its constructor with thirteen data objects in a fixed
 * order. These are five MV objects, one DEL, then seven WyeMeasurement objects. No code here adds
 * or removes them later.
 */
namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
	public class MMXU : COMMON
	{
		public override LogicalNodeType LnType => LogicalNodeType.MMXU;

		/// <summary>
		/// Логический узел Measuremeny Unit Class
		/// </summary>
		public MMXU(LogicalDevice parentNode) : this(parentNode, false) { }

		/// <summary>
		/// Логический узел Measuremeny Unit Class
		/// </summary>
		public MMXU(LogicalDevice parentNode, bool mandatory) : base(parentNode, string.Empty, mandatory)
		{
			Nodes.Add(new MV(this, "TotW"));
			Nodes.Add(new MV(this, "TotVAr"));
			Nodes.Add(new MV(this, "TotVA"));
			Nodes.Add(new MV(this, "TotPF"));
			Nodes.Add(new MV(this, "Hz"));
			Nodes.Add(new DEL(this, "PPV"));
			Nodes.Add(new WyeMeasurement(this, "PhV"));
			Nodes.Add(new WyeMeasurement(this, "A"));
			Nodes.Add(new WyeMeasurement(this, "W"));
			Nodes.Add(new WyeMeasurement(this, "VAr"));
			Nodes.Add(new WyeMeasurement(this, "VA"));
			Nodes.Add(new WyeMeasurement(this, "PF"));
			Nodes.Add(new WyeMeasurement(this, "Z"));
		}
	}
}
