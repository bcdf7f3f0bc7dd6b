/*
 * SI unit codes for data attributes. Only the first code is explicit, so each member is one above
 * the previous, from None at 1 to Percentage_per_second at 77. The default value 0 names no unit.
 * Inserting or removing a member moves every later code, and a stored or transmitted number would
 * then read as another unit.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    public enum DA_Unit_SIUnit_Enum {None = 1,
                                    Length, 
                                    Mass, 
                                    Time, 
                                    Current,
                                    Temperature, 
                                    Amount_of_substance,
                                    Luminous_intensity,
                                    /// <summary>
                                    /// Degree is code 9 and radian code 10, so a change between the
                                    /// two codes calls for converting the value as well.
                                    /// </summary>
                                    Plane_angle_deg, // Degree — не SI: 2π rad = 360 deg
                                    Plane_angle_rad, // Radian — SI: м/м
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
                                    /// <summary>
                                    /// Magnetic_flux_weber is code 27.
                                    /// </summary>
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
                                    /// <summary>
                                    /// Apparent_power 51, Real_power 52 and Reactive_power 53
                                    /// follow one another, as do the energies 61 to 63 below.
                                    /// </summary>
                                    Apparent_power,
                                    Real_power,
                                    Reactive_power,
                                    Phase_angle,
                                    /// <summary>
                                    /// Power_factor is code 55.
                                    /// </summary>
                                    Power_factor, // Степень несоответствия кривой тока синусоиде (cos φ) - pu
                                    Volt_seconds,
                                    Volts_squared,
                                    Amp_seconds,
                                    Amps_squared,
                                    Amps_squared_time,
                                    Apparent_energy,
                                    Real_energy,
                                    Reactive_energy,
                                    /// <summary>
                                    /// Magnetic_flux has its own code, 64, so it never compares
                                    /// equal to Magnetic_flux_weber (27), though both name magnetic
                                    /// flux.
                                    /// </summary>
                                    Magnetic_flux, //!!! DUPLICATE of Magnetic_flux_weber
                                    Rate_of_change_of_frequency,
                                    Number_of_characters, // count of symbols
                                    Baud, // symbols per second. Symbol can be coded on more that one bit or phase or voltage level 
                                    Turbine_inertia,
                                    Sound_pressure_level,
                                    Heat_rate,
                                    Ramp_rate,
                                    Flow_rate,
                                    Power_level,
                                    /// <summary>
                                    /// Time_hour 74 and Time_Minute 75 are codes separate from Time
                                    /// (4).
                                    /// </summary>
                                    Time_hour,
                                    Time_Minute,
                                    Electric_resistance_per_length,
                                    /// <summary>
                                    /// Percentage_per_second is the last code, 77; a member added
                                    /// after it takes 78 without moving any other.
                                    /// </summary>
                                    Percentage_per_second
    }

}
