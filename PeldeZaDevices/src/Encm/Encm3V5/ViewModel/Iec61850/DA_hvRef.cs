/*
 * Defines a three-entry reference enumeration of fundamental, rms and absolute for the enumerated
 * base.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System.Collections.Generic;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850 {
    public class DA_hvRef : DA_ENUMERATED {
        public DA_hvRef(ModelNode parentNode, TypeFunctionalConstrain fc, string name)
          : this(parentNode, fc, name, false) {
        }

        public DA_hvRef(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
          : base(parentNode, fc, name, mandatory) {
            // Zero-based: fundamental is 0, rms is 1 and absolute is 2, with all three numbers
            // equal in each entry.
            ListValues = new List<EnumDescriptor> {
        new EnumDescriptor(0, 0, 0, "fundamental", "fundamental"),
        new EnumDescriptor(1, 1, 1, "rms", "rms"),
        new EnumDescriptor(2, 2, 2, "absolute", "absolute")
      };
        }
    }
}
