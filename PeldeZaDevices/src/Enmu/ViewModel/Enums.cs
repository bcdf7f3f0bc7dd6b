/*
 * Declares the enumerations the device view models choose from: polled device and protocol kinds,
 * Modbus register orders, parameter, group and Tu types, polling algorithms, network and socket
 * modes, time sources, internal logic and delay kinds, frame numbers and LAN ports. Several
 * members carry a Description or a LocalizableDescription attribute; the latter names a key in the
 * Localization resources. Most of these enums rely on implicit numbering from zero, so reordering
 * members changes their numeric values.
 */
using PeldeZa.Devices.Enmu.ViewModel.Iec61850;
using PeldeZa.Encs.Common;
using PeldeZa.Extensions;
using PeldeZa.Properties;
using EnsCommon;
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
namespace PeldeZa.Devices.Enmu.ViewModel
{
	/// <summary>
	/// Members are numbered implicitly from 0 in declaration order, so Iec101Ied is 0 and inserting
	/// a member anywhere shifts the value of every member after it.
	/// </summary>
	public enum TypePollingDeviceEnum
	{
		Iec101Ied,
		Ipc3,
		Ipc17,
		Ms1202,
		Mercury,
		Set,
		Aet,
		Ms1220,
		Ms1218,
		Ms1210,
		Ms1201,
		Enip,
		Enmv,
		ModbusIed,
		A1800,
		Goose,
		Bzp0203,
		Bzp01,
		AbbEkip,
		GrandElectro,
		Iec103Ied,
		Sirius,
		Sepam,
		Bmrz,
		SumInternal,
		Ce6850m,
		InternalDevice,
		InternalDIDevice,
		LogicDO,
		/// <summary>Types of other device generations that the version parsers still test for;
		/// no device of this family has them.</summary>
		Iec104,
		Enmu03_3,
		ESB,
		AdamIdmDevice
	}
	/// <summary>
	/// None is 0, so an unset or defaulted field of this type reads as None.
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
		CE850M
	}

    /// <summary>
    /// order21 is 0 and so the default value; each Description holds the member's digits joined by
    /// a dash.
    /// </summary>
    public enum ModbusDeviceRegisterOrderTiEnum
    {
        [Description("2-1")]
        order21,
        [Description("1-2")]
        order12,
    }
    /// <summary>
    /// order4321 is 0 and the default; each Description repeats the member's digits with dashes, so
    /// order3412 is described as 3-4-1-2.
    /// </summary>
    public enum ModbusDeviceDoubleRegisterOrderTiEnum
    {
        [Description("4-3-2-1")]
        order4321,
        [Description("2-1-4-3")]
        order2143,
        [Description("3-4-1-2")]
        order3412,
        [Description("1-2-3-4")]
        order1234,
    }


    /// <summary>
    /// Member names and description keys differ for Sp (SetPoint) and TsOprosa (TsState).
    /// </summary>
    public enum ParameterTypeEnum
	{
		[LocalizableDescription("Ts", typeof(Localization))]
		Ts,
		[LocalizableDescription("Ti", typeof(Localization))]
		Ti,
		[LocalizableDescription("Tu", typeof(Localization))]
		Tu,
		[LocalizableDescription("SetPoint", typeof(Localization))]
		Sp,
		[LocalizableDescription("TsState", typeof(Localization))]
		TsOprosa,
		[LocalizableDescription("All", typeof(Localization))]
		All
	}

    /// <summary>
    /// Both members use the same key Tu, so their descriptions resolve to the same text and only
    /// the enum value tells them apart.
    /// </summary>
    public enum ParameterTuType
    {
        [LocalizableDescription("Tu", typeof(Localization))]
        Single,
        [LocalizableDescription("Tu", typeof(Localization))]
        Double,
    }
	public enum GroupsTypeAlgoritms
	{
		Adaptive,
		Periodic,
		Background,
		Command100,
		Command101
	}

	public enum GroupTypeEnum
	{
		[LocalizableDescription("Ts", typeof(Localization))]
		Ts,
		[LocalizableDescription("DoublePointInd", typeof(Localization))]
		DoubleTs,
		[LocalizableDescription("DiscreteInformation", typeof(Localization))]
		DiscreteInformation,
		[LocalizableDescription("ScaleValue", typeof(Localization))]
		ScalableSumm,
		[LocalizableDescription("IntegralValue", typeof(Localization))]
		IntegrSumm,
		[LocalizableDescription("Bitstring32", typeof(Localization))]
		Bitstring32,
    }

    public enum NetWorkModeEnum
    {
        TwoLan,
        Switch,
        Prp
    }

    public enum SocketStateEnum
	{
		[LocalizableDescription("Server", typeof(Localization))]
		Server,
		[LocalizableDescription("Client", typeof(Localization))]
		Client
	}

	public enum TimeSourceEnum
	{
		[LocalizableDescription("Iec101Or104", typeof(Localization))]
		IEC101_104,
		[LocalizableDescription("GNSS", typeof(Localization))]
		GPS
	}

	public enum SumInternalDeviceParameterAddressTsType
	{
		Logical,
		Delay
	}

	public enum SumInternalDeviceParameterAddressLogicalType
	{
		OR,
		AND,
		XOR,
		CMP,
		RsTrigger
	}

	public enum SumInternalDeviceParameterAddressDelayType
	{
		fixedImpulse,
		minimalImpulse,
		prolongImpulse,
		delayBy,
		releaseInput
	}

	/// <summary>
	/// Each member is set to the number in its name and Description, so casting a frame number
	/// gives a named member only for the listed values; 2, 4 or 16 to 29, for example, have none.
	/// </summary>
	public enum KadrType
	{
		[Description("1")]
		Kadr1 = 1,
		[Description("3")]
		Kadr3 = 3,
		[Description("5")]
		Kadr5 = 5,
		[Description("7")]
		Kadr7 = 7,
		[Description("9")]
		Kadr9 = 9,
		[Description("11")]
		Kadr11 = 11,
		[Description("13")]
		Kadr13 = 13,
		[Description("15")]
		Kadr15 = 15,
		[Description("30")]
		Kadr30 = 30,
		[Description("31")]
		Kadr31 = 31,
		[Description("32")]
		Kadr32 = 32,
		[Description("33")]
		Kadr33 = 33,
		[Description("34")]
		Kadr34 = 34,
		[Description("35")]
		Kadr35 = 35,
		[Description("36")]
		Kadr36 = 36,
		[Description("37")]
		Kadr37 = 37
	}
	/// <summary>
	/// Lan3 is 3, not 2, so the values skip 2 and casting 2 yields an unnamed value; the
	/// Description holds the port label.
	/// </summary>
	public enum LanPortEnum
	{
        [Description("LAN-A2")]
        Lan1 = 0,
        [Description("LAN-B2")]
        Lan2 = 1,
        [Description("LAN-2")]
        Lan3 = 3
    }
}
