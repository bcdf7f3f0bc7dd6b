/*
 * Defines the switch-type enumeration, replacing the base value list with four fixed switch kinds.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System.Collections.Generic;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850 {
    public class DA_ENS_SwTyp : DA_ENUMERATED {
        public DA_ENS_SwTyp(ModelNode parentNode, TypeFunctionalConstrain fc, string name)
          : this(parentNode, fc, name, false) {
        }

        public DA_ENS_SwTyp(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
          : base(parentNode, fc, name, mandatory) {
            // Load Break is 0, 1, 1 and High Speed Earthing Switch is 3, 4, 4; the first number is
            // zero-based and the others are one-based.
            ListValues = new List<EnumDescriptor> {
        new EnumDescriptor(0, 1, 1, "Load Break", "Load Break"),
        new EnumDescriptor(1, 2, 2, "Disconnector", "Disconnector"),
        new EnumDescriptor(2, 3, 3, "Earthing Switch", "Earthing Switch"),
        new EnumDescriptor(3, 4, 4, "High Speed Earthing Switch", "High Speed Earthing Switch")
      };
        }
    }
}
