/*
 * Defines an enumerated data attribute with three fixed values, V, A and other, in a list built
 * fresh for each instance.
 */
using System.Collections.Generic;
using Belvovex.Common.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
	public class DA_CMV_angRef : DA_ENUMERATED
	{
		public DA_CMV_angRef(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false)
		{
		}

		public DA_CMV_angRef(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
		{
			// In each entry, all three numbers equal the list position, 0 to 2, and both texts are
			// the same.
			ListValues = new List<EnumDescriptor>()
			{
				new EnumDescriptor(0, 0, 0, "V", "V"),
				new EnumDescriptor(1, 1, 1, "A", "A"),
				new EnumDescriptor(2, 2, 2, "other", "other"),
			};
		}
	}
}
