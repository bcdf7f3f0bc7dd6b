/*
 * Defines the sequence-type enumeration with two entries: pos-neg-zero and dir-quad-zero.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System.Collections.Generic;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850 {
    public class DA_seqT : DA_ENUMERATED {
        public DA_seqT(ModelNode parentNode, TypeFunctionalConstrain fc, string name)
          : this(parentNode, fc, name, false) {
        }

        public DA_seqT(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
          : base(parentNode, fc, name, mandatory) {
            // pos-neg-zero is 0 and dir-quad-zero is 1, with equal numbers in each entry and the
            // name used as the description.
            ListValues = new List<EnumDescriptor> {
        new EnumDescriptor(0, 0, 0, "pos-neg-zero", "pos-neg-zero"),
        new EnumDescriptor(1, 1, 1, "dir-quad-zero", "dir-quad-zero")
      };
        }
    }
}
