/*
 * Limits an enumerated attribute to two choices, pulse at 0 and persistent at 1. The four-argument
 * constructor sets them in ListValues, and the three-argument constructor forwards to it with
 * mandatory false.
 */
using System.Collections.Generic;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    public class DA_PulseConfig_cmdQual : DA_ENUMERATED
    {
        public DA_PulseConfig_cmdQual(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false)
        {
        }

        public DA_PulseConfig_cmdQual(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
            : base(parentNode, fc, name, mandatory)
        {
            ListValues = new List<EnumDescriptor>()
            {
                                       new EnumDescriptor(0, 0, 0, "pulse", "pulse"),
                        new EnumDescriptor(1, 1, 1, "persistent", "persistent"),
            };
        }


    }
}
