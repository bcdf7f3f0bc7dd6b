using System.Collections.Generic;
using Es.Devices.Common;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
	/// <summary>
	/// class to DA_WYE_angRef 
	/// </summary>
  public class DA_WYE_angRef : DA_ENUMERATED
  {
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="parentNode">Parent node.</param>
    /// <param name="fc">Functional constraint.</param>
    /// <param name="name">Name</param>
    public DA_WYE_angRef(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false) { }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="parentNode">Parent node.</param>
    /// <param name="fc">Functional constraint.</param>
    /// <param name="name">Name</param>
    /// <param name="mandatory">Mandatory attribute.</param>
	public DA_WYE_angRef(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)  : base(parentNode, fc, name, mandatory) 
	{
		// Each entry's three numeric arguments equal its position, 0 to 10, so list order is code
		// order: Va to Vc, Aa to Ac, Vab to Vca, then Vother and Aother. New entries belong at the
		// end, because inserting one would renumber every entry after it.
		ListValues = new List<EnumDescriptor>()
		{
			new EnumDescriptor(0, 0, 0, "Va", "Va"),
			new EnumDescriptor(1, 1, 1, "Vb", "Vb"),
			new EnumDescriptor(2, 2, 2, "Vc", "Vc"),
			new EnumDescriptor(3, 3, 3, "Aa", "Aa"),
			new EnumDescriptor(4, 4, 4, "Ab", "Ab"),
			new EnumDescriptor(5, 5, 5, "Ac", "Ac"),
			new EnumDescriptor(6, 6, 6, "Vab", "Vab"),
			new EnumDescriptor(7, 7, 7, "Vbc", "Vbc"),
			new EnumDescriptor(8, 8, 8, "Vca", "Vca"),
			new EnumDescriptor(9, 9, 9, "Vother", "Vother"),
			new EnumDescriptor(10, 10, 10, "Aother", "Aother"),
		};
	}
  }
}
