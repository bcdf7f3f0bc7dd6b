using System.Collections.Generic;
using Belvovex.Common.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
	public class DA_DEL_angRef : DA_ENUMERATED
	{
		public DA_DEL_angRef(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false)
		{
		}

		public DA_DEL_angRef(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
		{
			// Each entry repeats its list position, 0 to 10, in all three numbers and uses the
			// same text twice. An entry inserted mid-list would need every later literal
			// renumbered by hand to keep that match, because nothing computes the numbers.
			ListValues = new List<EnumDescriptor>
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
