/*
 * Defines an enumerated data attribute with four fixed direction values: unknown, forward,
 * backward and both.
 */
using System.Collections.Generic;
using Belvovex.Common.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
	public class DA_dirGeneral : DA_ENUMERATED
	{
		public DA_dirGeneral(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false)
		{
		}

		public DA_dirGeneral(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
		{
			// All three numbers equal the list position, 0 to 3. This list adds both as entry 3,
			// which the three-entry DA_dirPhs list does not have.
			ListValues = new List<EnumDescriptor>
			{
				new EnumDescriptor(0, 0, 0, "unknown", "unknown"),
				new EnumDescriptor(1, 1, 1, "forward", "forward"),
				new EnumDescriptor(2, 2, 2, "backward", "backward"),
				new EnumDescriptor(3, 3, 3, "both", "both"),
			};
		}
	}
}
