/*
 * Builds a fixed two-entry value list for an enumerated attribute, where each entry's position,
 * value and ordinal are equal. The three-argument constructor chains to the four-argument one,
 * which assigns the list after the base constructor has run.
 */
using System.Collections.Generic;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    /// <summary>
    /// Enumerated attribute choosing the sequence type, with 0 for pos-neg-zero and 1 for
    /// dir-quad-zero.
    /// </summary>
    public class DA_seqT : DA_ENUMERATED
    {
        /// <summary>
        /// Forwards with mandatory set to false, so the attribute is optional.
        /// </summary>
        public DA_seqT(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false)
        {
        }

        public DA_seqT(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
            : base(parentNode, fc, name, mandatory)
        {
            // Assigned only after the base constructor returns.
            ListValues = new List<EnumDescriptor>()
            {
                        new EnumDescriptor(0, 0, 0, "pos-neg-zero", "pos-neg-zero") ,
                new EnumDescriptor(1, 1, 1, "dir-quad-zero", "dir-quad-zero") ,

            };
        }


    }
}
