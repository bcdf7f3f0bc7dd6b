/*
 * Physical-device logical node built with a fixed set of twelve data objects in constructor order.
 * It derives from LogicalNode rather than COMMON. It reports Mandatory true whatever the
 * constructor argument was, and it collapses its context menu.
 */
using System.Windows;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
	public class LPHD : LogicalNode
	{
		public override bool Mandatory => true;

		public override LogicalNodeType LnType => LogicalNodeType.LPHD;

		public override Visibility ContextMenuItemsVisibility => Visibility.Collapsed;

		/// <summary>
		/// Логический узел Physical Device Information
		/// </summary>
		public LPHD(LogicalDevice parentNode) : this(parentNode, false) { }

		/// <summary>
		/// Логический узел Physical Device Information
		/// </summary>
		public LPHD(LogicalDevice parentNode, bool mandatory) : base(parentNode, string.Empty, mandatory)
		{
			// Only PhyNam, PhyHealth and Proxy receive the third constructor argument true.
			Nodes.Add(new DPL(this, "PhyNam", true));
			Nodes.Add(new IntegerStatus(this, "PhyHealth", true));
			Nodes.Add(new SinglePointStatus(this, "OutOv"));
			Nodes.Add(new SinglePointStatus(this, "Proxy", true));
			Nodes.Add(new SinglePointStatus(this, "InOv"));
			Nodes.Add(new IntegerStatus(this, "NumPwrUp"));
			Nodes.Add(new IntegerStatus(this, "WrmStr"));
			Nodes.Add(new IntegerStatus(this, "WacTrg"));
			Nodes.Add(new SinglePointStatus(this, "PwrUp"));
			Nodes.Add(new SinglePointStatus(this, "PwrDn"));
			Nodes.Add(new SinglePointStatus(this, "PwrSupAlm"));
			Nodes.Add(new SPC(this, "RsStat"));
		}
	}
}
