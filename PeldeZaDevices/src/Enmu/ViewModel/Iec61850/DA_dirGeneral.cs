/*
 * An enumerated attribute that offers unknown, forward, backward and both, numbered 0 to 3.
 */
using System.Collections.Generic;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    public class DA_dirGeneral : DA_ENUMERATED
    {
        /// <summary>
        /// Creates the attribute as not mandatory.
        /// </summary>
        public DA_dirGeneral(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false) { }
        public DA_dirGeneral(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
        {
            // Same names as DA_dirPhs plus both at 3; Index, Value and EnumIndex are equal for
            // each entry.
            ListValues = new List<EnumDescriptor>()
            {
                new EnumDescriptor { Index=0, Value=0, EnumIndex = 0, Name = "unknown", Text="unknown" },
                new EnumDescriptor { Index=1, Value=1, EnumIndex = 1, Name = "forward", Text="forward" },
                new EnumDescriptor { Index=2, Value=2, EnumIndex = 2, Name = "backward", Text="backward" },
                new EnumDescriptor { Index=3, Value=3, EnumIndex = 3, Name = "both", Text="both" },
            };
        }
    }
}
