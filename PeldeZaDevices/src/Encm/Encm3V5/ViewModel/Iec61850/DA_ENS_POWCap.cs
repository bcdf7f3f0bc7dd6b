/*
 * Defines an operating-capability enumeration of four entries, from None to Close and Open.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System.Collections.Generic;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850 {
    public class DA_ENS_POWCap : DA_ENUMERATED {
        public DA_ENS_POWCap(ModelNode parentNode, TypeFunctionalConstrain fc, string name)
          : this(parentNode, fc, name, false) {
        }

        public DA_ENS_POWCap(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
          : base(parentNode, fc, name, mandatory) {
            // Close comes before Open here, unlike the switch list. The first number runs 0 to 3,
            // and the others run 1 to 4.
            ListValues = new List<EnumDescriptor> {
        new EnumDescriptor(0, 1, 1, "None", "None"),
        new EnumDescriptor(1, 2, 2, "Close", "Close"),
        new EnumDescriptor(2, 3, 3, "Open", "Open"),
        new EnumDescriptor(3, 4, 4, "Close and Open", "Close and Open")
      };
        }
    }
}
