/*
 * Gives an enumerated attribute five range levels in ListValues. The three-argument constructor
 * forwards with mandatory false.
 */
using System.Collections.Generic;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    public class DA_range : DA_ENUMERATED
    {
        public DA_range(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode,fc, name, false)
        {
        }

        public DA_range(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
            : base(parentNode, fc, name, mandatory)
        {
            // Numbers run normal 0, high 1, low 2, high-high 3 and low-low 4. The order alternates
            // high and low sides rather than ranking them from lowest to highest.
            ListValues = new List<EnumDescriptor>()
            {
                        new EnumDescriptor(0, 0, 0, "normal", "normal"),
                new EnumDescriptor(1, 1, 1, "high", "high"),
                        new EnumDescriptor(2, 2, 2, "low", "low"),
                new EnumDescriptor(3, 3, 3, "high-high", "high-high"),
                        new EnumDescriptor(4, 4, 4, "low-low", "low-low"),

            };
        }


    }
}
