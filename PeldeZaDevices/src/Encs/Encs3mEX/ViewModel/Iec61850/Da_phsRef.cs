/*
 * Defines an enumerated data attribute whose three fixed values are A, B and C.
 */
using System.Collections.Generic;
using Belvovex.Common.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
	public class DA_phsRef : DA_ENUMERATED
	{
		public DA_phsRef(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false)
		{
		}

		public DA_phsRef(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
		{
			// Each entry uses its list position, 0 to 2, for all three numbers and its letter for
			// both texts.
			ListValues = new List<EnumDescriptor>
			{
				new EnumDescriptor(0, 0, 0, "A", "A"),
				new EnumDescriptor(1, 1, 1, "B", "B"),
				new EnumDescriptor(2, 2, 2, "C", "C"),
			};
		}
	}
}
