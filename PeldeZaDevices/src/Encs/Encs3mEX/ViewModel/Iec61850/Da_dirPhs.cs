/*
 * Defines an enumerated data attribute with three fixed direction values, unknown, forward and
 * backward, numbered 0 to 2 by list position.
 */
using System.Collections.Generic;
using Belvovex.Common.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
	public class DA_dirPhs : DA_ENUMERATED
	{
		public DA_dirPhs(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false)
		{
		}

		/// <summary>
		/// Runs after the base constructor, so its list replaces any ListValues value set there.
		/// </summary>
		public DA_dirPhs(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
		{
			ListValues = new List<EnumDescriptor>
			{
				new EnumDescriptor(0, 0, 0, "unknown", "unknown"),
				new EnumDescriptor(1, 1, 1, "forward", "forward"),
				new EnumDescriptor(2, 2, 2, "backward", "backward"),
			};
		}
	}
}
