/*
 * Defines enumerated data attributes for an IEC 61850 model and the view-model objects for
 * configuring a GOOSE publisher. Each DA_ class extends DA_ENUMERATED and fills its ListValues
 * table in its four-argument constructor; the three-argument constructor chains to it with
 * mandatory set to false. DstAddress holds the last two octets of a multicast MAC address, a
 * VLAN_TCI and an APPID, and offers string views that switch between hex and decimal.
 * GoosePublisher binds a logical device, logical node, data set and DstAddress. It reads its
 * choice lists from a shared Iec61850Model, and its copy and remove commands act on that model's
 * publisher collection.
 */
using PeldeZa.Devices.Common;
using PeldeZa.Devices.Encm.Encm3V5.Model;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850;
using PeldeZa.Encs.Common;
using EnsCommon;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;


namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{

    /// <summary>
    /// Enumerated attribute with 48 entries; in every row the second and third numbers both equal
    /// the first number plus one, so the rows run 1 to 48 and none uses 0.
    /// </summary>
    public class DA_setCharact : DA_ENUMERATED
    {
        /// <summary>
        /// Shorthand constructor that makes the attribute optional by passing mandatory = false to
        /// the full constructor.
        /// </summary>
        public DA_setCharact(ModelNode parentNode, TypeFunctionalConstrain fc, string name)
            : this(parentNode, fc, name, false)
        {
        }

        /// <summary>
        /// Full constructor: the base DA_ENUMERATED constructor runs first with the parent node,
        /// functional constraint, name and mandatory flag, and only then is the value table
        /// replaced.
        /// </summary>
        public DA_setCharact(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
            : base(parentNode, fc, name, mandatory)
        {
            // Rows are in ascending order; the last string of each row is the longer label, and
            // for the definable and vendor-specific rows it adds how the curve is given.
            ListValues = new List<EnumDescriptor>
            {
                new EnumDescriptor(0,  1,  1, "ANSI Extremely Inverse", "ANSI Extremely Inverse"),
                new EnumDescriptor(1,  2,  2, "ANSI Very Inverse",      "ANSI Very Inverse"),
                new EnumDescriptor(2,  3,  3, "ANSI Normal Inverse",    "ANSI Normal Inverse"),
                new EnumDescriptor(3,  4,  4, "ANSI Moderately Inverse","ANSI Moderately Inverse"),
                new EnumDescriptor(4,  5,  5, "ANSI Definite Time",     "ANSI Definite Time (Definite Time Over Current = default)"),
                new EnumDescriptor(5,  6,  6, "Long-Time Extremely Inverse","Long-Time Extremely Inverse"),
                new EnumDescriptor(6,  7,  7, "Long-Time Very Inverse",     "Long-Time Very Inverse"),
                new EnumDescriptor(7,  8,  8, "Long-Time Inverse",          "Long-Time Inverse"),
                new EnumDescriptor(8,  9,  9, "IEC Normal Inverse",         "IEC Normal Inverse"),
                new EnumDescriptor(9,  10, 10, "IEC Very Inverse",          "IEC Very Inverse"),
                new EnumDescriptor(10, 11, 11, "IEC Inverse",               "IEC Inverse"),
                new EnumDescriptor(11, 12, 12, "IEC Extremely Inverse",     "IEC Extremely Inverse"),
                new EnumDescriptor(12, 13, 13, "IEC Short-Time Inverse",    "IEC Short-Time Inverse"),
                new EnumDescriptor(13, 14, 14, "IEC Long-Time Inverse",     "IEC Long-Time Inverse"),
                new EnumDescriptor(14, 15, 15, "IEC Definite Time",         "IEC Definite Time"),
                new EnumDescriptor(15, 16, 16, "Reserved",                  "Reserved"),
                new EnumDescriptor(16, 17, 17, "Definable curve 1",         "Definable curve 1 based on formula [x=f(y, A, B, C, D, E, F)]"),
                new EnumDescriptor(17, 18, 18, "Definable curve 2",         "Definable curve 2 based on formula [x=f(y, A, B, C, D, E, F)]"),
                new EnumDescriptor(18, 19, 19, "Definable curve 3",         "Definable curve 3 based on formula [x=f(y, A, B, C, D, E, F)]"),
                new EnumDescriptor(19, 20, 20, "Definable curve 4",         "Definable curve 4 based on formula [x=f(y, A, B, C, D, E, F)]"),
                new EnumDescriptor(20, 21, 21, "Definable curve 5",         "Definable curve 5 based on formula [x=f(y, A, B, C, D, E, F)]"),
                new EnumDescriptor(21, 22, 22, "Definable curve 6",         "Definable curve 6 based on formula [x=f(y, A, B, C, D, E, F)]"),
                new EnumDescriptor(22, 23, 23, "Definable curve 7",         "Definable curve 7 based on formula [x=f(y, A, B, C, D, E, F)]"),
                new EnumDescriptor(23, 24, 24, "Definable curve 8",         "Definable curve 8 based on formula [x=f(y, A, B, C, D, E, F)]"),
                new EnumDescriptor(24, 25, 25, "Definable curve 9",          "Definable curve 9 based on formula [x=f(y, A, B, C, D, E, F)]"),
                new EnumDescriptor(25, 26, 26, "Definable curve 10",         "Definable curve 10 based on formula [x=f(y, A, B, C, D, E, F)]"),
                new EnumDescriptor(26, 27, 27, "Definable curve 11",         "Definable curve 11 based on formula [x=f(y, A, B, C, D, E, F)]"),
                new EnumDescriptor(27, 28, 28, "Definable curve 12",         "Definable curve 12 based on formula [x=f(y, A, B, C, D, E, F)]"),
                new EnumDescriptor(28, 29, 29, "Definable curve 13",         "Definable curve 13 based on formula [x=f(y, A, B, C, D, E, F)]"),
                new EnumDescriptor(29, 30, 30, "Definable curve 14",         "Definable curve 14 based on formula [x=f(y, A, B, C, D, E, F)]"),
                new EnumDescriptor(30, 31, 31, "Definable curve 15",         "Definable curve 15 based on formula [x=f(y, A, B, C, D, E, F)]"),
                new EnumDescriptor(31, 32, 32, "Definable curve 16",         "Definable curve 16 based on formula [x=f(y, A, B, C, D, E, F)]"),
                new EnumDescriptor(32, 33, 33, "Vendor specific curve 1",    "Vendor specific curve 1 defined by n pairs (x, y)"),
                new EnumDescriptor(33, 34, 34, "Vendor specific curve 2",    "Vendor specific curve 2 defined by n pairs (x, y)"),
                new EnumDescriptor(34, 35, 35, "Vendor specific curve 3",    "Vendor specific curve 3 defined by n pairs (x, y)"),
                new EnumDescriptor(35, 36, 36, "Vendor specific curve 4",    "Vendor specific curve 4 defined by n pairs (x, y)"),
                new EnumDescriptor(36, 37, 37, "Vendor specific curve 5",    "Vendor specific curve 5 defined by n pairs (x, y)"),
                new EnumDescriptor(37, 38, 38, "Vendor specific curve 6",    "Vendor specific curve 6 defined by n pairs (x, y)"),
                new EnumDescriptor(38, 39, 39, "Vendor specific curve 7",    "Vendor specific curve 7 defined by n pairs (x, y)"),
                new EnumDescriptor(39, 40, 40, "Vendor specific curve 8",    "Vendor specific curve 8 defined by n pairs (x, y)"),
                new EnumDescriptor(40, 41, 41, "Vendor specific curve 9",    "Vendor specific curve 9 defined by n pairs (x, y)"),
                new EnumDescriptor(41, 42, 42, "Vendor specific curve 10",   "Vendor specific curve 10 defined by n pairs (x, y)"),
                new EnumDescriptor(42, 43, 43, "Vendor specific curve 11",   "Vendor specific curve 11 defined by n pairs (x, y)"),
                new EnumDescriptor(43, 44, 44, "Vendor specific curve 12",   "Vendor specific curve 12 defined by n pairs (x, y)"),
                new EnumDescriptor(44, 45, 45, "Vendor specific curve 13",   "Vendor specific curve 13 defined by n pairs (x, y)"),
                new EnumDescriptor(45, 46, 46, "Vendor specific curve 14",   "Vendor specific curve 14 defined by n pairs (x, y)"),
                new EnumDescriptor(46, 47, 47, "Vendor specific curve 15",   "Vendor specific curve 15 defined by n pairs (x, y)"),
                new EnumDescriptor(47, 48, 48, "Vendor specific curve 16",   "Vendor specific curve 16 defined by n pairs (x, y)"),
            };
        }
    }

    /// <summary>
    /// Enumerated attribute with five entries, numbered 0 to 4, whose three numbers in each row are
    /// identical.
    /// </summary>
    public class DA_sev : DA_ENUMERATED
    {
        public DA_sev(ModelNode parentNode, TypeFunctionalConstrain fc, string name)
            : this(parentNode, fc, name, false)
        {
        }

        /// <summary>
        /// Same construction order as the other DA_ classes: the base constructor sets parent,
        /// constraint, name and mandatory flag, then the table below is assigned.
        /// </summary>
        public DA_sev(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
            : base(parentNode, fc, name, mandatory)
        {
            // Short and long labels are the same text here, so any display of either column shows
            // the same words.
            ListValues = new List<EnumDescriptor>
            {
                new EnumDescriptor(0, 0, 0, "unknown", "unknown"),
                new EnumDescriptor(1, 1, 1, "critical",  "critical"),
                new EnumDescriptor(2, 2, 2, "major", "major"),
                new EnumDescriptor(3, 3, 3, "minor",  "minor"),
                new EnumDescriptor(4, 4, 4, "warning",  "warning")
            };
        }
    }

    /// <summary>
    /// Enumerated attribute with 21 entries whose first number is 0 in every row; the rows differ
    /// only in the second and third numbers and the labels.
    /// </summary>
    public class DA_Unit_multiplier : DA_ENUMERATED
    {
        public DA_Unit_multiplier(ModelNode parentNode, TypeFunctionalConstrain fc, string name)
            : this(parentNode, fc, name, false)
        {
        }

        /// <summary>
        /// Full constructor; the three-argument form reaches this with mandatory = false.
        /// </summary>
        public DA_Unit_multiplier(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
            : base(parentNode, fc, name, mandatory)
        {
            // The third number counts up 0 to 20 in row order, while the second runs from -24 to
            // 24 with uneven steps, so code that needs a position must use the third column, not
            // the second.
            ListValues = new List<EnumDescriptor>
            {
                new EnumDescriptor(0, -24, 0,  "Yocto", "y"),
                new EnumDescriptor(0, -21, 1,  "Zepto", "z"),
                new EnumDescriptor(0, -18, 2,  "Atto",  "a"),
                new EnumDescriptor(0, -15, 3,  "Femto", "f"),
                new EnumDescriptor(0, -12, 4,  "Pico",  "p"),
                new EnumDescriptor(0, -9,  5,  "Nano",  "n"),
                new EnumDescriptor(0, -6,  6,  "Micro",  "µ"),
                new EnumDescriptor(0, -3,  7,  "Milli",  "m"),
                new EnumDescriptor(0, -2,  8,  "Centi",  "c"),
                new EnumDescriptor(0, -1,  9,  "Deci",  "d"),
                new EnumDescriptor(0, 0,   10, "None",  "0"),
                new EnumDescriptor(0, 1,   11, "Deca",  "da"),
                new EnumDescriptor(0, 2,   12, "Hecto", "h"),
                new EnumDescriptor(0, 3,   13, "Kilo",  "k"),
                new EnumDescriptor(0, 6,   14, "Mega",  "M"),
                new EnumDescriptor(0, 9,   15, "Giga",  "G"),
                new EnumDescriptor(0, 12,  16, "Tera",  "T"),
                new EnumDescriptor(0, 15,  17, "Petra", "P"),
                new EnumDescriptor(0, 18,  18, "Exa",   "E"),
                new EnumDescriptor(0, 21,  19, "Zetta", "Z"),
                new EnumDescriptor(0, 24,  20, "Yotta", "Y"),
            };
        }
    }

    /// <summary>
    /// Enumerated attribute with 77 entries; the third number runs 1 to 77 in row order, but the
    /// second and first columns are not contiguous.
    /// </summary>
    public class DA_Unit_SIUnit : DA_ENUMERATED
    {
        public DA_Unit_SIUnit(ModelNode parentNode, TypeFunctionalConstrain fc, string name)
            : this(parentNode, fc, name, false)
        {
        }

        /// <summary>
        /// Full constructor; the base call comes first and the value table is then assigned.
        /// </summary>
        public DA_Unit_SIUnit(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
            : base(parentNode, fc, name, mandatory)
        {
            // The second number jumps from 11 to 21 and from 39 to 41, so it cannot serve as a row
            // index; the third column is the one that stays sequential. Several short labels
            // repeat (Plane angle, Time, Magnetic flux) and differ only in the long label.
            ListValues = new List<EnumDescriptor>
            {
                new EnumDescriptor(0,   1,  1,  "None", "dimensionless"),
                new EnumDescriptor(1,   2,  2,  "Length", "metre: Length (m)"),
                new EnumDescriptor(2,   3,  3,  "Mass", "kilogram: Mass (kg)"),
                new EnumDescriptor(3,   4,  4,  "Time", "second: Time (s)"),
                new EnumDescriptor(4,   5,  5,  "Current", "ampere: Current (A)"),
                new EnumDescriptor(5,   6,  6,  "Temperature", "kelvin: Temperature (K)"),
                new EnumDescriptor(6,   7,  7,  "Amount of substance", "mole: Amount of substance (mol)"),
                new EnumDescriptor(7,   8,  8,  "Luminous intensity", "candela: Luminous intensity (cd)"),
                new EnumDescriptor(8,   9,  9,  "Plane angle", "degrees: Plane angle (deg)"),
                new EnumDescriptor(9,   10, 10, "Plane angle", "radian: Plane angle (rad)"),
                new EnumDescriptor(10,  11, 11, "Solid angle", "steradian: Solid angle (sr)"),
                new EnumDescriptor(11,  21, 12, "Absorbed dose", "Gray (J/kg): Absorbed dose (Gy)"),
                new EnumDescriptor(12,  22, 13, "Activity", "becquerel (1/s): Activity (Bq)"),
                new EnumDescriptor(13,  23, 14, "Relative temperature", "degrees Celsius: Relative temperature (°C)"),
                new EnumDescriptor(14,  24, 15, "Dose equivalent", "sievert (J/kg): Dose equivalent (Sv)"),
                new EnumDescriptor(15,  25, 16, "Electric capacitance", "farad: Electric capacitance (F)"),
                new EnumDescriptor(16,  26, 17, "Electric charge", "coulomb (A S): Electric charge (C)"),
                new EnumDescriptor(17,  27, 18, "Electric conductance", "siemens (A/V): Electric conductance (S)"),
                new EnumDescriptor(18,  28, 19, "Electric inductance", "henry (Wb/A): Electric inductance (H)"),
                new EnumDescriptor(19,  29, 20, "Electric potential", "volt (W/A): Electric potential (V)"),
                new EnumDescriptor(20,  30, 21, "Electric resistance", "ohm (V/A): Electric resistance (ohm)"),
                new EnumDescriptor(21,  31, 22, "Energy", "joule (N m): Energy (J)"),
                new EnumDescriptor(22,  32, 23, "Force", "newton (kg m / s²): Force (N)"),
                new EnumDescriptor(23,  33, 24, "Frequency", "hertz (1/s): Frequency (Hz)"),
                new EnumDescriptor(24,  34, 25, "Illuminance", "lux (Lm/m²): Illuminance (lx)"),
                new EnumDescriptor(25,  35, 26, "Luminous flux", "lumen (cd sr): Luminous flux (Lm)"),
                new EnumDescriptor(26,  36, 27, "Magnetic flux", "weber (V s): Magnetic flux (Wb)"),
                new EnumDescriptor(27,  37, 28, "Magnetic flux density", "tesla (Wb / m²): Magnetic flux density (T)"),
                new EnumDescriptor(28,  38, 29, "Power", "watt (J/s): Power (W), watt (I² R): Real power (W)"),
                new EnumDescriptor(29,  39, 30, "Pressure", "pascal (N / m²): Pressure (Pa)"),
                new EnumDescriptor(30,  41, 31, "Area", "square metre (m²): Area (m²)"),
                new EnumDescriptor(31,  42, 32, "Volume", "cubic metre (m³): Volume (m³)"),
                new EnumDescriptor(32,  43, 33, "Velocity", "metres per second (m/s): Velocity (m/s)"),
                new EnumDescriptor(33,  44, 34, "Acceleration", "metres per second² (m/s²): Acceleration (m/s²)"),
                new EnumDescriptor(34,  45, 35, "Volumetric flow rate", "cubic metres per second (m³/s): Volumetric flow rate (m³/s)"),
                new EnumDescriptor(35,  46, 36, "Fuel efficiency", "metres/cubic metrr (m/m³): Fuel efficiency (m/m³)"),
                new EnumDescriptor(36,  47, 37, "Moment of mass", "kilogram metre (kg m): Moment of mass (M)"),
                new EnumDescriptor(37,  48, 38, "Density", "kilogram/cubic metre (kg/m³): Density (kg/m³)"),
                new EnumDescriptor(38,  49, 39, "Viscosity", "metre square/second (m²/s): Viscosity (m²/s)"),
                new EnumDescriptor(39,  50, 40, "Thermal conductivity", "watt per metre kelvin (W/m K): Thermal conductivity (W/m K)"),
                new EnumDescriptor(41,  51, 41, "Heat capacity", "joule per kelvin (J/K): Heat capacity (J/K)"),
                new EnumDescriptor(42,  52, 42, "Concentration", "parts per million: Concentration (ppm)"),
                new EnumDescriptor(43,  53, 43, "Rotational speed", "rotations per second (1/s): Rotational speed (1/s)"),
                new EnumDescriptor(44,  54, 44, "Angular velocity", "radian per second (rad/s): Angular velocity (rad/s)"),
                new EnumDescriptor(45,  55, 45, "Insolation", "watt per square metre: Insolation (W/m²)"),
                new EnumDescriptor(46,  56, 46, "Insolation energy", "watt seconds per square metre: Insolation energy (J/m²)"),
                new EnumDescriptor(47,  57, 47, "Electric conductivity", "siemens per metre: Electric conductivity (S/m)"),
                new EnumDescriptor(48,  58, 48, "Temperature change rate", "kelvin per second: Temperature change rate (K/s)"),
                new EnumDescriptor(49,  59, 49, "Pressure change rate", "pascal per second: Pressure change rate (Pa/s)"),
                new EnumDescriptor(50,  60, 50, "Specific heat", "joule per kilogram per kelvin: Specific heat (J/kg K)"),
                new EnumDescriptor(51,  61, 51, "Apparent power", "volt ampere (VA): Apparent power (VA)"),
                new EnumDescriptor(52,  62, 52, "Real power", "watts (I² R): Real power (W)"),
                new EnumDescriptor(53,  63, 53, "Reactive power", "volt ampere reactive (V I sin(theta)): Reactive power (VAr)"),
                new EnumDescriptor(54,  64, 54, "Phase angle", "degrees: Phase angle (phi)"),
                new EnumDescriptor(55,  65, 55, "Power factor", "dimensionless: Power factor (cos(phi))"),
                new EnumDescriptor(56,  66, 56, "Volt seconds", "volt seconds (Ws/A): Volt second (Vs)"),
                new EnumDescriptor(57,  67, 57, "Volts squared", "volt squared (W²/A²): Volt squared (V²)"),
                new EnumDescriptor(58,  68, 58, "Amp seconds", "amp second (As): Amp second (As)"),
                new EnumDescriptor(59,  69, 59, "Amps squared", "amp square (A²): Amp squared (A²)"),
                new EnumDescriptor(60,  70, 60, "Amps squared time", "amp squared time (A²t): Amps squared time (A²t)"),
                new EnumDescriptor(61,  71, 61, "Apparent energy", "volt ampere hours: Apparent energy (VAh)"),
                new EnumDescriptor(62,  72, 62, "Real energy", "watt hours: Real energy (Wh)"),
                new EnumDescriptor(63,  73, 63, "Reactive energy", "volt ampere reactive hours: Reactive energy (VArh)"),
                new EnumDescriptor(64,  74, 64, "Magnetic flux", "volts per hertz: Magnetic flux (V/Hz)"),
                new EnumDescriptor(65,  75, 65, "Rate of change of frequency", "hertz per second: Rate of change of frequency (Hz/s)"),
                new EnumDescriptor(66,  76, 66, "Number of characters", "characters: Number of characters (char)"),
                new EnumDescriptor(67,  77, 67, "Baud", "characters per second: Baud (char/s)"),
                new EnumDescriptor(68,  78, 68, "Turbine inertia", "kg square metre: Turbine inertia (kgm²)"),
                new EnumDescriptor(69,  79, 69, "Sound pressure level", "decibel: Sound pressure level (dB)"),
                new EnumDescriptor(70,  80, 70, "Heat rate", "joule per watt-hour: Heat rate (J/Wh)"),
                new EnumDescriptor(71,  81, 71, "Ramp rate", "watt per second: Ramp rate (W/s)"),
                new EnumDescriptor(72,  82, 72, "Flow rate", "litres per second: Flow rate (l/s)"),
                new EnumDescriptor(73,  83, 73, "Power level", "power measurement relative to 1 mW: Power level (dBm)"),
                new EnumDescriptor(74,  84, 74, "Time", "hour: Time (h)"),
                new EnumDescriptor(75,  85, 75, "Time", "minute: Time (min)"),
                new EnumDescriptor(76,  86, 76, "Electric resistance per length", "Ohm per metre: Electric resistance per length (Ohm/m)"),
                new EnumDescriptor(77, 87, 77, "Percentage per second", "Percentage per second (percent/s)"),
            };
        }
    }

    /// <summary>
    /// Enumerated attribute with eleven entries, numbered 0 to 10, whose three numbers in each row
    /// are the same.
    /// </summary>
    public class DA_WYE_angRef : DA_ENUMERATED
    {
        public DA_WYE_angRef(ModelNode parentNode, TypeFunctionalConstrain fc, string name)
            : this(parentNode, fc, name, false)
        {
        }

        public DA_WYE_angRef(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
            : base(parentNode, fc, name, mandatory)
        {
            // Short and long labels match; the order is phase voltages, phase currents,
            // line-to-line voltages, then the two "other" entries.
            ListValues = new List<EnumDescriptor>
            {
                new EnumDescriptor(0,   0,  0,  "Va",    "Va"),
                new EnumDescriptor(1,   1,  1,  "Vb",    "Vb"),
                new EnumDescriptor(2,   2,  2,  "Vc",    "Vc"),
                new EnumDescriptor(3,   3,  3,  "Aa",    "Aa"),
                new EnumDescriptor(4,   4,  4,  "Ab",    "Ab"),
                new EnumDescriptor(5,   5,  5,  "Ac",    "Ac"),
                new EnumDescriptor(6,   6,  6,  "Vab",    "Vab"),
                new EnumDescriptor(7,   7,  7,  "Vbc",    "Vbc"),
                new EnumDescriptor(8,   8,  8,  "Vca",    "Vca"),
                new EnumDescriptor(9,   9,  9,  "Vother",    "Vother"),
                new EnumDescriptor(10,  10, 10, "Aother",   "Aother"),
            };
        }
    }

    /// <summary>
    /// Bindable destination settings for one GOOSE publisher. Each setter raises change
    /// notifications for its own property and for every string property derived from it, so a bound
    /// view refreshes the text shown alongside the raw value.
    /// </summary>
    public class DstAddress : NotifyPropertyChanged
    {
        // MAC
        private bool _macIsHex;
        /// <summary>
        /// Toggling the format only changes how Octet5String and Octet6String are rendered and
        /// parsed; the stored bytes stay the same. FullAddressString is not re-notified because it
        /// always uses hex.
        /// </summary>
        public bool MacIsHex
        {
            get { return _macIsHex; }
            set
            {
                _macIsHex = value;
                OnPropertyChanged("MacIsHex");
                OnPropertyChanged("MacFormat");
                OnPropertyChanged("Octet5String");
                OnPropertyChanged("Octet6String");
            }
        }
        /// <summary>
        /// Label for the current MAC input mode, derived from MacIsHex.
        /// </summary>
        public string MacFormat
        {
            get { return MacIsHex ? "HEX" : "DEC"; }
        }
        private byte _octet5;
        /// <summary>
        /// Raw fifth octet; setting it also notifies Octet5String and FullAddressString so both
        /// views stay in step.
        /// </summary>
        public byte Octet5
        {
            get { return _octet5; }
            set
            {
                _octet5 = value;

                OnPropertyChanged("Octet5");
                OnPropertyChanged("Octet5String");
                OnPropertyChanged("FullAddressString");
            }
        }
        /// <summary>
        /// Hex rendering uses "X" with no padding, so 10 shows as "A" in hex mode and "10" in
        /// decimal mode.
        /// </summary>
        public string Octet5String
        {
            get { return MacIsHex ? Octet5.ToString("X") : Octet5.ToString(); }
            set
            {
                // The parse call gets the current byte as its second argument; the result always
                // goes through the Octet5 setter, which already raises the needed notifications,
                // including the one for FullAddressString.
                Octet5 = MacIsHex ? InputValueValidator.ConvertToByteHexValid(value, Octet5) : InputValueValidator.ConvertToByteValid(value, Octet5);
                OnPropertyChanged("Octet5");
                OnPropertyChanged("FullAddressString");
            }
        }
        private byte _octet6;
        /// <summary>
        /// Raw sixth octet; it follows the same notification pattern as Octet5.
        /// </summary>
        public byte Octet6
        {
            get { return _octet6; }
            set
            {
                _octet6 = value;

                OnPropertyChanged("Octet6");
                OnPropertyChanged("Octet6String");
                OnPropertyChanged("FullAddressString");
            }
        }
        public string Octet6String
        {
            get { return MacIsHex ? Octet6.ToString("X") : Octet6.ToString(); }
            set
            {
                // Parsed with the hex or decimal helper according to MacIsHex, with the current
                // Octet6 passed as the second argument.
                Octet6 = MacIsHex ? InputValueValidator.ConvertToByteHexValid(value, Octet6) : InputValueValidator.ConvertToByteValid(value, Octet6);
                OnPropertyChanged("Octet6");
                OnPropertyChanged("FullAddressString");
            }
        }
        /// <summary>
        /// Only the last two octets can be edited; they are padded to two hex digits, so the
        /// defaults 0 and 1 give "01:0C:CD:01:00:01", and 10 and 255 give "01:0C:CD:01:0A:FF".
        /// </summary>
        public string FullAddressString
        {
            get { return "01:0C:CD:01:" + Octet5.ToString("X2") + ":" + Octet6.ToString("X2"); }
        }
        // VLAN
        public VLAN_TCI VLAN { get; set; }

        // APPID
        private bool _appidIsHex;
        /// <summary>
        /// Hex/decimal switch for the APPID text; only AppidString and AppidFormat change when it
        /// flips, not APPID itself.
        /// </summary>
        public bool AppidIdHex
        {
            get { return _appidIsHex; }
            set
            {
                _appidIsHex = value;
                OnPropertyChanged("AppidIdHex");
                OnPropertyChanged("AppidFormat");
                OnPropertyChanged("AppidString");
            }
        }
        public string AppidFormat
        {
            get { return AppidIdHex ? "HEX" : "DEC"; }
        }
        private ushort _appid;
        /// <summary>
        /// 16-bit application identifier; setting it refreshes AppidString so the text view follows
        /// programmatic changes.
        /// </summary>
        public ushort APPID
        {
            get { return _appid; }
            set
            {
                _appid = value;
                OnPropertyChanged("APPID");
                OnPropertyChanged("AppidString");
            }
        }
        /// <summary>
        /// Renders APPID in the chosen base with no padding, so 4096 shows as "1000" in hex mode.
        /// </summary>
        public string AppidString
        {
            get { return AppidIdHex ? APPID.ToString("X") : APPID.ToString(); }
            set
            {
                // Parses through the hex or decimal 16-bit helper, passing the stored _appid as
                // the second argument, and assigns the result through the APPID setter.
                APPID = AppidIdHex ? InputValueValidator.ConvertToUint16HexValid(value, _appid) : InputValueValidator.ConvertToUint16Valid(value, _appid);
                OnPropertyChanged("APPID");
            }
        }
        /// <summary>
        /// Defaults give the address 01:0C:CD:01:00:01 and a fresh VLAN_TCI. APPID and both format
        /// flags keep their type defaults: 0, and decimal display.
        /// </summary>
        public DstAddress()
        {
            Octet5 = 0x00;
            Octet6 = 0x01;
            VLAN = new VLAN_TCI();
        }

        /// <summary>
        /// Copies the values into the existing VLAN object instead of replacing the reference, so
        /// bindings to VLAN stay valid. The hex/decimal display flags are not copied and keep this
        /// instance's settings. A null argument throws on its first member access.
        /// </summary>
        public void Copy(DstAddress address)
        {
            Octet5 = address.Octet5;
            Octet6 = address.Octet6;
            VLAN.Copy(address.VLAN);
            APPID = address.APPID;
        }
    }

    /// <summary>
    /// View model for one GOOSE control block. Its choice lists come straight from the shared
    /// Iec61850Model on every read, so they reflect the model's current contents.
    /// </summary>
    public class GoosePublisher : NotifyPropertyChanged
    {
        /// <summary>
        /// Shared model; it supplies the Ethernet ports, logical devices, data sets, IED name and
        /// the publisher list that the commands modify.
        /// </summary>
        Iec61850Model _model;

        /// <summary>
        /// Rebuilt on every get through Encm3V5Features, so each access may return a new list
        /// instance.
        /// </summary>
        public List<EnumDescriptor> ListEthPorts { get { return Encm3V5Features.GetListEthernetPort(_model.ViewModel); } }
        public EnumDescriptor EthPort { get; set; }
        /// <summary>
        /// Keeps EthPort valid after the set of ports changes. If the current port is not found in
        /// the list, the first port is chosen; First throws if the list is empty.
        /// </summary>
        public void UpdateEthernetPorts()
        {
            // ListEthPorts is read twice here and each read rebuilds it, so the IndexOf check
            // relies on EnumDescriptor equality rather than on getting the same list object back.
            if (ListEthPorts.IndexOf(EthPort) < 0)
                EthPort = ListEthPorts.First();
            OnPropertyChanged("EthPort");
            OnPropertyChanged("ListEthPorts");
        }
        public bool Enable { get; set; }

        private LogicalDevice _ld;
        /// <summary>
        /// Changing the logical device notifies ListLn and Ln so the node selector re-reads the new
        /// device's nodes. Ln itself is not reset and keeps whatever value it had before.
        /// </summary>
        public LogicalDevice Ld
        {
            get { return _ld; }
            set
            {
                _ld = value;
                OnPropertyChanged("Ld");
                OnPropertyChanged("ListLn");
                OnPropertyChanged("Ln");
            }
        }
        public ObservableCollection<LogicalDevice> ListLd { get { return _model.Model.ListLogicalDevices; } }

        private LogicalNode _ln;
        public LogicalNode Ln
        {
            get { return _ln; }
            set
            {
                _ln = value;
                OnPropertyChanged("Ln");
            }
        }
        /// <summary>
        /// Null when no logical device is selected, thanks to the null-conditional access.
        /// </summary>
        public ObservableCollection<ModelNode> ListLn { get { return Ld?.Nodes; } }

        private const int MaxGoosePublisherName = 32;
        private string _name;
        /// <summary>
        /// The value is first passed through the control-block name validator and then cut to 32
        /// characters, so a 40-character result keeps only its first 32.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set
            {
                _name = Encm3V5Features.Iec61850_Validation_CBName(value);
                if (_name.Length > MaxGoosePublisherName) _name = _name.Substring(0, MaxGoosePublisherName);
                OnPropertyChanged("Name");
            }
        }

        /// <summary>
        /// Upper limit on GoID length; longer validated strings are truncated in the setter below.
        /// </summary>
        private const int MaxGoID = 129;
        private string _goID;
        public string GoID
        {
            get { return _goID; }
            set
            {
                // Validated as a visible string, then truncated to MaxGoID characters before
                // storing.
                _goID = Encm3V5Features.Iec61850_Validation_VisibleString(value);
                if (_goID.Length > MaxGoID) _goID = _goID.Substring(0, MaxGoID);
                OnPropertyChanged("GoID");
            }
        }
        /// <summary>
        /// Effective GoID: the explicit GoID when it is non-empty, otherwise a value built from the
        /// IED name, the device name and Name. For example, IED "IED1", device "LD0" and name
        /// "goose" give "IED1LD0/LLN0$GO$goose"; with no device, the null concatenates as empty and
        /// gives "IED1/LLN0$GO$goose".
        /// </summary>
        public string GoIDCurrent
        {
            get { return (!string.IsNullOrEmpty(GoID)) ? GoID : _model.Common.IedName + Ld?.Name + "/LLN0$GO$" + Name; }
        }

        private DataSet _dataSet;
        public DataSet DataSet
        {
            get { return _dataSet; }
            set
            {
                _dataSet = value;
                OnPropertyChanged("DataSet");
            }
        }
        /// <summary>
        /// Data sets come live from the shared model, so the selected DataSet should be one of
        /// these objects for a combo-box selection to match.
        /// </summary>
        public ObservableCollection<DataSet> ListDatSet { get { return _model.DataSets.ListDataSets; } }

        /// <summary>
        /// Starts at 1, and the setter keeps it at 1 or above.
        /// </summary>
        private uint _confRev = 1;
        public uint ConfRev
        {
            get { return _confRev; }
            set
            {
                // Zero is raised to 1, so ConfRev never holds 0; every other uint is stored as
                // given.
                _confRev = value < 1 ? 1 : value;
                OnPropertyChanged("ConfRev");
                OnPropertyChanged("ConfRevString");
            }
        }
        /// <summary>
        /// Decimal text view of ConfRev for input binding.
        /// </summary>
        public string ConfRevString
        {
            get { return ConfRev.ToString(); }
            set
            {
                // Parsed with the current ConfRev as the second argument; whatever comes back
                // still passes through the ConfRev setter and its clamp to at least 1.
                ConfRev = InputValueValidator.ConvertToUint32Valid(value, ConfRev);
                OnPropertyChanged("ConfRevString");
            }
        }

        /// <summary>
        /// Fixed label text; ConfRevToolTip returns the same string.
        /// </summary>
        public string ConfRevDescription
        {
            get { return "ConfRev"; }
        }

        public string ConfRevToolTip
        {
            get { return ConfRevDescription; }
        }

        /// <summary>
        /// Assigned once in the constructor. Copy writes into the existing object instead of
        /// replacing it.
        /// </summary>
        public DstAddress DstAddress { get; set; }

        public virtual List<ContextMenuItem> ContextMenuItems { get; set; }
        public DelegateCommand copyGoosePublisherCommand { get; set; }
        public DelegateCommand removeGoosePublisherCommand { get; set; }

        /// <summary>
        /// Sets Name and GoID through their validating setters, so even the defaults pass
        /// validation. The empty GoID makes GoIDCurrent fall back to the generated identifier.
        /// </summary>
        public GoosePublisher(Iec61850Model model)
        {
            _model = model;

            Name = "goose";
            GoID = string.Empty;
            DstAddress = new DstAddress();

            // Each command gets a can-execute predicate that reads the shared publisher list;
            // UpdateModelContextMenu must be called after that list changes so the enabled state
            // is re-evaluated.
            copyGoosePublisherCommand = new DelegateCommand(a => CopyGoosePublisherCommandFunction(), p => CanCopyGoosePublisher());
            removeGoosePublisherCommand = new DelegateCommand(a => RemoveGoosePublisherCommandFunction(), p => CanRemoveGoosePublisher());

            // The context menu holds the copy and remove entries, in that order, with localized
            // captions.
            ContextMenuItems = new List<ContextMenuItem>();
            ContextMenuItems.Add(new ContextMenuItem(Properties.Localization.Copy, copyGoosePublisherCommand));
            ContextMenuItems.Add(new ContextMenuItem(Properties.Localization.Remove, removeGoosePublisherCommand));
        }

        /// <summary>
        /// Makes bound controls re-query CanCopyGoosePublisher and CanRemoveGoosePublisher; call it
        /// after any change to the publisher count.
        /// </summary>
        public void UpdateModelContextMenu()
        {
            copyGoosePublisherCommand.RaiseCanExecuteChanged();
            removeGoosePublisherCommand.RaiseCanExecuteChanged();
        }
        /// <summary>
        /// Copying is allowed only while the list is below the GoCB maximum for the current
        /// settings version; if the maximum is 8, the eighth publisher disables copy on all of
        /// them.
        /// </summary>
        private bool CanCopyGoosePublisher()
        {
            return _model.GoosePublishers.ListGoosePublishers.Count < Encm3V5Constants.IEC61850_MAX_GoCB(_model.ViewModel.SettingsVersion);
        }

        /// <summary>
        /// Adds a new publisher to the shared collection and fills it from this one. The
        /// collection's context menus and this instance's menu are then refreshed, so copy turns
        /// off when the limit is reached.
        /// </summary>
        private void CopyGoosePublisherCommandFunction()
        {
            _model.GoosePublishers.AddNewGoosePublisher();
            // Takes the last element, so this step depends on AddNewGoosePublisher appending the
            // new publisher at the end of the list.
            _model.GoosePublishers.ListGoosePublishers.Last().Copy(this);
            _model.GoosePublishers.UpdateModelContextMenu();
            UpdateModelContextMenu();
        }

        /// <summary>
        /// Enabled whenever the list has at least one entry, which holds while this publisher is
        /// still in it.
        /// </summary>
        private bool CanRemoveGoosePublisher()
        {
            return (_model.GoosePublishers.ListGoosePublishers.Count >= 1);
        }
        /// <summary>
        /// Removes this instance from the shared list, then refreshes the list's menus so copy can
        /// become available again below the limit.
        /// </summary>
        private void RemoveGoosePublisherCommandFunction()
        {
            _model.GoosePublishers.ListGoosePublishers.Remove(this);
            _model.GoosePublishers.UpdateModelContextMenu();
            UpdateModelContextMenu();
        }

        /// <summary>
        /// Copies the fields through their property setters, so Name, GoID and ConfRev are
        /// validated, truncated or clamped again and change notifications fire. Ld is set before
        /// Ln, so the node list is notified for the new device before the node is assigned.
        /// </summary>
        public void Copy(GoosePublisher goose)
        {
            Enable = goose.Enable;
            this.Ld = goose.Ld;
            this.Ln = goose.Ln;
            this.Name = goose.Name;
            this.GoID = goose.GoID;
            this.DataSet = goose.DataSet;
            this.ConfRev = goose.ConfRev;

            // Copies the address values into this instance's own DstAddress, so the two publishers
            // never share one address object.
            this.DstAddress.Copy(goose.DstAddress);
        }
    }
}
