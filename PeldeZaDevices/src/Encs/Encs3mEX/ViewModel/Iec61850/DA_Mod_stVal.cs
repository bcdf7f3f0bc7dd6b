using System.Collections.Generic;
using Es.Devices.Common;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
	/// <summary>
	/// class to DA_Mod_stVal 
	/// </summary>
  public class DA_Mod_stVal : DA_INT32
  {
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="parentNode">Parent node.</param>
    /// <param name="fc">Functional constraint.</param>
    /// <param name="name">Name</param>
    public DA_Mod_stVal(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false) { }

    /// <summary>
    /// Constructoe.
    /// </summary>
    /// <param name="parentNode">Parent node.</param>
    /// <param name="fc">Functional constraint.</param>
    /// <param name="name">Name</param>
    /// <param name="mandatory">Mandatory attribute.</param>
	public DA_Mod_stVal(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)  : base(parentNode, fc, name, mandatory) 
	{
		// Unlike the other lists here, the second and third arguments run 1 to 5, one above the first.
		// IEC 61850 numbers Mod and Beh as on 1, blocked 2, test 3, test/blocked 4 and off 5. This
		// type derives from DA_INT32, not DA_ENUMERATED.
		ListValues = new List<EnumDescriptor>()
		{
			new EnumDescriptor(0, 1, 1, "ON", "ON"),
			new EnumDescriptor(1, 2, 2, "BLOCKED", "BLOCKED"),
			new EnumDescriptor(2, 3, 3, "TEST", "TEST"),
			new EnumDescriptor(3, 4, 4, "TEST/BLOCKED", "TEST/BLOCKED"),
			new EnumDescriptor(4, 5, 5, "OFF", "OFF"),
		};
	}
  }
}
