/*
 * Enumerated value sets for IEC 61850 data attributes and model-tree nodes, as named and numbered
 * in this configurator. Enums without explicit numbers count from 0. The DA_ENS_ enums,
 * DA_Mod_stVal, SIUnit, setCharact and ModeEnum start at 1, so default(T), which is 0, is none of
 * their named members.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
	#region Enumerated values

	/// <summary>
	/// False = 0 and True = 1, so a bool stored as 0 or 1 maps onto this type by a plain cast.
	/// </summary>
	public enum DA_BOOLEAN_Value_Enum
	{ // 166,1
		False,
		True
	}

	public enum DA_CMV_angRef_Value_Enum
	{ // 232,16
		V,
		A,
		other
	}

	/// <summary>
	/// reserved takes 0, so each month's value is its calendar number: January = 1, December = 12.
	/// </summary>
	public enum DA_CalendarTime_month_Value_Enum
	{ // 240,9
		reserved,
		January,
		February,
		March,
		April,
		May,
		June,
		July,
		August,
		September,
		October,
		November,
		December
	}

	public enum DA_CalendarTime_occPer_Value_Enum
	{ // 240,11
		Hour,
		Day,
		Week,
		Month,
		Year
	}

	public enum DA_CalendarTime_occType_Value_Enum
	{ // 240,12
		Time,
		WeekDay,
		WeekOfYear,
		DayOfMonth,
		DayOfYear
	}

	/// <summary>
	/// reserved takes 0, so the days run Monday = 1 through Sunday = 7.
	/// </summary>
	public enum DA_CalendarTime_weekDay_Value_Enum
	{ // 240,13
		reserved,
		Monday,
		Tuesday,
		Wednesday,
		Thursday,
		Friday,
		Saturday,
		Sunday
	}

	/// <summary>
	/// Implicit values run from status_only = 0 to sbo_with_enhanced_security = 4.
	/// </summary>
	public enum DA_CtlModels_Value_Enum
	{ // 268,1
		status_only,
		direct_with_normal_security,
		sbo_with_normal_security,
		direct_with_enhanced_security,
		sbo_with_enhanced_security
	}

	/// <summary>
	/// Same members in the same order as DA_WYE_angRef_Value_Enum, so values match name by name: Va
	/// = 0, Aother = 10.
	/// </summary>
	public enum DA_DEL_angRef_Value_Enum
	{ // 230,1
		Va,
		Vb,
		Vc,
		Aa,
		Ab,
		Ac,
		Vab,
		Vbc,
		Vca,
		Vother,
		Aother,
	}

	/// <summary>
	/// This and the following DA_ENS_ enums number from 1, so a field left at its default of 0
	/// holds no named state.
	/// </summary>
	public enum DA_ENS_AdjSt_Enum
	{ // 301,12
		Completed = 1,
		Cancelled = 2,
		New_adjustments = 3,
		Under_way = 4
	}

	public enum DA_ENS_AutoRecSt_Enum
	{ // 301,13
		Ready = 1,
		In_progress = 2,
		Successful = 3,
		Waiting_for_trip = 4,
		Trip_issued_by_protection = 5,
		Fault_disappeared = 6,
		Wait_to_complete = 7,
		Circuit_breaker_closed = 8,
		Cycle_unsuccessful = 9,
		Unsuccessful = 10,
		Aborted = 11,
	}

	public enum DA_ENS_Beh_Enum
	{ // 301,16
		on = 1,
		blocked = 2,
		test = 3,
		test_blocked = 4,
		off = 5,
	}

	public enum DA_ENS_CBOpCap_Enum
	{ // 305,15
		None = 1,
		Open = 2,
		Close_Open = 3,
		Open_Close_Open = 4,
		Close_Open_Close_Open = 5,
		Open_Close_Open_Close_Open = 6,
		more = 7
	}

	public enum DA_ENS_EEHealth_Enum
	{ // 305,17
		Ok = 1,
		Warning = 2,
		Alarm = 3,
	}

	public enum DA_ENS_GnSt_Enum
	{ // 306,8
		Stopped = 1,
		Stopping = 2,
		Started = 3,
		Starting = 4,
		Disabled = 5
	}

	public enum DA_ENS_Health_Enum
	{ // 306,10
		Ok = 1,
		Warning = 2,
		Alarm = 3
	}

	public enum DA_ENS_Mod_Enum
	{ // 315,8
		on = 1,
		blocked = 2,
		test = 3,
		test_blocked = 4,
		off = 5
	}

	public enum DA_ENS_POWCap_Enum
	{ // 316,1
		None = 1,
		Close = 2,
		Open = 3,
		Close_and_Open = 4
	}

	public enum DA_ENS_PhyHealth_Enum
	{ // 316,7
		Ok = 1,
		Warning = 2,
		Alarm = 3
	}

	public enum DA_ENS_SwOpCap_Enum
	{ // 321,13
		None = 1,
		Open = 2,
		Close = 3,
		Open_and_Close = 4,
	}

	public enum DA_ENS_SwTyp_Enum
	{ // 321,15
		Load_Break_Switch = 1,
		Disconnector = 2,
		Earthing_Switch = 3,
		High_Speed_Earthing_Switch = 4,
	}

	public enum DA_ENС_Mod_Enum
	{ // 315,8
		on = 1,
		blocked = 2,
		test = 3,
		test_blocked = 4,
		off = 5
	}

	/// <summary>
	/// Same numbers as ModeEnum and DA_ENS_Mod_Enum (ON or on = 1 through OFF or off = 5), so a
	/// value can pass between them by cast.
	/// </summary>
	public enum DA_Mod_stVal_Value_Enum
	{ // 315,10
		ON = 1,
		BLOCKED = 2,
		TEST = 3,
		TESTorBLOCKED = 4,
		OFF = 5
	}

	/// <summary>
	/// Implicit values run from not_supported = 0 to process = 8.
	/// </summary>
	public enum DA_Originator_orCat_Value_Enum
	{ // 324,14
		not_supported,
		bay_control,
		station_control,
		remote_control,
		automatic_bay,
		automatic_station,
		automatic_remote,
		maintenance,
		process,
	}

	public enum DA_PulseConfig_cmdQual_Enum
	{ // 342,3
		pulse = 0,
		persistent = 1,
	}

	public enum DA_SboClasses_Enum
	{ // 353,8
		operate_once = 0,
		operate_many = 1,
	}

	/// <summary>
	/// None is set to 1 and the rest count up from it: Length = 2, Time = 4, Percentage_per_second
	/// = 77.
	/// </summary>
	public enum DA_Unit_SIUnit_Enum
	{ // 366,5
		None = 1,
		Length,
		Mass,
		Time,
		Current,
		Temperature,
		Amount_of_substance,
		Luminous_intensity,
		Plane_angle_deg,
		Plane_angle_rad,
		Solid_angle,
		Absorbed_dose,
		Activity,
		Relative_temperature,
		Dose_equivalent,
		Electric_capacitance,
		Electric_charge,
		Electric_conductance,
		Electric_inductance,
		Electric_potential,
		Electric_resistance,
		Energy,
		Force,
		Frequency,
		Illuminance,
		Luminous_flux,
		Magnetic_flux_weber,
		Magnetic_flux_density,
		Power,
		Pressure,
		Area,
		Volume,
		Velocity,
		Acceleration,
		Volumetric_flow_rate,
		Fuel_efficiency,
		Moment_of_mass,
		Density,
		Viscosity,
		Thermal_conductivity,
		Heat_capacity,
		Concentration,
		Rotational_speed,
		Angular_velocity,
		Insolation,
		Insolation_energy,
		Electric_conductivity,
		Temperature_change_rate,
		Pressure_change_rate,
		Specific_heat,
		Apparent_power,
		Real_power,
		Reactive_power,
		Phase_angle,
		Power_factor,
		Volt_seconds,
		Volts_squared,
		Amp_seconds,
		Amps_squared,
		Amps_squared_time,
		Apparent_energy,
		Real_energy,
		Reactive_energy,
		Magnetic_flux,
		Rate_of_change_of_frequency,
		Number_of_characters,
		Baud,
		Turbine_inertia,
		Sound_pressure_level,
		Heat_rate,
		Ramp_rate,
		Flow_rate,
		Power_level,
		Time_hour,
		Time_Minute,
		Electric_resistance_per_length,
		Percentage_per_second,
	}

	/// <summary>
	/// No explicit values, so Yocto = 0, None = 10 and Yotta = 20. None sits in the middle, and a
	/// default of 0 is Yocto, not None.
	/// </summary>
	public enum DA_Unit_multiplier_Enum
	{
		Yocto,
		Zepto,
		Atto,
		Femto,
		Pico,
		Nano,
		Micro,
		Milli,
		Centi,
		Deci,
		None,
		Deca,
		Hecto,
		Kilo,
		Mega,
		Giga,
		Tera,
		Petra,
		Exa,
		Zetta,
		Yotta
	}

	public enum DA_WYE_angRef_Value_Enum
	{ // 263,2
		Va,
		Vb,
		Vc,
		Aa,
		Ab,
		Ac,
		Vab,
		Vbc,
		Vca,
		Vother,
		Aother
	}

	public enum DA_dirGeneral_Value_Enum
	{ // 493,1
		unknown,
		forward,
		backward,
		both
	}

	public enum DA_dirPhs_Value_Enum
	{ // 493,2
		unknown,
		forward,
		backward
	}

	public enum DA_hvRef_Value_Enum
	{ // 278,1
		fundamental,
		rms,
		absolute
	}

	public enum DA_phsRef_Value_Enum
	{ // 359,1
		A,
		B,
		C
	}

	public enum DA_range_Value_Enum
	{ // 233,2
		normal,
		high,
		low,
		high_high,
		low_low
	}

	public enum DA_seqT_Value_Enum
	{ // 265,1
		pos_neg_zero,
		dir_quad_zero
	}

	/// <summary>
	/// Counting from AnsiExtremelyInverse = 1 gives IecDefiniteTime = 15 and Reserved = 16.
	/// DefinableCurve1 to DefinableCurve16 take 17 to 32, and VendorSpecificCurve1 to
	/// VendorSpecificCurve16 take 33 to 48.
	/// </summary>
	public enum DA_setCharact_Value_Enum
	{ // 472,1
		AnsiExtremelyInverse = 1,
		AnsiVeryInverse,
		AnsiNormalInverse,
		AnsiModeratelyInverse,
		AnsiDefiniteTime,
		Long_TimeExtremelyInverse,
		Long_TimeVeryInverse,
		Long_TimeInverse,
		IecNormalInverse,
		IecVeryInverse,
		IecInverse,
		IecExtremelyInverse,
		IecShort_TimeInverse,
		IecLong_TimeInverse,
		IecDefiniteTime,
		Reserved,
		DefinableCurve1,
		DefinableCurve2,
		DefinableCurve3,
		DefinableCurve4,
		DefinableCurve5,
		DefinableCurve6,
		DefinableCurve7,
		DefinableCurve8,
		DefinableCurve9,
		DefinableCurve10,
		DefinableCurve11,
		DefinableCurve12,
		DefinableCurve13,
		DefinableCurve14,
		DefinableCurve15,
		DefinableCurve16,
		VendorSpecificCurve1,
		VendorSpecificCurve2,
		VendorSpecificCurve3,
		VendorSpecificCurve4,
		VendorSpecificCurve5,
		VendorSpecificCurve6,
		VendorSpecificCurve7,
		VendorSpecificCurve8,
		VendorSpecificCurve9,
		VendorSpecificCurve10,
		VendorSpecificCurve11,
		VendorSpecificCurve12,
		VendorSpecificCurve13,
		VendorSpecificCurve14,
		VendorSpecificCurve15,
		VendorSpecificCurve16,
	}

	public enum DA_sev_Value_Enum
	{ // 228,1
		unknown,
		critical,
		major,
		minor,
		warning
	}

	/// <summary>
	/// edition1, ed1 and Ed1_0 are three names for 0, and edition_last is a second name for
	/// edition2_0 (1). For such values Enum.ToString and Enum.GetName do not define which name they
	/// return.
	/// </summary>
	public enum EditionEnum
	{
		edition1 = 0,
		ed1 = edition1,
		Ed1_0 = edition1,
		edition2_0 = 1,
		edition_last = edition2_0
	}

	/// <summary>
	/// None = 0 stands for no type; the logical node class names take 1 onward, so LPHD = 1 and
	/// LLN0 = 2.
	/// </summary>
	public enum LogicalNodeType
	{
		None,
		LPHD,
		LLN0,
		PDIF,
		PDIR,
		PDIS,
		PDOP,
		PDUP,
		PFRC,
		PHAR,
		PHIZ,
		PIOC,
		PMRI,
		PMSS,
		POPF,
		PPAM,
		PSCH,
		PSDE,
		PTEF,
		PTOC,
		PTOF,
		PTOV,
		PTRC,
		PTTR,
		PTUC,
		PTUV,
		PUPF,
		PTUF,
		PVOC,
		PVPH,
		PZSU,
		RDRE,
		RADR,
		RBDR,
		RDRS,
		RBRF,
		RDIR,
		RFLO,
		RPSB,
		RREC,
		RSYN,
		CALH,
		CCGR,
		CILO,
		CPOW,
		CSWI,
		GAPC,
		GGIO,
		GSAL,
		IARC,
		IHMI,
		ITCI,
		ITMI,
		ANCR,
		ARCO,
		ATCC,
		AVCO,
		MDIF,
		MHAI,
		MHAN,
		MMTR,
		MMXN,
		MMXU,
		MSQI,
		MSTA,
		SARC,
		SIMG,
		SIML,
		SPDC,
		XCBR,
		XSWI,
		TCTR,
		TVTR,
		YEFN,
		YLTC,
		YPSH,
		YPTR,
		ZAXN,
		ZBAT,
		ZBSH,
		ZCAB,
		ZCAP,
		ZCON,
		ZGEN,
		ZGIL,
		ZLIN,
		ZMOT,
		ZREA,
		ZRRC,
		ZSAR,
		ZTCF,
		ZTCR
	}

	public enum MappingDataTypeEnum
	{
		None,
		BOOLEAN,
		INT8,
		INT16,
		INT24,
		INT32,
		INT64,
		INT128,
		INT8U,
		INT16U,
		INT24U,
		INT32U,
		FLOAT32,
		FLOAT64,
		ENUMERATED,
		CODED_ENUM,
		OCTET_STRING,
		VISIBLE_STRING,
		UNICODE_STRING,
		Currency
	}

	public enum MappingValueTypeEnum
	{
		Internal = 0,
		Value = 1,
		ValueRef = 2
	}

	public enum ModeEnum
	{
		ON = 1,
		BLOCKED = 2,
		TEST = 3,
		TESTorBLOCKED = 4,
		OFF = 5
	}

	/// <summary>
	/// None = 0; the two-letter constraint codes count up from ST = 1.
	/// </summary>
	public enum TypeFunctionalConstrain
	{
		None,
		ST,
		MX,
		CO,
		SP,
		SV,
		CF,
		DC,
		SG,
		SE,
		SR,
		OR,
		BL,
		EX,
		BR,
		RP,
		LG,
		GO,
		GS,
		MS,
		US,
		XX
	}

	/// <summary>
	/// Members follow the IEC 61850 containment order, from logical device down to data attribute,
	/// with values 0 to 4.
	/// </summary>
	public enum TypeNode
	{
		LogicalDevice,
		LogicalNode,
		FunctionalConstrain,
		Iec61850DataObject,
		Iec61850DataAttribute
	}

	#endregion
}
