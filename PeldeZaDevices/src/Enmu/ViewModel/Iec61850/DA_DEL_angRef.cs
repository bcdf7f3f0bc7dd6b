/*
 * An enumerated attribute that offers eleven angle references: three phase voltages, three phase
 * currents, three phase-to-phase voltages, and Vother and Aother.
 */
using System.Collections.Generic;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    public class DA_DEL_angRef : DA_ENUMERATED
    {
        /// <summary>
        /// The three-argument form marks the attribute as not mandatory.
        /// </summary>
        public DA_DEL_angRef(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false) { }
        public DA_DEL_angRef(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
        {
            // Index, Value and EnumIndex match for every entry and run 0 to 10, so an entry's
            // position equals its value. The list is built anew per instance, so a change to one
            // attribute's list leaves the others alone.
            ListValues = new List<EnumDescriptor>()
            {
                new EnumDescriptor { Index=0, Value=0, EnumIndex = 0, Name = "Va", Text="Va" },
                new EnumDescriptor { Index=1, Value=1, EnumIndex = 1, Name = "Vb", Text="Vb" },
                new EnumDescriptor { Index=2, Value=2, EnumIndex = 2, Name = "Vc", Text="Vc" },
                new EnumDescriptor { Index=3, Value=3, EnumIndex = 3, Name = "Aa", Text="Aa" },
                new EnumDescriptor { Index=4, Value=4, EnumIndex = 4, Name = "Ab", Text="Ab" },
                new EnumDescriptor { Index=5, Value=5, EnumIndex = 5, Name = "Ac", Text="Ac" },
                new EnumDescriptor { Index=6, Value=6, EnumIndex = 6, Name = "Vab", Text="Vab" },
                new EnumDescriptor { Index=7, Value=7, EnumIndex = 7, Name = "Vbc", Text="Vbc" },
                new EnumDescriptor { Index=8, Value=8, EnumIndex = 8, Name = "Vca", Text="Vca" },
                new EnumDescriptor { Index=9, Value=9, EnumIndex = 9, Name = "Vother", Text="Vother" },
                new EnumDescriptor { Index=10, Value=10, EnumIndex = 10, Name = "Aother", Text="Aother" },
            };
        }
    }
}
