using System.ComponentModel;
using EnsCommon;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
	#region Encs3m V2

	/// <summary>
	/// Values are implicit and follow declaration order (Iec101Ied = 0, Ipc3 = 1, Dnp3 last). New
	/// members go at the end, because inserting or reordering renumbers every member after that
	/// point.
	/// </summary>
	public enum TypePollingDeviceEnum
	{
		/// <summary>
		/// свой протокол ИЭД по IEC-101
		/// </summary>
		Iec101Ied,

		/// <summary>
		/// устройство ИЦП-3 (ECU)
		/// </summary>
		Ipc3,

		/// <summary>
		/// устройство ИЦП-17
		/// </summary>
		Ipc17,

		/// <summary>
		/// устройство ИВ-1202
		/// </summary>
		Ms1202,

		/// <summary>
		/// устройство Меркурий 230
		/// </summary>
		Mercury,

		/// <summary>
		/// устройства СЭТ-4ТМ
		/// </summary>
		Set,

		/// <summary>
		/// устройство АЭТ
		/// </summary>
		Aet,

		/// <summary>
		/// Модуль дискретного ввода МВД-1220
		/// </summary>
		Ms1220,

		/// <summary>
		/// Модуль дискретных сигналов МДС-1218
		/// </summary>
		Ms1218,

		/// <summary>
		/// Модуль аналогового ввода (12 каналов) МИВ-1210
		/// </summary>
		Ms1210,

		/// <summary>
		/// Модуль вывода аналогового (1200 В) МВА-1201
		/// </summary>
		Ms1201,

		Enip,
		Enmv,

		/// <summary>
		/// устройства СЭТ-4ТМ по ModBusIEDPROT
		/// </summary>
		ModbusIed,

		/// <summary>
		/// устройства A-1800
		/// </summary>
		A1800,

		Avr,

		/// <summary>
		/// GOOSE интерфейс
		/// </summary>
		Goose,

		/// <summary>
		/// устройства Блок защиты присоединений БЗП-02.03 и БЗП-02.04
		/// </summary>
		Bzp0203,

		/// <summary>
		/// устройства Блок защиты присоединений БЗП-01
		/// </summary>
		Bzp01,

		/// <summary>
		/// устройство ABB Ekip
		/// </summary>
		AbbEkip,

		/// <summary>
		/// устройство ГрандЭлектро
		/// </summary>
		GrandElectro,

		/// <summary>
		/// свой протокол по iec103
		/// </summary>
		Iec103Ied,

		/// <summary>
		/// устройство Сириус-2
		/// </summary>
		Sirius,

		/// <summary>
		/// устройство Sepam
		/// </summary>
		Sepam,

		/// <summary>
		/// устройство УЗОА и УЗОТ
		/// </summary>
		Bmrz,

		/// <summary>
		/// поиск данных в внутренних DI AI 
		/// </summary>
		SumInternal,

		/// <summary>
		/// устройство БЭМП
		/// </summary>
		Ce6850m,

		/// <summary>
		/// устройство ТЧХ-54
		/// </summary>
		TCH54,

		/// <summary>
		/// устройство Т-54
		/// </summary>
		T54,

		Orion_PT3_3,
		Mercury20X,
		Iec61850,
		Altey,

		/// <summary>
		/// DO логика
		/// </summary>
		LogicDO,

		/// <summary>
		/// A.5.4 Устройство БЭМН
		/// </summary>
		SyredorDevice,

		/// <summary>
		/// A.5.5 Устройство Micom
		/// </summary>
		Micom,

		/// <summary>
		/// Ключ - кнопка
		/// </summary>
		KeyDO,

		/// <summary>
		/// GOOSE интерфейс по настройкам CE30х
		/// </summary>
		Ce30x,

		/// <summary>
		/// SNMP-устройства
		/// </summary>
		Snmp,

		/// <summary>
		/// MODBUS-устройства (новая редакция)
		/// </summary>
		ModbusNew,

		/// <summary>
		/// SPA-Bus-устройства
		/// </summary>
		SpaBus,

		/// <summary>
		/// Snaider NSX
		/// </summary>
		SnaiderNSX,

		/// <summary>
		/// SPODES-устройства
		/// </summary>
		Spodes,

		/// <summary>
		/// Устройство Миртек
		/// </summary>
		Mirtek,

		/// <summary>
		/// устройства СЭТ-3
		/// </summary>
		Set3,

		/// <summary>
		/// DNP3-устройства
		/// </summary>
		Dnp3,

		/// <summary>
		/// Types that other versions' code names and this firmware list does not offer (no
		/// descriptor, so no device is created with them), and None for a device of no type.
		/// </summary>
		None,
		Ecs,
		EncsDevice,
		Mas104Ca,
		MVE100_1,
		MVE100_2,
		DigitalUzp,
		DiscretUzp,
		Iec101CtrlSLave,
		IedPollingUdpIec101FullDescription,

		/// <summary>
		/// Earlier names of the IEC 101 and Modbus polled devices.
		/// </summary>
		Iec101 = Iec101Ied,
		ModbusRtu = ModbusIed
	}

	/// <summary>
	/// Same positional numbering: None = 0, IEC101 = 1, DNP3 = 14. None through IEC104 carry the
	/// same numbers as the EnkmV2 protocol list, but the two are separate types.
	/// </summary>
	public enum TypePollingProtocolEnum
	{
		None,
		IEC101,
		FT3,
		MODBUS,
		A1800,
		GOOSE,
		IEC104,
		IEC103,
		CE850M,
		IEC61850,
		SNMP,

		SPABus,
		SPODES,
		Mirtek,
		DNP3
	}

	/// <summary>
	/// IEC101_104 = 0 and GPS = 1 by position. The displayed text comes from the localization keys,
	/// not from the member names.
	/// </summary>
	public enum TimeSourceEnum
	{
		[LocalizableDescription("Iec101Or104", typeof(Properties.Localization))]
		IEC101_104,

		[LocalizableDescription("GnssGtModule", typeof(Properties.Localization))]
		GPS,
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

	/// <summary>
	/// Values are zero-based while the labels count from one, so LAN1 = 0 is shown as "LAN-1".
	/// </summary>
	public enum LanPortEnum
	{
		[Description("LAN-1")] LAN1 = 0,
		[Description("LAN-2")] LAN2 = 1
	}

	/// <summary>
	/// Each value equals its displayed number, with a gap from 15 to 30. No member holds 0, the
	/// value default(KadrTypeEnum) gives.
	/// </summary>
	public enum KadrTypeEnum
	{
		[Description("1")] Kadr1 = 1,
		[Description("3")] Kadr3 = 3,
		[Description("5")] Kadr5 = 5,
		[Description("7")] Kadr7 = 7,
		[Description("9")] Kadr9 = 9,
		[Description("11")] Kadr11 = 11,
		[Description("13")] Kadr13 = 13,
		[Description("15")] Kadr15 = 15,
		[Description("30")] Kadr30 = 30,
		[Description("31")] Kadr31 = 31,
		[Description("32")] Kadr32 = 32,
		[Description("33")] Kadr33 = 33,
		[Description("34")] Kadr34 = 34,
		[Description("35")] Kadr35 = 35,
		[Description("36")] Kadr36 = 36,
		[Description("37")] Kadr37 = 37,
	}

	/// <summary>
	/// Both members use the same "Tu" key, so Single and Double show identical text.
	/// </summary>
	public enum ParameterTuType
	{
		[LocalizableDescription("Tu", typeof(Properties.Localization))]
		Single = 0,

		[LocalizableDescription("Tu", typeof(Properties.Localization))]
		Double = 1
	}

	/// <summary>
	/// All stays fixed at 5 after TsOprosa = 4. The EnkmV2 list has no member for 4 but keeps All
	/// at 5.
	/// </summary>
	public enum ParameterTypeEnum
	{
		[LocalizableDescription("Ts", typeof(Properties.Localization))]
		Ts = 0,

		[LocalizableDescription("Ti", typeof(Properties.Localization))]
		Ti = 1,

		[LocalizableDescription("Tu", typeof(Properties.Localization))]
		Tu = 2,

		[LocalizableDescription("SetPoint", typeof(Properties.Localization))]
		Sp = 3,

		[LocalizableDescription("TsState", typeof(Properties.Localization))]
		TsOprosa = 4,

		[LocalizableDescription("All", typeof(Properties.Localization))]
		All = 5,

		/// <summary>
		/// External discrete input of a GOOSE subscriber, and a parameter of no known type.
		/// </summary>
		ExternalDi = 6,
		Unknown = 7
	}

	/// <summary>
	/// порядок регистров АВ-телеинформации
	/// </summary>
	public enum ModbusDeviceRegisterOrderTiEnum
	{
		/// <summary>
		/// Zero is the 2-1 order, so a value never set reads as that order.
		/// </summary>
		[Description("2-1")] order21 = 0,
		[Description("1-2")] order12 = 1,
	}

	public enum ModbusDeviceDoubleRegisterOrderTiEnum
	{
		/// <summary>
		/// Zero is the 4-3-2-1 order, so a value never set reads as that order.
		/// </summary>
		[Description("4-3-2-1")] order4321 = 0,
		[Description("2-1-4-3")] order2143 = 1,
		[Description("3-4-1-2")] order3412 = 2,
		[Description("1-2-3-4")] order1234 = 3
	}

	public enum SpaBusRequestTypeEnum
	{
		Ts = 0,
		DoubleTs = 1,
		Ti = 2
	}

	public enum ModbusNewRequestTypeEnum
	{
		Ts = 0,
		Ti = 1,
	}

	public enum SumInternalDeviceParameterAddressTsType
	{
		Logical = 0,
		Delay = 1,
	}

	public enum SumInternalDeviceParameterAddressLogicalType
	{
		OR = 0,
		AND = 1,
		XOR = 2,
		CMP = 3,
		RsTrigger = 4,
		DoubleDi = 5
	}

	public enum SumInternalDeviceParameterAddressDelayType
	{
		fixedImpulse = 0,
		minimalImpulse = 1,
		prolongImpulse = 2,
		delayBy = 3,
		releaseInput = 4
	}

	#endregion
}
