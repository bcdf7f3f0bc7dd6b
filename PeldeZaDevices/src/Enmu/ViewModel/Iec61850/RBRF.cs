/*
 * Breaker-failure logical node built with nine data objects in constructor order. These are one
 * DirectionalProtectionActivation, two ACT, five IntegerSetpointControl and one ASG (DetValA).
 */
using System.Windows;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
	public class RBRF : COMMON
	{
		public override LogicalNodeType LnType => LogicalNodeType.RBRF;

		/// <summary>
		/// Логический узел Breaker failure
		/// </summary>
		public RBRF(LogicalDevice parentNode) : this(parentNode, false) { }

		/// <summary>
		/// Логический узел Breaker failure
		/// </summary>
		public RBRF(LogicalDevice parentNode, bool mandatory) : base(parentNode, string.Empty, mandatory)
		{
			Nodes.Add(new DirectionalProtectionActivation(this, "Str"));
			Nodes.Add(new ACT(this, "OpEx"));
			Nodes.Add(new ACT(this, "OpIn"));
			Nodes.Add(new IntegerSetpointControl(this, "FailMod"));
			Nodes.Add(new IntegerSetpointControl(this, "FailTmms"));
			Nodes.Add(new IntegerSetpointControl(this, "SPlTrTmms"));
			Nodes.Add(new IntegerSetpointControl(this, "TPTrTmms"));
			Nodes.Add(new ASG(this, "DetValA"));
			Nodes.Add(new IntegerSetpointControl(this, "ReTrMod"));
		}
	}
}
