
namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
	/// <summary>
	/// Trip conditioning node. Unlike PTOC, its Str and Op are created without the extra true
	/// argument.
	/// </summary>
	public class PTRC : COMMON
	{
		public override LogicalNodeType LnType => LogicalNodeType.PTRC;

		/// <summary>
		/// Логический узел Protection trip conditioning
		/// </summary>
		public PTRC(LogicalDevice parentNode) : this(parentNode, false) { }

		/// <summary>
		/// Логический узел Protection trip conditioning
		/// </summary>
		public PTRC(LogicalDevice parentNode, bool mandatory) : base(parentNode, string.Empty, mandatory)
		{
			// Tr is listed before Op and Str, and this order is the one shown in the model.
			Nodes.Add(new ACT(this, "Tr"));
			Nodes.Add(new ACT(this, "Op"));
			Nodes.Add(new DirectionalProtectionActivation(this, "Str"));
			Nodes.Add(new IntegerSetpointControl(this, "TrMod"));
			Nodes.Add(new IntegerSetpointControl(this, "TrPlsTmms"));
		}
	}
}
