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
	}
}
