
/*
 * Metering logical node whose constructor adds seven binary counter reading data objects. Nothing
 * here adds or removes them afterwards, so its contents are set entirely in the constructor.
 */
namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
	public class MMTR : COMMON
	{
		public override LogicalNodeType LnType => LogicalNodeType.MMTR;

		/// <summary>
		/// Логический узел Metering Base Class
		/// </summary>
		public MMTR(LogicalDevice parentNode) : this(parentNode, false) { }

		/// <summary>
		/// Логический узел Metering Base Class
		/// </summary>
		public MMTR(LogicalDevice parentNode, bool mandatory) : base(parentNode, string.Empty, mandatory)
		{
			// Children appear in Nodes in the order of these Add calls.
			Nodes.Add(new BinaryCounterReading(this, "TotVAh"));
			Nodes.Add(new BinaryCounterReading(this, "TotWh"));
			Nodes.Add(new BinaryCounterReading(this, "TotVArh"));
			Nodes.Add(new BinaryCounterReading(this, "SupWh"));
			Nodes.Add(new BinaryCounterReading(this, "SupVArh"));
			Nodes.Add(new BinaryCounterReading(this, "DmdWh"));
			Nodes.Add(new BinaryCounterReading(this, "DmdVArh"));
		}
	}
}
