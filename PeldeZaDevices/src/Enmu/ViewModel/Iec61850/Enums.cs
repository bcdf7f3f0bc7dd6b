/*
 * Declares the IEC 61850 enumerations used by the view models: functional constraints, coded
 * values for data attributes (booleans, unit multipliers and SI units, modes, originator
 * categories, angle references, control models, curve characteristics, severities), logical node
 * classes, tree node kinds, mapping kinds and data types, and editions. Where members carry
 * explicit numbers, casting an integer with that number yields the member directly. Several of
 * these start at 1, which leaves the default value 0 with no named member. The rest are numbered
 * implicitly in declaration order.
 */
using PeldeZa.Encs.Common;
using EnsCommon;
using System.Linq.Expressions;
using Connection;
using PeldeZa.Extensions;
using System.Windows;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    /// <summary>
    /// None is 0 and the default; the codes run from 1 to 18 with no gaps, with XX at 18 as the
    /// last.
    /// </summary>
    public enum TypeFunctionalConstrain
    {
        None = 0,
        ST = 1,//Status information
        MX = 2,//Measurand
        CO = 3,//Control
        SP = 4,//Setpoint
        SV = 5,//Substitution
        CF = 6,//Configuration
        DC = 7,//Description
        SG = 8,//Setting group
        SE = 9,//Setting group editable
        EX = 10,//Extended definition
        BR = 11,//Buffered report
        RP = 12,//Unbuffered report
        LG = 13,//Logging
        GO = 14,//Generic object oriented substation event(GOOSE)
        GS = 15,//Generic substation state event(GSSE)
        MS = 16,//Multicast sampled value
        US = 17,//Unicast sampled value
        XX = 18//Not specified
    }

    /// <summary>
    /// False is 0 and True is 1, matching Convert.ToInt32 of a bool, so
    /// (DA_BOOLEAN_Value_Enum)Convert.ToInt32(true) is True.
    /// </summary>
    public enum DA_BOOLEAN_Value_Enum
    {
        False = 0,
        True = 1,
    }
    /// <summary>
    /// operate_once is 0, so it is the default value of this type.
    /// </summary>
    public enum DA_SboClasses_Enum
    {
        operate_once = 0,
        operate_many = 1,
    }
    /// <summary>
    /// Values rise with the size of the prefix from Yocto at 0 to Yotta at 20, with None at 10 for
    /// no prefix; the default value of the type is therefore Yocto, not None.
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
        Yotta = 20,
    }

    /// <summary>
    /// Numbering starts at 1 with None, so the default value 0 has no member and prints as 0; the
    /// codes then run without gaps up to Percentage_per_second at 77.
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
    /// ON is 1 and OFF is 5; 0 is not a member, so a freshly defaulted field holds an unnamed
    /// value.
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
    /// not_supported is 0 and the default; values 1 to 8 cover the other categories.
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
    /// <summary>
    /// Va, Vb and Vc take 0 to 2, Aa, Ab and Ac take 3 to 5, Vab, Vbc and Vca take 6 to 8, and
    /// Vother and Aother close the list at 9 and 10.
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
    /// V is 0 and the default, A is 1 and other is 2.
    /// </summary>
    public enum DA_CMV_angRef_Value_Enum
    {
        V = 0,
        A = 1,
        other = 2,
    }
    /// <summary>
    /// status_only is 0 and the default; values 1 to 4 alternate between direct and sbo kinds, with
    /// the normal security pair before the enhanced pair.
    /// </summary>
    public enum DA_CtlModels_Value_Enum
    {
        status_only = 0, //статусный
        direct_with_normal_security = 1,//прямой с обычной безопасностью
        sbo_with_normal_security = 2,//выбор с обычной безопасностью
        direct_with_enhanced_security = 3,//прямой с улучшенной безопасностью
        sbo_with_enhanced_security = 4,//выбор-исполнение-результат улучшенной безопасности
    }
    /// <summary>
    /// pulse is 0 and the default, persistent is 1.
    /// </summary>
    public enum DA_PulseConfig_cmdQual_Enum
    {
        pulse = 0,
        persistent = 1,
    }
    /// <summary>
    /// Same members and numbers as DA_DEL_angRef_Value_Enum, but a distinct type, so moving a value
    /// between the two needs an explicit cast, which keeps the number: Vab (6) becomes Vab.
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
    /// <summary>
    /// unknown is 0 and the default; both is 3, the only member beyond the three values
    /// DA_dirPhs_Value_Enum also has.
    /// </summary>
    public enum DA_dirGeneral_Value_Enum
    {
        unknown = 0,
        forward = 1,
        backward = 2,
        both = 3,
    }
    /// <summary>
    /// Shares its three values with DA_dirGeneral_Value_Enum, so casting a member to that type
    /// keeps its name, while casting both (3) back here gives an unnamed value.
    /// </summary>
    public enum DA_dirPhs_Value_Enum
    {
        unknown = 0,
        forward = 1,
        backward = 2,
    }
    /// <summary>
    /// fundamental is 0 and the default.
    /// </summary>
    public enum DA_hvRef_Value_Enum
    {
        fundamental = 0,
        rms = 1,
        absolute = 2
    }
    public enum DA_phsRef_Value_Enum
    {
        A = 0,
        B = 1,
        C = 2,
    }
    /// <summary>
    /// normal is 0 and the default; the high and low members alternate, so high is 1, low 2,
    /// high_high 3 and low_low 4.
    /// </summary>
    public enum DA_range_Value_Enum
    {
        normal = 0,
        high = 1,
        low = 2,
        high_high = 3,
        low_low = 4
    }
    /// <summary>
    /// pos_neg_zero is 0 and the default.
    /// </summary>
    public enum DA_seqT_Value_Enum
    {
        pos_neg_zero = 0,
        dir_quad_zero = 1
    }
    /// <summary>
    /// Values start at 1, so the default 0 is unnamed; 1 to 15 are the named Ansi, Long_Time and
    /// Iec curves, 16 is Reserved, 17 to 32 are DefinableCurve1 to 16 and 33 to 48 are
    /// VendorSpecificCurve1 to 16, so curve n of those sets has the value 16 + n or 32 + n.
    /// </summary>
    public enum DA_setCharact_Value_Enum
    {
        /// <summary>
        /// AnsiExtremelyInverse
        /// </summary>
        AnsiExtremelyInverse = 1,
        /// <summary>
        /// AnsiVeryInverse
        /// </summary>
        AnsiVeryInverse = 2,
        /// <summary>
        /// AnsiNormalInverse
        /// </summary>
        AnsiNormalInverse = 3,
        /// <summary>
        /// AnsiModeratelyInverse
        /// </summary>
        AnsiModeratelyInverse = 4,
        /// <summary>
        /// AnsiDefiniteTime
        /// </summary>
        AnsiDefiniteTime = 5,
        /// <summary>
        /// Long-TimeExtremelyInverse
        /// </summary>
        Long_TimeExtremelyInverse = 6,
        /// <summary>
        /// Long-TimeVeryInverse
        /// </summary>
        Long_TimeVeryInverse = 7,
        /// <summary>
        /// Long-TimeInverse
        /// </summary>
        Long_TimeInverse = 8,
        /// <summary>
        /// IecNormalInverse
        /// </summary>
        IecNormalInverse = 9,
        /// <summary>
        /// IecVeryInverse
        /// </summary>
        IecVeryInverse = 10,
        /// <summary>
        /// IecInverse
        /// </summary>
        IecInverse = 11,
        /// <summary>
        /// IecExtremelyInverse
        /// </summary>
        IecExtremelyInverse = 12,
        /// <summary>
        /// IecShort-TimeInverse
        /// </summary>
        IecShort_TimeInverse = 13,
        /// <summary>
        /// IecLong-TimeInverse
        /// </summary>
        IecLong_TimeInverse = 14,
        /// <summary>
        /// IecDefiniteTime
        /// </summary>
        IecDefiniteTime = 15,
        /// <summary>
        /// Reserved
        /// </summary>
        Reserved = 16,
        /// <summary>
        /// DefinableCurve1
        /// </summary>
        DefinableCurve1 = 17,
        /// <summary>
        /// DefinableCurve2
        /// </summary>
        DefinableCurve2 = 18,
        /// <summary>
        /// DefinableCurve3
        /// </summary>
        DefinableCurve3 = 19,
        /// <summary>
        /// DefinableCurve4
        /// </summary>
        DefinableCurve4 = 20,
        /// <summary>
        /// DefinableCurve5
        /// </summary>
        DefinableCurve5 = 21,
        /// <summary>
        /// DefinableCurve6
        /// </summary>
        DefinableCurve6 = 22,
        /// <summary>
        /// DefinableCurve7
        /// </summary>
        DefinableCurve7 = 23,
        /// <summary>
        /// DefinableCurve8
        /// </summary>
        DefinableCurve8 = 24,
        /// <summary>
        /// DefinableCurve9
        /// </summary>
        DefinableCurve9 = 25,
        /// <summary>
        /// DefinableCurve10
        /// </summary>
        DefinableCurve10 = 26,
        /// <summary>
        /// DefinableCurve11
        /// </summary>
        DefinableCurve11 = 27,
        /// <summary>
        /// DefinableCurve12
        /// </summary>
        DefinableCurve12 = 28,
        /// <summary>
        /// DefinableCurve13
        /// </summary>
        DefinableCurve13 = 29,
        /// <summary>
        /// DefinableCurve14
        /// </summary>
        DefinableCurve14 = 30,
        /// <summary>
        /// DefinableCurve15
        /// </summary>
        DefinableCurve15 = 31,
        /// <summary>
        /// DefinableCurve16
        /// </summary>
        DefinableCurve16 = 32,
        /// <summary>
        /// VendorSpecificCurve1
        /// </summary>
        VendorSpecificCurve1 = 33,
        /// <summary>
        /// VendorSpecificCurve2
        /// </summary>
        VendorSpecificCurve2 = 34,
        /// <summary>
        /// VendorSpecificCurve3
        /// </summary>
        VendorSpecificCurve3 = 35,
        /// <summary>
        /// VendorSpecificCurve4
        /// </summary>
        VendorSpecificCurve4 = 36,
        /// <summary>
        /// VendorSpecificCurve5
        /// </summary>
        VendorSpecificCurve5 = 37,
        /// <summary>
        /// VendorSpecificCurve6
        /// </summary>
        VendorSpecificCurve6 = 38,
        /// <summary>
        /// VendorSpecificCurve7
        /// </summary>
        VendorSpecificCurve7 = 39,
        /// <summary>
        /// VendorSpecificCurve8
        /// </summary>
        VendorSpecificCurve8 = 40,
        /// <summary>
        /// VendorSpecificCurve9
        /// </summary>
        VendorSpecificCurve9 = 41,
        /// <summary>
        /// VendorSpecificCurve10
        /// </summary>
        VendorSpecificCurve10 = 42,
        /// <summary>
        /// VendorSpecificCurve11
        /// </summary>
        VendorSpecificCurve11 = 43,
        /// <summary>
        /// VendorSpecificCurve12
        /// </summary>
        VendorSpecificCurve12 = 44,
        /// <summary>
        /// VendorSpecificCurve13
        /// </summary>
        VendorSpecificCurve13 = 45,
        /// <summary>
        /// VendorSpecificCurve14
        /// </summary>
        VendorSpecificCurve14 = 46,
        /// <summary>
        /// VendorSpecificCurve15
        /// </summary>
        VendorSpecificCurve15 = 47,
        /// <summary>
        /// VendorSpecificCurve16
        /// </summary>
        VendorSpecificCurve16 = 48,
    }
    /// <summary>
    /// unknown is 0 and the default; the others run from critical at 1 to warning at 4.
    /// </summary>
    public enum DA_sev_Value_Enum
    {
        unknown = 0,
        critical = 1,
        major = 2,
        minor = 3,
        warning = 4
    }
    /// <summary>
    /// Numbered implicitly from None at 0, so each class's value depends on its position: LPHD is 1
    /// and LLN0 is 2, and inserting a name shifts every name after it; as the names are the class
    /// texts, Enum.Parse on a text such as MMXU finds its member.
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

    /// <summary>
    /// LD is declared as an alias of LogicalDevice, so both are 0; implicit numbering then resumes
    /// after LD, giving LogicalNode 1 through Iec61850DataAttribute 4, and ToString on 0 may return
    /// either name.
    /// </summary>
    public enum TypeNode
    {
        LogicalDevice,
        LD = LogicalDevice,
        LogicalNode,
        FunctionalConstrain,
        Iec61850DataObject,
        Iec61850DataAttribute
    }

    /// <summary>
    /// Internal is 0 and the default.
    /// </summary>
    public enum MappingValueTypeEnum
    {
        Internal,
        Value,
        ValueRef
    }

    /// <summary>
    /// None is 0 and the default; the rest follow in declaration order, so BOOLEAN is 1, FLOAT32 is
    /// 12 and UNICODE_STRING is 18.
    /// </summary>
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
        UNICODE_STRING
    }

    /// <summary>
    /// Same names and values as DA_Mod_stVal_Value_Enum, but a separate type, so an explicit cast
    /// is needed between them; it keeps the number, so TEST (3) maps to TEST.
    /// </summary>
    public enum ModeEnum
    {
        ON = 1,
        BLOCKED = 2,
        TEST = 3,
        TESTorBLOCKED = 4,
        OFF = 5
    }

    /// <summary>
    /// edition1 takes 0 implicitly and edition_last is set to 0, so both names hold the same value
    /// and a comparison or a switch on the value cannot tell them apart.
    /// </summary>
    public enum EditionEnum
    {
        edition1, //"ed1"
        edition_last = 0 //"ed2"
    }
}
