/*
 * Defines the general direction enumeration with four entries: unknown, forward, backward and
 * both.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System.Collections.Generic;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850 {
    public class DA_dirGeneral : DA_ENUMERATED {
        public DA_dirGeneral(ModelNode parentNode, TypeFunctionalConstrain fc, string name)
          : this(parentNode, fc, name, false) {
        }

        public DA_dirGeneral(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
          : base(parentNode, fc, name, mandatory) {
            // The numbers run from 0 for unknown to 3 for both, and all three numbers are equal in
            // each entry.
            ListValues = new List<EnumDescriptor> {
        new EnumDescriptor(0, 0, 0, "unknown", "unknown"),
        new EnumDescriptor(1, 1, 1, "forward", "forward"),
        new EnumDescriptor(2, 2, 2, "backward", "backward"),
        new EnumDescriptor(3, 3, 3, "both", "both")
      };
        }
    }
}
