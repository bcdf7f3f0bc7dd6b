/*
 * Decimal multipliers coded 0 to 20 in declaration order, Yocto first and Yotta last, with None at
 * 10 in the middle.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    public enum DA_Unit_multiplier_Enum {  Yocto = 0,
                                        Zepto   , 
                                        Atto    , 
                                        Femto   , 
                                        Pico    , 
                                        Nano    , 
                                        Micro   , 
                                        Milli   , 
                                        Centi   , 
                                        Deci    ,
                                        /// <summary>
                                        /// Code minus 10 equals the power of ten only from Milli
                                        /// (7, meaning -3) to Kilo (13, meaning 3); Mega is 14 for
                                        /// a power of 6.
                                        /// </summary>
                                        None    ,
                                        Deca    , 
                                        Hecto   , 
                                        Kilo    , 
                                        Mega    , 
                                        Giga    , 
                                        Tera    , 
                                        Petra   , 
                                        Exa     , 
                                        Zetta   , 
                                        Yotta
    }                                           

}
