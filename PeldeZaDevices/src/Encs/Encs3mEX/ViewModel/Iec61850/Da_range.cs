/*
 * Defines an enumerated data attribute with five fixed level values: normal, high, low, high-high
 * and low-low.
 */
using System.Collections.Generic;
using Belvovex.Common.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
	public class DA_range : DA_ENUMERATED
	{
		public DA_range(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false)
		{
		}

		public DA_range(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
		{
			// The numbers match the list position, 0 to 4, in all three slots, so high is 1 and
			// low-low is 4.
			ListValues = new List<EnumDescriptor>
			{
				new EnumDescriptor(0, 0, 0, "normal", "normal"),
				new EnumDescriptor(1, 1, 1, "high", "high"),
				new EnumDescriptor(2, 2, 2, "low", "low"),
				new EnumDescriptor(3, 3, 3, "high-high", "high-high"),
				new EnumDescriptor(4, 4, 4, "low-low", "low-low"),
			};
		}
	}
}
