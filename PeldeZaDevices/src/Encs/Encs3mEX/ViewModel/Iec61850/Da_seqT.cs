/*
 * Defines an enumerated data attribute with two fixed values, pos-neg-zero and dir-quad-zero.
 */
using System.Collections.Generic;
using Belvovex.Common.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
	public class DA_seqT : DA_ENUMERATED
	{
		public DA_seqT(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false)
		{
		}

		public DA_seqT(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
		{
			// Each entry is numbered by its list position, 0 and 1, in all three numeric slots.
			ListValues = new List<EnumDescriptor>
			{
				new EnumDescriptor(0, 0, 0, "pos-neg-zero", "pos-neg-zero"),
				new EnumDescriptor(1, 1, 1, "dir-quad-zero", "dir-quad-zero"),
			};
		}
	}
}
