using System.Collections.Generic;
using Es.Devices.Common;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
	/// <summary>
	/// class to DA_hvRef 
	/// </summary>
  public class DA_hvRef : DA_ENUMERATED
  {
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="parentNode">Parent node.</param>
    /// <param name="fc">Functional constraint.</param>
    /// <param name="name">Name</param>
    public DA_hvRef(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false) { }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="parentNode">Parent node.</param>
    /// <param name="fc">Functional constraint.</param>
    /// <param name="name">Name</param>
    /// <param name="mandatory">Mandatory attribute.</param>
	public DA_hvRef(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)  : base(parentNode, fc, name, mandatory) 
	{
		// All three numeric arguments carry the same index, 0 to 2, in the order fundamental, rms,
		// absolute. Inserting an entry in the middle would shift every later code.
		ListValues = new List<EnumDescriptor>()
		{
			new EnumDescriptor(0, 0, 0, "fundamental", "fundamental"),
			new EnumDescriptor(1, 1, 1, "rms", "rms"),
			new EnumDescriptor(2, 2, 2, "absolute", "absolute"),
		};
	}
  }
}
