/*
 * Limits an enumerated attribute to the phase references A, B and C, numbered 0, 1 and 2 in all
 * three numbers of each entry. The three-argument constructor forwards with mandatory false.
 */
using System.Collections.Generic;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    public class DA_phsRef : DA_ENUMERATED
    {
        public DA_phsRef(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false)
        {
        }

        public DA_phsRef(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
            : base(parentNode, fc, name, mandatory)
        {
            ListValues = new List<EnumDescriptor>()
            {
                        new EnumDescriptor(0, 0, 0, "A", "A") ,
                new EnumDescriptor(1, 1, 1, "B", "B") ,
                        new EnumDescriptor(2, 2, 2, "C", "C") ,
            };
        }


    }
}
