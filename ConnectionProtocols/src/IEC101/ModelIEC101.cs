namespace Connection.Protocols.IEC101
{
	public interface IAsduProtocol
	{
		void SendAsdu(Asdu asdu);
		void GetUserData();
	}

	/// <summary>
	/// Byte-sized kinds of IEC 101 reply. None is the zero default and Unknown the fallback.
	/// </summary>
	public enum IEC101ReceivedType: byte
	{
		None,
		TimeReceived,
		TimeSynchSuccess,
		TimeSynchError,
		RequestDataAllow,
		RequestDataReject,
		DataNotAvailable,
		EnergoServiceData,
		MeaseredValues,
		TuCommand,
		SpCommand,
		Unknown,
		BrameNiaData = EnergoServiceData,
		// 002's name for the reply to a device command (it carries the Asdu).
		DTC7 = EnergoServiceData
	}
}
