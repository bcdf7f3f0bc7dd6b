/*
 * Declares the value sets for IEC 61850 data attributes, logical node kinds, functional
 * constraints and mapping data and value types. It holds only enums, with no methods and no shared
 * state. Many members carry explicit integers, and several sets start at 1, so the value 0 has no
 * named member there. Others use implicit numbering, where a member's value is its position in the
 * list. Some sets repeat the same names and numbers under different type names, so casting between
 * those keeps the meaning; sets that share names in a different order do not.
 */
namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    public enum DA_BOOLEAN_Value_Enum
    {
        False = 0,
        True = 1,
    }

    /// <summary>
    /// Month members equal their calendar numbers, so casting a month number gives the matching
    /// member: 3 becomes March. Value 0 is reserved.
    /// </summary>
    public enum DA_CalendarTime_month_Value_Enum
    {
        reserved = 0,
        January = 1,
        February = 2,
        March = 3,
        April = 4,
        May = 5,
        June = 6,
        July = 7,
        August = 8,
        September = 9,
        October = 10,
        November = 11,
        December = 12
    }

    public enum DA_CalendarTime_occPer_Value_Enum
    {
        Hour = 0,
        Day = 1,
        Week = 2,
        Month = 3,
        Year = 4
    }

    public enum DA_CalendarTime_occType_Value_Enum
    {
        Time = 0,
        WeekDay = 1,
        WeekOfYear = 2,
        DayOfMonth = 3,
        DayOfYear = 4
    }

    /// <summary>
    /// Monday is 1 and Sunday is 7, with 0 reserved. System.DayOfWeek numbers Sunday as 0 and
    /// Monday as 1, so casting a DayOfWeek straight to this type turns Sunday into reserved. Monday
    /// through Saturday match because both types give them 1 through 6.
    /// </summary>
    public enum DA_CalendarTime_weekDay_Value_Enum
    {
        reserved = 0,
        Monday = 1,
        Tuesday = 2,
        Wednesday = 3,
        Thursday = 4,
        Friday = 5,
        Saturday = 6,
        Sunday = 7
    }

    /// <summary>
    /// Values run from 0 to 4 in the order listed, with status_only at 0.
    /// </summary>
    public enum DA_CtlModels_Value_Enum
    {
        status_only = 0,
        direct_with_normal_security = 1,
        sbo_with_normal_security = 2,
        direct_with_enhanced_security = 3,
        sbo_with_enhanced_security = 4,
    }

    public enum DA_CMV_angRef_Value_Enum
    {
        V = 0,
        A = 1,
        other = 2
    }

    /// <summary>
    /// Has the same member names and values as DA_WYE_angRef_Value_Enum, so a cast between the two
    /// keeps the name. For example, 6 is Vab in both.
    /// </summary>
    public enum DA_DEL_angRef_Value_Enum
    {
        Va = 0,
        Vb = 1,
        Vc = 2,
        Aa = 3,
        Ab = 4,
        Ac = 5,
        Vab = 6,
        Vbc = 7,
        Vca = 8,
        Vother = 9,
        Aother = 10,
    }

    /// <summary>
    /// Numbering starts at 1. Casting 0 to this type gives a value with no name, and Enum.IsDefined
    /// reports false for it.
    /// </summary>
    public enum DA_ENS_AdjSt_Enum
    {
        Completed = 1,
        Cancelled = 2,
        New_adjustments = 3,
        Under_way = 4,
    }

    /// <summary>
    /// Values run from 1 to 11 with no gaps and no member at 0.
    /// </summary>
    public enum DA_ENS_AutoRecSt_Enum
    {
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
        Aborted = 11
    }

    /// <summary>
    /// Has the same names and the numbers 1 to 5 as DA_ENS_Mod_Enum and the enum declared after
    /// DA_ENS_POWCap_Enum. DA_Mod_stVal_Value_Enum and ModeEnum use the same numbers under
    /// upper-case names.
    /// </summary>
    public enum DA_ENS_Beh_Enum
    {
        on = 1,
        blocked = 2,
        test = 3,
        test_blocked = 4,
        off = 5
    }

    /// <summary>
    /// Values run from 1 (None) to 7 (more), with no member at 0.
    /// </summary>
    public enum DA_ENS_CBOpCap_Enum
    {
        None = 1,
        Open = 2,
        Close_Open = 3,
        Open_Close_Open = 4,
        Close_Open_Close_Open = 5,
        Open_Close_Open_Close_Open = 6,
        more = 7
    }

    /// <summary>
    /// Has the same names and values, 1 to 3, as DA_ENS_Health_Enum and DA_ENS_PhyHealth_Enum.
    /// </summary>
    public enum DA_ENS_EEHealth_Enum
    {
        Ok = 1,
        Warning = 2,
        Alarm = 3
    }

    public enum DA_ENS_GnSt_Enum
    {
        Stopped = 1,
        Stopping = 2,
        Started = 3,
        Starting = 4,
        Disabled = 5
    }

    public enum DA_ENS_Health_Enum
    {
        Ok = 1,
        Warning = 2,
        Alarm = 3,
    }

    public enum DA_ENS_Mod_Enum
    {
        on = 1,
        blocked = 2,
        test = 3,
        test_blocked = 4,
        off = 5
    }

    /// <summary>
    /// Here Close is 2 and Open is 3, while DA_ENS_SwOpCap_Enum uses the reverse order. A value
    /// cast from one of these types to the other swaps the two meanings, so map between them by
    /// name.
    /// </summary>
    public enum DA_ENS_POWCap_Enum
    {
        None = 1,
        Close = 2,
        Open = 3,
        Close_and_Open = 4
    }

    public enum DA_ENС_Mod_Enum
    {
        on = 1,
        blocked = 2,
        test = 3,
        test_blocked = 4,
        off = 5
    }

    public enum DA_ENS_PhyHealth_Enum
    {
        Ok = 1,
        Warning = 2,
        Alarm = 3
    }

    /// <summary>
    /// Open is 2 and Close is 3, the reverse of DA_ENS_POWCap_Enum.
    /// </summary>
    public enum DA_ENS_SwOpCap_Enum
    {
        None = 1,
        Open = 2,
        Close = 3,
        Open_and_Close = 4
    }

    public enum DA_ENS_SwTyp_Enum
    {
        Load_Break_Switch = 1,
        Disconnector = 2,
        Earthing_Switch = 3,
        High_Speed_Earthing_Switch = 4
    }

    /// <summary>
    /// Matches ModeEnum member for member: ON is 1 through OFF at 5.
    /// </summary>
    public enum DA_Mod_stVal_Value_Enum
    {
        ON = 1,
        BLOCKED = 2,
        TEST = 3,
        TESTorBLOCKED = 4,
        OFF = 5
    }

    /// <summary>
    /// Values run from 0 (not_supported) to 8 (process).
    /// </summary>
    public enum DA_Originator_orCat_Value_Enum
    {
        not_supported = 0,
        bay_control = 1,
        station_control = 2,
        remote_control = 3,
        automatic_bay = 4,
        automatic_station = 5,
        automatic_remote = 6,
        maintenance = 7,
        process = 8,
    }

    public enum DA_PulseConfig_cmdQual_Enum
    {
        pulse = 0,
        persistent = 1
    }

    /// <summary>
    /// edition_last is an alias with the same value, 1, as edition2_0. Enum.GetValues returns 1
    /// twice, and .NET does not say which of the two names Enum.ToString returns for 1. Comparing
    /// with edition_last therefore follows the newest edition without code changes.
    /// </summary>
    public enum EditionEnum
    {
        edition1,

        edition2_0,

        edition_last = edition2_0
    }

    public enum DA_SboClasses_Enum
    {
        operate_once = 0,
        operate_many = 1,
    }

    /// <summary>
    /// Values come from position alone: None is 0, LPHD 1, LLN0 2 and PDIF 3. Inserting or
    /// reordering a member shifts every later value, which matters wherever the integer rather than
    /// the name is kept.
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
        ZTCR,
        /// <summary>
        /// GOOSE subscription (second edition); GOOSE control blocks are written under it.
        /// </summary>
        LGOS
    }

    /// <summary>
    /// Тип данных для маппинга
    /// </summary>
    public enum MappingDataTypeEnum
    {
        /// <summary>
        /// Implicit values run from None at 0 to Currency at 19. The names and their order match
        /// TIec61850ModelCDC_DataTypeEnum in Encs3mV2.Model, so a cast between the two keeps the
        /// name. For example, FLOAT32 is 12 in both.
        /// </summary>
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


    /// <summary>
    /// Тип значения параметра маппинга
    /// </summary>
    public enum MappingValueTypeEnum
    {
        /// <summary>
        /// Internal - параметр маппинга задается внутренним значением
        /// </summary>
        Internal,

        /// <summary>
        /// Value - параметр маппинга задается константным значением
        /// </summary>
        Value,

        /// <summary>
        /// ValueRef - параметр маппинга задается значением параметра конфигурации
        /// </summary>
        ValueRef
    }

    /// <summary>
    /// Mode
    /// </summary>
    public enum ModeEnum
    {
        /// <summary>
        /// Only ON is explicit. The rest follow it as 2, 3, 4 and 5, so OFF is 5, the same as in
        /// DA_Mod_stVal_Value_Enum.
        /// </summary>
        ON=1,
        BLOCKED,
        TEST,
        TESTorBLOCKED,
        OFF
    }

    public enum DA_dirGeneral_Value_Enum
    {
        unknown,
        forward,
        backward,
        both
    }

    public enum DA_phsRef_Value_Enum
    {
        A,
        B,
        C,
    }

    /// <summary>
    /// Its three members have the same names and values, 0 to 2, as the first three members of
    /// DA_dirGeneral_Value_Enum, which adds both at 3.
    /// </summary>
    public enum DA_dirPhs_Value_Enum
    {
        unknown,
        forward,
        backward,
    }

    public enum DA_hvRef_Value_Enum
    {
        fundamental,
        rms,
        absolute,
    }

    /// <summary>
    /// Тип системной функциональной связки  (Functional Constrains) 
    /// </summary>
    public enum TypeFunctionalConstrain
    {
        /// <summary>
        /// None takes 0, so ST is 1, MX 2 and CO 3. The value of each constraint is its position in
        /// the list.
        /// </summary>
        None,

        /// <summary>
        /// Функциональная ограничивающая информация о состоянии 
        /// </summary>
        ST,

        /// <summary>
        /// Функциональная ограничивающая информация измерения 
        /// </summary>
        MX,

        /// <summary>
        /// Функциональная ограничивающая информация управления 
        /// </summary>
        CO,

        /// <summary>
        /// Функциональная ограничивающая информация настройки точки 
        /// </summary>
        SP,

        /// <summary>
        /// Функциональная ограничивающая информация подстановки 
        /// </summary>
        SV,

        /// <summary>
        /// Функциональная ограничивающая информация конфигурации 
        /// </summary>
        CF,

        /// <summary>
        /// Функциональная ограничивающая информация описания 
        /// </summary>
        DC,

        /// <summary>
        /// Функциональная ограничивающая информация группы установок 
        /// </summary>
        SG,

        /// <summary>
        /// Функциональная ограничивающая информация редактируемой группы установок 
        /// </summary>
        SE,

        /// <summary>
        /// Функциональная ограничивающая информация установок обработки 
        /// </summary>
        SR,

        /// <summary>
        /// Функциональная ограничивающая информация организации 
        /// </summary>
        OR,

        /// <summary>
        /// Функциональная ограничивающая информация замещения 
        /// </summary>
        BL,

        /// <summary>
        /// Функциональная ограничивающая информация усиления
        /// </summary>
        EX,

        /// <summary>
        /// Функциональная ограничивающая информация регистрации выдачи отчетов 
        /// </summary>
        BR,
        /// <summary>
        /// Positions continue from BR at 14, so RP is 15, LG 16 and XX 21.
        /// </summary>
        RP,
        LG,
        GO,
        GS,
        MS,
        US,
        XX
    }

    /// <summary>
    /// Values run from normal at 0 to low_low at 4.
    /// </summary>
    public enum DA_range_Value_Enum
    {
        normal,
        high,
        low,
        high_high,
        low_low
    }

    public enum DA_seqT_Value_Enum
    {
        pos_neg_zero,
        dir_quad_zero
    }

    public enum DA_sev_Value_Enum
    {
        unknown,
        critical,
        major,
        minor,
        warning,
    }

    /// <summary>
    /// Values run from 1 to 48. Reserved sits at 16, between IecDefiniteTime at 15 and
    /// DefinableCurve1 at 17. No member has the value 0.
    /// </summary>
    public enum DA_setCharact_Value_Enum
    {
        AnsiExtremelyInverse = 1,
        AnsiVeryInverse = 2,
        AnsiNormalInverse = 3,
        AnsiModeratelyInverse = 4,
        AnsiDefiniteTime = 5,
        Long_TimeExtremelyInverse = 6,
        Long_TimeVeryInverse = 7,
        Long_TimeInverse = 8,
        IecNormalInverse = 9,
        IecVeryInverse = 10,
        IecInverse = 11,
        IecExtremelyInverse = 12,
        IecShort_TimeInverse = 13,
        IecLong_TimeInverse = 14,
        IecDefiniteTime = 15,
        Reserved = 16,
        DefinableCurve1 = 17,
        DefinableCurve2 = 18,
        DefinableCurve3 = 19,
        DefinableCurve4 = 20,
        DefinableCurve5 = 21,
        DefinableCurve6 = 22,
        DefinableCurve7 = 23,
        DefinableCurve8 = 24,
        DefinableCurve9 = 25,
        DefinableCurve10 = 26,
        DefinableCurve11 = 27,
        DefinableCurve12 = 28,
        DefinableCurve13 = 29,
        DefinableCurve14 = 30,
        DefinableCurve15 = 31,
        DefinableCurve16 = 32,
        VendorSpecificCurve1 = 33,
        VendorSpecificCurve2 = 34,
        VendorSpecificCurve3 = 35,
        VendorSpecificCurve4 = 36,
        VendorSpecificCurve5 = 37,
        VendorSpecificCurve6 = 38,
        VendorSpecificCurve7 = 39,
        VendorSpecificCurve8 = 40,
        VendorSpecificCurve9 = 41,
        VendorSpecificCurve10 = 42,
        VendorSpecificCurve11 = 43,
        VendorSpecificCurve12 = 44,
        VendorSpecificCurve13 = 45,
        VendorSpecificCurve14 = 46,
        VendorSpecificCurve15 = 47,
        VendorSpecificCurve16 = 48
    }

    /// <summary>
    /// Тип узла для маппинга
    /// </summary>
    public enum TypeNode
    {
        /// <summary>
        /// Values run from 0 (LogicalDevice) to 4 (Iec61850DataAttribute) in the order listed.
        /// </summary>
        LogicalDevice,

        LogicalNode,

        FunctionalConstrain,

        Iec61850DataObject,

        Iec61850DataAttribute
    }

    /// <summary>
    /// The value is a position code, not a power of ten. None is 10 and Kilo is 13, while kilo
    /// means ten to the third. Centi is 8 and Deci is 9, and those steps are single powers rather
    /// than steps of three, so converting to a factor needs a lookup rather than arithmetic on the
    /// value.
    /// </summary>
    public enum DA_Unit_multiplier_Enum
    {
        Yocto = 0,
        Zepto = 1,
        Atto = 2,
        Femto = 3,
        Pico = 4,
        Nano = 5,
        Micro = 6,
        Milli = 7,
        Centi = 8,
        Deci = 9,
        None = 10,
        Deca = 11,
        Hecto = 12,
        Kilo = 13,
        Mega = 14,
        Giga = 15,
        Tera = 16,
        Petra = 17,
        Exa = 18,
        Zetta = 19,
        Yotta = 20
    }

    /// <summary>
    /// Numbering starts with None at 1 and ends at Percentage_per_second at 77. Casting 0 gives a
    /// value with no name.
    /// </summary>
    public enum DA_Unit_SIUnit_Enum
    {
        None = 1,
        Length = 2,
        Mass = 3,
        Time = 4,
        Current = 5,
        Temperature = 6,
        Amount_of_substance = 7,
        Luminous_intensity = 8,
        Plane_angle_deg = 9,
        Plane_angle_rad = 10,
        Solid_angle = 11,
        Absorbed_dose = 12,
        Activity = 13,
        Relative_temperature = 14,
        Dose_equivalent = 15,
        Electric_capacitance = 16,
        Electric_charge = 17,
        Electric_conductance = 18,
        Electric_inductance = 19,
        Electric_potential = 20,
        Electric_resistance = 21,
        Energy = 22,
        Force = 23,
        Frequency = 24,
        Illuminance = 25,
        Luminous_flux = 26,
        Magnetic_flux_weber = 27,
        Magnetic_flux_density = 28,
        Power = 29,
        Pressure = 30,
        Area = 31,
        Volume = 32,
        Velocity = 33,
        Acceleration = 34,
        Volumetric_flow_rate = 35,
        Fuel_efficiency = 36,
        Moment_of_mass = 37,
        Density = 38,
        Viscosity = 39,
        Thermal_conductivity = 40,
        Heat_capacity = 41,
        Concentration = 42,
        Rotational_speed = 43,
        Angular_velocity = 44,
        Insolation = 45,
        Insolation_energy = 46,
        Electric_conductivity = 47,
        Temperature_change_rate = 48,
        Pressure_change_rate = 49,
        Specific_heat = 50,
        Apparent_power = 51,
        Real_power = 52,
        Reactive_power = 53,
        Phase_angle = 54,
        Power_factor = 55,
        Volt_seconds = 56,
        Volts_squared = 57,
        Amp_seconds = 58,
        Amps_squared = 59,
        Amps_squared_time = 60,
        Apparent_energy = 61,
        Real_energy = 62,
        Reactive_energy = 63,
        Magnetic_flux = 64,
        Rate_of_change_of_frequency = 65,
        Number_of_characters = 66,
        Baud = 67,
        Turbine_inertia = 68,
        Sound_pressure_level = 69,
        Heat_rate = 70,
        Ramp_rate = 71,
        Flow_rate = 72,
        Power_level = 73,
        Time_hour = 74,
        Time_Minute = 75,
        Electric_resistance_per_length = 76,
        Percentage_per_second = 77
    }

    /// <summary>
    /// Has the same members and values as DA_DEL_angRef_Value_Enum: Va is 0, and Aother is 10.
    /// </summary>
    public enum DA_WYE_angRef_Value_Enum
    {
        Va = 0,
        Vb = 1,
        Vc = 2,
        Aa = 3,
        Ab = 4,
        Ac = 5,
        Vab = 6,
        Vbc = 7,
        Vca = 8,
        Vother = 9,
        Aother = 10,
    }
}
