using System.Windows;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
	/// <summary>
	/// Common logical node. Mandatory always reports true, whatever the constructor argument, and
	/// the context menu is hidden so nothing can be added.
	/// </summary>
	public class LLN0 : COMMON
	{
		public override bool Mandatory => true;

		public override LogicalNodeType LnType => LogicalNodeType.LLN0;

		public override Visibility ContextMenuItemsVisibility => Visibility.Collapsed;

		/// <summary>
		/// Логический узел Common Logical Node Class
		/// </summary>
		public LLN0(LogicalDevice parentNode) : this(parentNode, false) { }

		/// <summary>
		/// Логический узел Common Logical Node Class
		/// </summary>
		public LLN0(LogicalDevice parentNode, bool mandatory) : base(parentNode, string.Empty, mandatory)
		{
			// Diag and LEDRs are the only data objects this node adds itself.
			Nodes.Add(new SPC(this, "Diag"));
			Nodes.Add(new SPC(this, "LEDRs"));
		}
	}
}
