/*
 * Gives an enumerated attribute the 21 SI decimal prefixes as its choices, from Yocto to Yotta.
 * The four-argument constructor sets them in ListValues after the base constructor runs, and the
 * three-argument constructor forwards with mandatory false.
 */
using System.Collections.Generic;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    public class DA_Unit_multiplier : DA_ENUMERATED
    {
        public DA_Unit_multiplier(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false)
        {
        }

        public DA_Unit_multiplier(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
            : base(parentNode, fc, name, mandatory)
        {
            // The second number is the power of ten each prefix stands for. Kilo with 3 scales by
            // 1000, and Milli with -3 scales by 0.001. Steps are 3 apart, except from -3 to 3,
            // where every step of 1 has its own entry. The third number is the position, 0 to 20,
            // with None at 10. The first number is 0 for every entry, so it cannot tell entries
            // apart.
            ListValues = new List<EnumDescriptor>()
            {
                        new EnumDescriptor(0, -24, 0, "Yocto", "y") ,
                new EnumDescriptor(0, -21, 1, "Zepto", "z") ,
                        new EnumDescriptor(0, -18, 2, "Atto", "a") ,
                new EnumDescriptor(0, -15, 3, "Femto", "f") ,
                        new EnumDescriptor(0, -12, 4, "Pico", "p") ,
                new EnumDescriptor(0, -9, 5, "Nano", "n") ,
                        new EnumDescriptor(0, -6, 6, "Micro", "µ") ,
                new EnumDescriptor(0, -3, 7, "Milli", "m") ,
                        new EnumDescriptor(0, -2, 8, "Centi", "c") ,
                 new EnumDescriptor(0, -1, 9, "Deci", "d") ,
                         new EnumDescriptor(0, 0, 10, "None", "0") ,
                 new EnumDescriptor(0, 1, 11, "Deca", "da") ,
                        new EnumDescriptor(0, 2, 12, "Hecto", "h") ,
                new EnumDescriptor(0, 3, 13, "Kilo", "k") ,
                        new EnumDescriptor(0, 6, 14, "Mega", "M") ,
                new EnumDescriptor(0, 9, 15, "Giga", "G") ,
                        new EnumDescriptor(0, 12, 16, "Tera", "T") ,
                new EnumDescriptor(0, 15, 17, "Petra", "P") ,
                        new EnumDescriptor(0, 18, 18, "Exa", "E") ,
                new EnumDescriptor(0, 21, 19, "Zetta", "Z") ,
                        new EnumDescriptor(0, 24, 20, "Yotta", "Y") ,
            };
        }


    }
}
