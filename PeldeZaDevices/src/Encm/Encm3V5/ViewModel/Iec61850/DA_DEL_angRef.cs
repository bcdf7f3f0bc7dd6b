/*
 * Defines the angle-reference enumeration, giving the enumerated base eleven fixed entries.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System.Collections.Generic;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850 {
    public class DA_DEL_angRef : DA_ENUMERATED {
        public DA_DEL_angRef(ModelNode parentNode, TypeFunctionalConstrain fc, string name)
          : this(parentNode, fc, name, false) {
        }

        public DA_DEL_angRef(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
          : base(parentNode, fc, name, mandatory) {
            // The entries are numbered 0 (Va) to 10 (Aother), with the three numbers equal and the
            // name matching the description in each.
            ListValues = new List<EnumDescriptor> {
        new EnumDescriptor(0, 0, 0, "Va", "Va"),
        new EnumDescriptor(1, 1, 1, "Vb", "Vb"),
        new EnumDescriptor(2, 2, 2, "Vc", "Vc"),
        new EnumDescriptor(3, 3, 3, "Aa", "Aa"),
        new EnumDescriptor(4, 4, 4, "Ab", "Ab"),
        new EnumDescriptor(5, 5, 5, "Ac", "Ac"),
        new EnumDescriptor(6, 6, 6, "Vab", "Vab"),
        new EnumDescriptor(7, 7, 7, "Vbc", "Vbc"),
        new EnumDescriptor(8, 8, 8, "Vca", "Vca"),
        new EnumDescriptor(9, 9, 9, "Vother", "Vother"),
        new EnumDescriptor(10, 10, 10, "Aother", "Aother")
      };
        }
    }
}
