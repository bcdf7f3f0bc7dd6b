/*
 * Option sets for the ENKM v2 configuration view model: polling devices and protocols, channel
 * interface and port choices, parameter and group types, frame numbers, socket role and AET
 * models. Several members carry localized or fixed description text for display.
 */
using EnsCommon;
using System.ComponentModel;

namespace PeldeZa.Devices.Enkm.EnkmV2.ViewModel
{
	#region enkm v 2

	public enum TypePollingProtocolEnum
	{
		None,
		IEC101,
		FT3,
		MODBUS,
		A1800,
		GOOSE,
		IEC104,
	}

	/// <summary>
	/// Ethernet = 0 and None = 1, so a default value selects Ethernet, not None.
	/// </summary>
	public enum ChannelInterfaceEnum
	{
		[Description("Ethernet")] Ethernet,
		[Description("None")] None,
	}

	/// <summary>
	/// IEC_101_104 is 0 and ThroughMode is fixed at 2, so the value 1 has no name.
	/// </summary>
	public enum ChannelProtocolSequenceEnum
	{
		[LocalizableDescription("Iec104", typeof(Properties.Localization))]
		IEC_101_104,

		[LocalizableDescription("ThroughMode", typeof(Properties.Localization))]
		ThroughMode = 2,
	}

	public enum ChannelInterfaceEthernetPortSequenceEnum
	{
		[Description("3G/GPRS")] GPRS,
		[Description("LAN")] LAN,
		/// <summary>
		/// LAN_UDP is another name for LAN (1), so both descriptions belong to one value. Which
		/// name Enum.ToString gives for 1 is not defined.
		/// </summary>
		[Description("LAN (UDP)")] LAN_UDP = LAN,
	}

	/// <summary>
	/// Numbering starts at Ipc3 = 1, so 0 has no member. Later values count up from there: Aet = 6,
	/// Enip = 11, Enkm = 15, A1800 = 17.
	/// </summary>
	public enum TypePollingDeviceEnum
	{
		// устройство ИЦП-3(ECU)
		Ipc3 = 1,

		//устройство ИЦП-17
		Ipc17,

		//устройство ИВ-1202
		Ms1202,

		//устройство Меркурий 230
		Mercury,

		//устройства СЭТ-4ТМ
		Set,

		//устройство АЭТ
		Aet,

		//Модуль дискретного ввода МВД-1220
		Ms1220,

		//Модуль дискретных сигналов МДС-1218
		Ms1218,

		//Модуль аналогового ввода (12 каналов) МИВ-1210
		Ms1210,

		//Модуль вывода аналогового (1200 В) МВА-1201
		Ms1201,
		Enip,
		Enmv,

		//MR-300
		MR300,

		//устройства СЭТ-4ТМ по ModBusIEDPROT
		ModbusIed,
		Enkm,
		TuOrionRTZ,

		// устройства A-1800
		A1800
	}
	
	public enum ParameterTypeEnum
	{
		[LocalizableDescription("Ts", typeof(Properties.Localization))]
		Ts = 0,

		[LocalizableDescription("Ti", typeof(Properties.Localization))]
		Ti = 1,

		[LocalizableDescription("Tu", typeof(Properties.Localization))]
		Tu = 2,

		/// <summary>
		/// Only this member has fixed text instead of a localized resource key, so it reads the
		/// same in every UI language.
		/// </summary>
		[Description("Уставка")]
		Sp = 3,

		/// <summary>
		/// The value 4 is skipped, so All is 5.
		/// </summary>
		[LocalizableDescription("All", typeof(Properties.Localization))]
		All = 5
	}

	public enum GroupsTypeAlgoritmsEnum
	{
		AbsoluteAdaptive = 0,
		RelativeAdaptive = 1,
		LimitAdaptive = 2,
		Periodic = 3,
		Background = 4,
		Command100 = 5,
		Command101 = 6
	}

	public enum GroupTypeEnum
	{
		[LocalizableDescription("Ts", typeof(Properties.Localization))]
		Ts = 0,

		[LocalizableDescription("DiscreteInformation", typeof(Properties.Localization))]
		DiscreteInformation = 1,

		[LocalizableDescription("ScaleValue", typeof(Properties.Localization))]
		ScalableSumm = 2,

		[LocalizableDescription("IntegralValue", typeof(Properties.Localization))]
		IntegrSumm = 3
	}

	/// <summary>
	/// Each value equals the number in its description. Because of the gaps, other numbers cast to
	/// this type have no name.
	/// </summary>
	public enum KadrTypeEnum
	{
		[Description("1")]
		Kadr1 = 1,

		[Description("2")]
		Kadr2 = 2,

		[Description("5")]
		Kadr5 = 5,

		[Description("6")]
		Kadr6 = 6,

		[Description("11")]
		Kadr11 = 11,

		[Description("12")]
		Kadr12 = 12,

		[Description("15")]
		Kadr15 = 15,

		[Description("16")]
		Kadr16 = 16,

		[Description("30")]
		Kadr30 = 30,

		[Description("32")]
		Kadr32 = 32,

		[Description("35")]
		Kadr35 = 35,

		[Description("37")]
		Kadr37 = 37
	}

	public enum SocketStateEnum
	{
		/// <summary>
		/// сервер
		/// </summary>
		[LocalizableDescription("Server", typeof(Properties.Localization))]
		Server = 0,

		/// <summary>
		/// клиент
		/// </summary>
		[LocalizableDescription("Client", typeof(Properties.Localization))]
		Client = 1
	}

	public enum AetModel
	{
		AET100 = 11,
		AET200 = 15,
		AET300 = 26,
		AET400 = 27,
	}

	#endregion
}
