/*
 * Gives an enumerated attribute two choices, pulse and persistent, set on ListValues in the
 * constructor.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System.Collections.Generic;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class DA_PulseConfig_cmdQual : DA_ENUMERATED
    {
        public DA_PulseConfig_cmdQual(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false) { }
        public DA_PulseConfig_cmdQual(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) :
            base(parentNode, fc, name, mandatory)
        {
            // pulse is 0 and persistent is 1, each number repeated in all three numeric arguments.
            ListValues =   new List<EnumDescriptor>()      
                {
                    new EnumDescriptor(0, 0, 0, "pulse","pulse"),
                    new EnumDescriptor(1, 1, 1, "persistent","persistent"),
                };
        }
    }
 }
