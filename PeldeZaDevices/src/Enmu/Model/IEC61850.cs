namespace PeldeZa.Devices.Enmu.Model
{
	/// <summary>
	/// Values are explicit 0–4, so the numbers fix each member regardless of order.
	/// </summary>
	public enum IdExternalParameter
	{
		idExtDi_Sqt = 0,
		idExtDi_SPS = 1,
		idExtDi_DPC = 2,
		idExtAi_fqt = 3,
		idExtAi_iqt = 4
	}

	public enum TIec61850ModelCDC_NodeTypeEnum
	{
		DO = 0,
		DA = 1,
		/// <summary>A CDC node is a data object: the same code as DO.</summary>
		CDC = DO,
	}

	/// <summary>
	/// Node kinds of the V03 heap writer: a value node is a data object whose value index is
	/// written (SPCSO, DPCSO).
	/// </summary>
	public static class TIec61850ModelCDC_Type
	{
		public const TIec61850ModelCDC_NodeTypeEnum TYPE_VAL = TIec61850ModelCDC_NodeTypeEnum.DO;
	}

	/// <summary>
	/// LN type codes that the heap readers test; the same numbers as EnmuConstants.CTypeLN_V02.
	/// </summary>
	public enum TIec_LN_Type : byte
	{
		_LPHD = EnmuConstants.CTypeLN_V02.LPHD,
		_LLN0 = EnmuConstants.CTypeLN_V02.LLN0,
		_CSWI = EnmuConstants.CTypeLN_V02.CSWI,
		_GGIO = EnmuConstants.CTypeLN_V02.GGIO,
	}

	/// <summary>
	/// Device type codes of the device heading (Theading_device.type_device) that the serializer
	/// gives their own layout; the same numbers as TypePollingDeviceEnum.
	/// </summary>
	public enum DeviceType : byte
	{
		GooseSubscriber = 15,
		Iec103Master = 20,
		SummUstroystv = 24,
	}
}
