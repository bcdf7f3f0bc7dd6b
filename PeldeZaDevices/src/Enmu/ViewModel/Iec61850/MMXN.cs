
/*
 * Measurement logical node filled in its constructor with seven MV data objects and one CMV (Imp).
 * The one-argument constructor passes mandatory false.
 */
namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
	public class MMXN : COMMON
	{
		public override LogicalNodeType LnType => LogicalNodeType.MMXN;

		public MMXN(LogicalDevice parentNode) : this(parentNode, false) { }

		public MMXN(LogicalDevice parentNode, bool mandatory) : base(parentNode, string.Empty, mandatory)
		{
			Nodes.Add(new MV(this, "Amp"));
			Nodes.Add(new MV(this, "Vol"));
			Nodes.Add(new MV(this, "Watt"));
			Nodes.Add(new MV(this, "VolAmpr"));
			Nodes.Add(new MV(this, "VolAmp"));
			Nodes.Add(new MV(this, "PwrFact"));
			Nodes.Add(new CMV(this, "Imp"));
			Nodes.Add(new MV(this, "Hz"));
		}
	}
}
