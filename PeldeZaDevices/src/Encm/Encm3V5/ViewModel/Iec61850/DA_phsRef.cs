/*
 * Defines the phase-reference enumeration, which offers the three phases A, B and C.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System.Collections.Generic;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850 {
    public class DA_phsRef : DA_ENUMERATED {
        public DA_phsRef(ModelNode parentNode, TypeFunctionalConstrain fc, string name)
          : this(parentNode, fc, name, false) {
        }

        public DA_phsRef(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
          : base(parentNode, fc, name, mandatory) {
            // A is 0, B is 1 and C is 2; each entry repeats its number three times and its name as
            // the description.
            ListValues = new List<EnumDescriptor> {
        new EnumDescriptor(0, 0, 0, "A", "A"),
        new EnumDescriptor(1, 1, 1, "B", "B"),
        new EnumDescriptor(2, 2, 2, "C", "C")
      };
        }
    }
}
