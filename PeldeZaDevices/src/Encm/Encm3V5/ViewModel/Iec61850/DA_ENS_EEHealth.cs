/*
 * Defines a three-level health enumeration of Ok, Warning and Alarm for the enumerated base.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System.Collections.Generic;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850 {
    public class DA_ENS_EEHealth : DA_ENUMERATED {
        public DA_ENS_EEHealth(ModelNode parentNode, TypeFunctionalConstrain fc, string name)
          : this(parentNode, fc, name, false) {
        }

        public DA_ENS_EEHealth(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
          : base(parentNode, fc, name, mandatory) {
            // The first number runs 0 to 2 and the other two run 1 to 3, so Alarm is 2, 3, 3.
            ListValues = new List<EnumDescriptor> {
        new EnumDescriptor(0, 1, 1, "Ok", "Ok"),
        new EnumDescriptor(1, 2, 2, "Warning", "Warning"),
        new EnumDescriptor(2, 3, 3, "Alarm", "Alarm")
      };
        }
    }
}
