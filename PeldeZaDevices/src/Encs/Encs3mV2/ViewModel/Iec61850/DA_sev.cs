/*
 * Defines an enumerated data attribute for severity with five choices written into the inherited
 * ListValues.
 */
using System.Collections.Generic;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class DA_sev : DA_ENUMERATED
    {
        public DA_sev(ModelNode parentNode, TypeFunctionalConstrain fc, string name)
           : this(parentNode, fc, name, false)
        {

        }

        public DA_sev(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
        {
           // Each choice uses its position, 0 to 4, in all three numeric slots: unknown at 0, then
           // critical at 1, down to warning at 4.
           ListValues = new List<EnumDescriptor>
           {
              new EnumDescriptor(0, 0, 0, "unknown", "unknown"),
              new EnumDescriptor(1, 1, 1, "critical", "critical"),
              new EnumDescriptor(2, 2, 2, "major", "major"),
              new EnumDescriptor(3, 3, 3, "minor", "minor"),
              new EnumDescriptor(4, 4, 4, "warning", "warning"),
           };          
        }
    }
}   
