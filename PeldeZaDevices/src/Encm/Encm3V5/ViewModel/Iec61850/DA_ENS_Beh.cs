/*
 * Defines the behaviour enumeration with the same five entries and numbers as the mode lists: on,
 * blocked, test, test/blocked and off.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System.Collections.Generic;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850 {
    public class DA_ENS_Beh : DA_ENUMERATED {
        public DA_ENS_Beh(ModelNode parentNode, TypeFunctionalConstrain fc, string name)
          : this(parentNode, fc, name, false) {
        }

        public DA_ENS_Beh(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
          : base(parentNode, fc, name, mandatory) {
            // The first number runs 0 to 4 and the other two run 1 to 5, so test/blocked is 3, 4,
            // 4.
            ListValues = new List<EnumDescriptor> {
        new EnumDescriptor(0, 1, 1, "on", "on"),
        new EnumDescriptor(1, 2, 2, "blocked", "blocked"),
        new EnumDescriptor(2, 3, 3, "test", "test"),
        new EnumDescriptor(3, 4, 4, "test/blocked", "test/blocked"),
        new EnumDescriptor(4, 5, 5, "off", "off")
      };
        }
    }
}
