/*
 * Defines the per-phase direction enumeration, which matches the general direction list except
 * that it has no both entry.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System.Collections.Generic;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850 {
    public class DA_dirPhs : DA_ENUMERATED {
        public DA_dirPhs(ModelNode parentNode, TypeFunctionalConstrain fc, string name)
          : this(parentNode, fc, name, false) {
        }

        public DA_dirPhs(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
          : base(parentNode, fc, name, mandatory) {
            // Three entries numbered 0 to 2, with equal numbers and the name reused as the
            // description.
            ListValues = new List<EnumDescriptor> {
        new EnumDescriptor(0, 0, 0, "unknown", "unknown"),
        new EnumDescriptor(1, 1, 1, "forward", "forward"),
        new EnumDescriptor(2, 2, 2, "backward", "backward")
      };
        }
    }
}
