using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850 {
    /// <summary>
    /// Defines the select-before-operate class enumeration, which lists two classes and then leaves
    /// only one selectable.
    /// </summary>
    public class DA_SboClasses : DA_ENUMERATED {
        public DA_SboClasses(ModelNode parentNode, TypeFunctionalConstrain fc, string name)
          : this(parentNode, fc, name, false) {
        }

        public DA_SboClasses(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
          : base(parentNode, fc, name, mandatory) {
            ListValues = new List<EnumDescriptor> {
        new EnumDescriptor(0, 0, 0, "operate-once", "operate-once"),
        new EnumDescriptor(1, 1, 1, "operate-many", "operate-many")
      };
            // After filtering, only operate-once, with EnumIndex 0, remains, so operate-many is
            // never offered.
            ListValues = ListValues.Where(m => m.EnumIndex == 0).ToList();
        }
    }
}
