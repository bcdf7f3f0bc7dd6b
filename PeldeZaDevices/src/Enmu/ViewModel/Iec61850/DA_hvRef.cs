/*
 * An enumerated attribute with fundamental, rms and absolute as choices, numbered 0 to 2.
 */
using System.Collections.Generic;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    public class DA_hvRef : DA_ENUMERATED
    {
        /// <summary>
        /// Creates the attribute as not mandatory.
        /// </summary>
        public DA_hvRef(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false) { }
        public DA_hvRef(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
        {
            // Index, Value and EnumIndex agree per entry, and the list is built anew for each
            // instance.
            ListValues = new List<EnumDescriptor>()
            {
                new EnumDescriptor { Index=0, Value=0, EnumIndex = 0, Name = "fundamental", Text="fundamental" },
                new EnumDescriptor { Index=1, Value=1, EnumIndex = 1, Name = "rms", Text="rms" },
                new EnumDescriptor { Index=2, Value=2, EnumIndex = 2, Name = "absolute", Text="absolute" },
            };
        }
    }
}
