/*
 * Gives an enumerated attribute five severity levels in ListValues. The three-argument constructor
 * forwards with mandatory false.
 */
using System.Collections.Generic;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    public class DA_sev : DA_ENUMERATED
    {
        public DA_sev(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false)
        {
        }

        public DA_sev(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
            : base(parentNode, fc, name, mandatory)
        {
            // Unknown sits at 0 ahead of critical at 1. From critical to warning, the numbers rise
            // as severity falls.
            ListValues = new List<EnumDescriptor>()
            {
                        new EnumDescriptor(0, 0, 0, "unknown", "unknown") ,
                new EnumDescriptor(1, 1, 1, "critical", "critical") ,
                        new EnumDescriptor(2, 2, 2, "major", "major") ,
                new EnumDescriptor(3, 3, 3, "minor", "minor") ,
                        new EnumDescriptor(4, 4, 4, "warning", "warning") ,

            };
        }


    }
}
