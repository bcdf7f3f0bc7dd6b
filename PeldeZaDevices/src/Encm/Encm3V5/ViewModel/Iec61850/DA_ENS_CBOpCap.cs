/*
 * Defines the breaker operating-capability enumeration, giving the enumerated base seven fixed
 * entries.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System.Collections.Generic;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850 {
    public class DA_ENS_CBOpCap : DA_ENUMERATED {
        public DA_ENS_CBOpCap(ModelNode parentNode, TypeFunctionalConstrain fc, string name)
          : this(parentNode, fc, name, false) {
        }

        public DA_ENS_CBOpCap(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
          : base(parentNode, fc, name, mandatory) {
            // Entries step from None through longer open-close sequences to more; the first number
            // runs 0 to 6 and the other two run 1 to 7.
            ListValues = new List<EnumDescriptor> {
        new EnumDescriptor(0, 1, 1, "None", "None"),
        new EnumDescriptor(1, 2, 2, "Open", "Open"),
        new EnumDescriptor(2, 3, 3, "Close-Open", "Close-Open"),
        new EnumDescriptor(3, 4, 4, "Open-Close-Open", "Open-Close-Open"),
        new EnumDescriptor(4, 5, 5, "Close-Open-Close-Open", "Close-Open-Close-Open"),
        new EnumDescriptor(5, 6, 6, "Open-Close-Open-Close-Open", "Open-Close-Open-Close-Open"),
        new EnumDescriptor(6, 7, 7, "more", "more")
      };
        }
    }
}
