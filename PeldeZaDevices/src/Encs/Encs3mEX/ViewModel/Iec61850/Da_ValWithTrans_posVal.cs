/*
 * Defines a signed integer data attribute that keeps its own value within −64 to 63.
 */
using Belvovex.Common.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
	public class DA_ValWithTrans_posVal : DA_INT8
	{
		private int _intValue;
		public override int IntValue
		{
			get { return _intValue; }
			// Out-of-range input is clamped, not rejected: 100 stores 63, −70 stores −64, and 5
			// stays 5.
			set { _intValue = value > 63 ? 63 : value < -64 ? -64 : value; }
		}

		public DA_ValWithTrans_posVal(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false)
		{
		}

		public DA_ValWithTrans_posVal(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
		{
		}
	}
}
