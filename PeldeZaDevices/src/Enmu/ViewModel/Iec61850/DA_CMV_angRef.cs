/*
 * An enumerated attribute whose choices are V, A and other, numbered 0 to 2 in Index, Value and
 * EnumIndex alike.
 */
using System.Collections.Generic;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    public class DA_CMV_angRef : DA_ENUMERATED
    {
        public DA_CMV_angRef(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false) { }
        /// <summary>
        /// Replaces whatever ListValues holds after the base constructor; the three-argument form
        /// passes mandatory as false.
        /// </summary>
        public DA_CMV_angRef(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
        {
            ListValues = new List<EnumDescriptor>()
            {
                new EnumDescriptor { Index=0, Value=0, EnumIndex = 0, Name = "V", Text="V" },
                new EnumDescriptor { Index=1, Value=1, EnumIndex = 1, Name = "A", Text="A" },
                new EnumDescriptor { Index=2, Value=2, EnumIndex = 2, Name = "other", Text="other" },
            };
        }
    }
}
