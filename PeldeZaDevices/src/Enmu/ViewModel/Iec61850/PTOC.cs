/*
 * Time-overcurrent protection logical node built with twelve data objects in constructor order.
 * Str and Op get the third constructor argument true. It overrides IsAllowEnable to refuse
 * enabling TmASt.
 */
using System.Windows;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
	public class PTOC : COMMON
	{
		public override LogicalNodeType LnType => LogicalNodeType.PTOC;

		/// <summary>
		/// Логический узел Time overcurrent
		/// </summary>
		public PTOC(LogicalDevice parentNode) : this(parentNode, false) { }

		/// <summary>
		/// Логический узел Time overcurrent
		/// </summary>
		public PTOC(LogicalDevice parentNode, bool mandatory) : base(parentNode, string.Empty, mandatory)
		{
			Nodes.Add(new DirectionalProtectionActivation(this, "Str", true));
			Nodes.Add(new ACT(this, "Op", true));
			Nodes.Add(new CSD(this, "TmASt"));
			Nodes.Add(new CURVE(this, "TmACrv"));
			Nodes.Add(new ASG(this, "StrVal"));
			Nodes.Add(new ASG(this, "TmMult"));
			Nodes.Add(new IntegerSetpointControl(this, "MinOpTmms"));
			Nodes.Add(new IntegerSetpointControl(this, "MaxOpTmms"));
			Nodes.Add(new IntegerSetpointControl(this, "OpDlTmms"));
			Nodes.Add(new IntegerSetpointControl(this, "TypRsCrv"));
			Nodes.Add(new IntegerSetpointControl(this, "RsDlTmms"));
			Nodes.Add(new IntegerSetpointControl(this, "DirMod"));
		}

		/// <summary>
		/// Returns false only when the node is named TmASt and value is true. Enabling any other
		/// node, or disabling TmASt, is allowed.
		/// </summary>
		public override bool IsAllowEnable(ModelNode node, bool value)
		{
			if (node.Name == "TmASt" & value ==true)
				return false;
			return true;
		}
	}
}
