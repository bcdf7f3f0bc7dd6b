/*
 * Display option sets for ENMU channels, parity, protocols and TIT group formats, plus model codes
 * for ABB Ekip and AET devices. Most members carry the text shown for them.
 */
using System.ComponentModel;
using EnsCommon;

namespace PeldeZa.Devices.Enmu.ViewModel
{
	#region common

	/// <summary>
	/// None is 2, so a default value selects Ethernet.
	/// </summary>
	public enum ChannelInterfaceEnum
	{
		[Description("Ethernet")] Ethernet,
		[Description("Uart")] Uart,
		[Description("None")] None,
	}

	public enum DeviceParityEnum
	{
		[Description("None")] None,
		[Description("Even")] Even,
		[Description("Odd")] Odd
	}

	/// <summary>
	/// The UDP variants follow the plain ones in the same port order, so each is its base port plus
	/// 3: LAN1 = 0 gives LAN1_UDP = 3.
	/// </summary>
	public enum ChannelInterfaceEthernetPortSequenceEnum
	{
		[Description("LAN-A2")] LAN1,
		[Description("LAN-B2")] LAN2,
		[Description("LAN-2")] LAN3,
		[Description("LAN-A2 (UDP)")] LAN1_UDP,
		[Description("LAN-B2 (UDP)")] LAN2_UDP,
		[Description("LAN-2 (UDP)")] LAN3_UDP,
	}

	/// <summary>
	/// Modbus takes 1 implicitly, so together with ThroughMode = 2 the values run from 0 to 5
	/// without a gap.
	/// </summary>
	public enum ChannelProtocolSequenceEnum
	{
		[LocalizableDescription("Iec101Iec104", typeof(Properties.Localization))]
		IEC_101_104,

		[Description("Modbus, TcpModbus")] Modbus,

		[LocalizableDescription("ThroughMode", typeof(Properties.Localization))]
		ThroughMode = 2,

		[LocalizableDescription("Iec104Master", typeof(Properties.Localization))]
		Iec_104_Master = 3,

		[Description("TCP Modbus Master")] TcpModbus_Master = 4,
		[Description("IEC61850 (MMS)")] Iec_61850_MMS = 5,
	}

	public enum GroupTitTypeEnum
	{
		[Description("short")]
		tit_short = 0,

		[Description("long")]
		tit_long = 1,

		[Description("float")]
		tit_float = 2
	}

	#endregion common

	#region Abb Ekip

	public enum AbbEkipModel
	{
		EMAX2 = 1,
		EMAX2_2_withControl = 2,
		EMAX2_2 = 3,
		TMAX_XT = 4,
		TMAX_T5 = 5,
	}

	#endregion Abb Ekip

	#region AET

	public enum AetModel
	{
		AET100 = 11,
		AET200 = 15,
		AET300 = 26,
		AET400 = 27,
	}

	#endregion AET
}
