using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System.Collections.Generic;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850 {
    /// <summary>
    /// Defines a two-value command-qualifier enumeration: pulse at 0 and persistent at 1.
    /// </summary>
    public class DA_PulseConfig_cmdQual : DA_ENUMERATED {
        public DA_PulseConfig_cmdQual(ModelNode parentNode, TypeFunctionalConstrain fc, string name)
          : this(parentNode, fc, name, false) {
        }

        public DA_PulseConfig_cmdQual(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
          : base(parentNode, fc, name, mandatory) {
            // Both entries carry equal numbers, and each uses its name as its description.
            ListValues = new List<EnumDescriptor> {
        new EnumDescriptor(0, 0, 0, "pulse", "pulse"),
        new EnumDescriptor(1, 1, 1, "persistent", "persistent")
      };
        }
    }
}
