/*
 * An enumerated attribute whose ListValues offers three choices: V, A and other. Its basic and
 * mapping types come from DA_ENUMERATED, and the three-argument constructor makes it
 * non-mandatory.
 */
using System.Collections.Generic;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class DA_CMV_angRef : DA_ENUMERATED
    {
        public DA_CMV_angRef(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false) { }
        public DA_CMV_angRef(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
        {
            ListValues = new List<EnumDescriptor>
            {
                new EnumDescriptor(0,0,0,"V","V"),
                new EnumDescriptor(1,1,1,"A","A"),
                new EnumDescriptor(2,2,2,"other","other")
            };
        }
    }
}
