/*
 * Current-transformer logical node whose constructor adds one SAV data object, Amp, with the third
 * argument true. It then adds five ASG settings in a fixed order.
 */
using System.Windows;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
	public class TCTR : COMMON
	{
		public override LogicalNodeType LnType => LogicalNodeType.TCTR;

		/// <summary>
		/// Логический узел Current transformer
		/// </summary>
		public TCTR(LogicalDevice parentNode) : this(parentNode, false) { }

		/// <summary>
		/// Логический узел Current transformer
		/// </summary>
		public TCTR(LogicalDevice parentNode, bool mandatory) : base(parentNode, string.Empty, mandatory)
		{
			Nodes.Add(new SAV(this, "Amp", true));
			Nodes.Add(new ASG(this, "ARtg"));
			Nodes.Add(new ASG(this, "HzRtg"));
			Nodes.Add(new ASG(this, "Rat"));
			Nodes.Add(new ASG(this, "Cor"));
			Nodes.Add(new ASG(this, "AngCor"));
		}
	}
}
