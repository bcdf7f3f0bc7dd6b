/*
 * Defines an enumerated data attribute whose allowed values are 77 units of measure. They start
 * with dimensionless and the SI base units and go on through derived, electrical, energy, rate and
 * time units. Each entry pairs a short quantity name with a longer text that gives the unit name,
 * its formula where there is one, and its symbol. The class only fills ListValues in its
 * constructor, and all other behaviour comes from DA_ENUMERATED.
 */
using System.Collections.Generic;
using Belvovex.Common.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
	/// <summary>
	/// Quantity names are not unique: Time appears three times (s, h, min), Plane angle twice (deg,
	/// rad) and Magnetic flux twice (Wb, V/Hz), and watt appears under both Power and Real power.
	/// Only the numbers or the long text tell these entries apart, so a lookup by short name alone
	/// could land on the wrong unit.
	/// </summary>
	public class DA_Unit_SIUnit : DA_ENUMERATED
	{
		/// <summary>
		/// Chains to the four-argument constructor with mandatory false, so both construction paths
		/// end up with the same 77-entry list.
		/// </summary>
		public DA_Unit_SIUnit(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false)
		{
		}

		/// <summary>
		/// The base constructor runs before this body, so the list assigned here replaces any
		/// ListValues value the base gave it. Each call creates a new list and new descriptors, so
		/// editing one instance's list does not touch another's.
		/// </summary>
		public DA_Unit_SIUnit(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
		{
			// The three numbers follow different patterns. The third runs 1 to 77 without gaps,
			// one more than the list position. The second jumps: 1 to 11, then 21 to 39, then 41
			// to 87, so 12 to 20 and 40 have no entry. For example, Absorbed dose sits at position
			// 11 and carries 21 second and 12 third, and Area sits at position 30 with 41 second
			// and 31 third. Because the second number is not the position, an entry must be found
			// by its value, not by indexing the list with it.
			ListValues = new List<EnumDescriptor>
			{
				new EnumDescriptor(0, 1, 1, "None", "dimensionless"),
				new EnumDescriptor(1, 2, 2, "Length", "metre: Length (m)"),
				new EnumDescriptor(2, 3, 3, "Mass", "kilogram: Mass (kg)"),
				new EnumDescriptor(3, 4, 4, "Time", "second: Time (s)"),
				new EnumDescriptor(4, 5, 5, "Current", "ampere: Current (A)"),
				new EnumDescriptor(5, 6, 6, "Temperature", "kelvin: Temperature (K)"),
				new EnumDescriptor(6, 7, 7, "Amount of substance", "mole: Amount of substance (mol)"),
				new EnumDescriptor(7, 8, 8, "Luminous intensity", "candela: Luminous intensity (cd)"),
				new EnumDescriptor(8, 9, 9, "Plane angle", "degrees: Plane angle (deg)"),
				new EnumDescriptor(9, 10, 10, "Plane angle", "radian: Plane angle (rad)"),
				new EnumDescriptor(10, 11, 11, "Solid angle", "steradian: Solid angle (sr)"),
				new EnumDescriptor(11, 21, 12, "Absorbed dose", "Gray (J/kg): Absorbed dose (Gy)"),
				new EnumDescriptor(12, 22, 13, "Activity", "becquerel (1/s): Activity (Bq)"),
				new EnumDescriptor(13, 23, 14, "Relative temperature", "degrees Celsius: Relative temperature (°C)"),
				new EnumDescriptor(14, 24, 15, "Dose equivalent", "sievert (J/kg): Dose equivalent (Sv)"),
				new EnumDescriptor(15, 25, 16, "Electric capacitance", "farad: Electric capacitance (F)"),
				new EnumDescriptor(16, 26, 17, "Electric charge", "coulomb (A S): Electric charge (C)"),
				new EnumDescriptor(17, 27, 18, "Electric conductance", "siemens (A/V): Electric conductance (S)"),
				new EnumDescriptor(18, 28, 19, "Electric inductance", "henry (Wb/A): Electric inductance (H)"),
				new EnumDescriptor(19, 29, 20, "Electric potential", "volt (W/A): Electric potential (V)"),
				new EnumDescriptor(20, 30, 21, "Electric resistance", "ohm (V/A): Electric resistance (ohm)"),
				new EnumDescriptor(21, 31, 22, "Energy", "joule (N m): Energy (J)"),
				new EnumDescriptor(22, 32, 23, "Force", "newton (kg m / s²): Force (N)"),
				new EnumDescriptor(23, 33, 24, "Frequency", "hertz (1/s): Frequency (Hz)"),
				new EnumDescriptor(24, 34, 25, "Illuminance", "lux (Lm/m²): Illuminance (lx)"),
				new EnumDescriptor(25, 35, 26, "Luminous flux", "lumen (cd sr): Luminous flux (Lm)"),
				new EnumDescriptor(26, 36, 27, "Magnetic flux", "weber (V s): Magnetic flux (Wb)"),
				new EnumDescriptor(27, 37, 28, "Magnetic flux density", "tesla (Wb / m²): Magnetic flux density (T)"),
				new EnumDescriptor(28, 38, 29, "Power", "watt (J/s): Power (W), watt (I² R): Real power (W)"),
				new EnumDescriptor(29, 39, 30, "Pressure", "pascal (N / m²): Pressure (Pa)"),
				new EnumDescriptor(30, 41, 31, "Area", "square metre (m²): Area (m²)"),
				new EnumDescriptor(31, 42, 32, "Volume", "cubic metre (m³): Volume (m³)"),
				new EnumDescriptor(32, 43, 33, "Velocity", "metres per second (m/s): Velocity (m/s)"),
				new EnumDescriptor(33, 44, 34, "Acceleration", "metres per second² (m/s²): Acceleration (m/s²)"),
				new EnumDescriptor(34, 45, 35, "Volumetric flow rate", "cubic metres per second (m³/s): Volumetric flow rate (m³/s)"),
				new EnumDescriptor(35, 46, 36, "Fuel efficiency", "metres/cubic metrr (m/m³): Fuel efficiency (m/m³)"),
				new EnumDescriptor(36, 47, 37, "Moment of mass", "kilogram metre (kg m): Moment of mass (M)"),
				new EnumDescriptor(37, 48, 38, "Density", "kilogram/cubic metre (kg/m³): Density (kg/m³)"),
				new EnumDescriptor(38, 49, 39, "Viscosity", "metre square/second (m²/s): Viscosity (m²/s)"),
				new EnumDescriptor(39, 50, 40, "Thermal conductivity", "watt per metre kelvin (W/m K): Thermal conductivity (W/m K)"),
				new EnumDescriptor(41, 51, 41, "Heat capacity", "joule per kelvin (J/K): Heat capacity (J/K)"),
				new EnumDescriptor(42, 52, 42, "Concentration", "parts per million: Concentration (ppm)"),
				new EnumDescriptor(43, 53, 43, "Rotational speed", "rotations per second (1/s): Rotational speed (1/s)"),
				new EnumDescriptor(44, 54, 44, "Angular velocity", "radian per second (rad/s): Angular velocity (rad/s)"),
				new EnumDescriptor(45, 55, 45, "Insolation", "watt per square metre: Insolation (W/m²)"),
				new EnumDescriptor(46, 56, 46, "Insolation energy", "watt seconds per square metre: Insolation energy (J/m²)"),
				new EnumDescriptor(47, 57, 47, "Electric conductivity", "siemens per metre: Electric conductivity (S/m)"),
				new EnumDescriptor(48, 58, 48, "Temperature change rate", "kelvin per second: Temperature change rate (K/s)"),
				new EnumDescriptor(49, 59, 49, "Pressure change rate", "pascal per second: Pressure change rate (Pa/s)"),
				new EnumDescriptor(50, 60, 50, "Specific heat", "joule per kilogram per kelvin: Specific heat (J/kg K)"),
				new EnumDescriptor(51, 61, 51, "Apparent power", "volt ampere (VA): Apparent power (VA)"),
				new EnumDescriptor(52, 62, 52, "Real power", "watts (I² R): Real power (W)"),
				new EnumDescriptor(53, 63, 53, "Reactive power", "volt ampere reactive (V I sin(theta)): Reactive power (VAr)"),
				new EnumDescriptor(54, 64, 54, "Phase angle", "degrees: Phase angle (phi)"),
				new EnumDescriptor(55, 65, 55, "Power factor", "dimensionless: Power factor (cos(phi))"),
				new EnumDescriptor(56, 66, 56, "Volt seconds", "volt seconds (Ws/A): Volt second (Vs)"),
				new EnumDescriptor(57, 67, 57, "Volts squared", "volt squared (W²/A²): Volt squared (V²)"),
				new EnumDescriptor(58, 68, 58, "Amp seconds", "amp second (As): Amp second (As)"),
				new EnumDescriptor(59, 69, 59, "Amps squared", "amp square (A²): Amp squared (A²)"),
				new EnumDescriptor(60, 70, 60, "Amps squared time", "amp squared time (A²t): Amps squared time (A²t)"),
				new EnumDescriptor(61, 71, 61, "Apparent energy", "volt ampere hours: Apparent energy (VAh)"),
				new EnumDescriptor(62, 72, 62, "Real energy", "watt hours: Real energy (Wh)"),
				new EnumDescriptor(63, 73, 63, "Reactive energy", "volt ampere reactive hours: Reactive energy (VArh)"),
				new EnumDescriptor(64, 74, 64, "Magnetic flux", "volts per hertz: Magnetic flux (V/Hz)"),
				new EnumDescriptor(65, 75, 65, "Rate of change of frequency", "hertz per second: Rate of change of frequency (Hz/s)"),
				new EnumDescriptor(66, 76, 66, "Number of characters", "characters: Number of characters (char)"),
				new EnumDescriptor(67, 77, 67, "Baud", "characters per second: Baud (char/s)"),
				new EnumDescriptor(68, 78, 68, "Turbine inertia", "kg square metre: Turbine inertia (kgm²)"),
				new EnumDescriptor(69, 79, 69, "Sound pressure level", "decibel: Sound pressure level (dB)"),
				new EnumDescriptor(70, 80, 70, "Heat rate", "joule per watt-hour: Heat rate (J/Wh)"),
				new EnumDescriptor(71, 81, 71, "Ramp rate", "watt per second: Ramp rate (W/s)"),
				new EnumDescriptor(72, 82, 72, "Flow rate", "litres per second: Flow rate (l/s)"),
				new EnumDescriptor(73, 83, 73, "Power level", "power measurement relative to 1 mW: Power level (dBm)"),
				new EnumDescriptor(74, 84, 74, "Time", "hour: Time (h)"),
				new EnumDescriptor(75, 85, 75, "Time", "minute: Time (min)"),
				new EnumDescriptor(76, 86, 76, "Electric resistance per length", "Ohm per metre: Electric resistance per length (Ohm/m)"),
				new EnumDescriptor(77, 87, 77, "Percentage per second", "Percentage per second (percent/s)"),
			};
		}
	}
}
