/*
 * Defines a start/stop state enumeration, replacing the base value list with five fixed states.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System.Collections.Generic;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850 {
    public class DA_ENS_GnSt : DA_ENUMERATED {
        public DA_ENS_GnSt(ModelNode parentNode, TypeFunctionalConstrain fc, string name)
          : this(parentNode, fc, name, false) {
        }

        public DA_ENS_GnSt(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
          : base(parentNode, fc, name, mandatory) {
            // Stopped through Disabled take first numbers 0 to 4 and second and third numbers 1 to
            // 5.
            ListValues = new List<EnumDescriptor> {
        new EnumDescriptor(0, 1, 1, "Stopped", "Stopped"),
        new EnumDescriptor(1, 2, 2, "Stopping", "Stopping"),
        new EnumDescriptor(2, 3, 3, "Started", "Started"),
        new EnumDescriptor(3, 4, 4, "Starting", "Starting"),
        new EnumDescriptor(4, 5, 5, "Disabled", "Disabled")
      };
        }
    }
}
