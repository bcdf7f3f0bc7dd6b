/*
 * Defines the auto-reclose state enumeration, replacing the base value list with eleven fixed
 * states after the base constructor has run.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System.Collections.Generic;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850 {
    public class DA_ENS_AutoRecSt : DA_ENUMERATED {
        public DA_ENS_AutoRecSt(ModelNode parentNode, TypeFunctionalConstrain fc, string name)
          : this(parentNode, fc, name, false) {
        }

        public DA_ENS_AutoRecSt(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
          : base(parentNode, fc, name, mandatory) {
            // The first number is zero-based (Ready 0 to Aborted 10), while the other two are
            // one-based (Ready 1 to Aborted 11); name and description are the same text in each
            // entry.
            ListValues = new List<EnumDescriptor> {
        new EnumDescriptor(0, 1, 1, "Ready", "Ready"),
        new EnumDescriptor(1, 2, 2, "In progress", "In progress"),
        new EnumDescriptor(2, 3, 3, "Successful", "Successful"),
        new EnumDescriptor(3, 4, 4, "Waiting for trip", "Waiting for trip"),
        new EnumDescriptor(4, 5, 5, "Trip issued by protection", "Trip issued by protection"),
        new EnumDescriptor(5, 6, 6, "Fault disappeared", "Fault disappeared"),
        new EnumDescriptor(6, 7, 7, "Wait to complete", "Wait to complete"),
        new EnumDescriptor(7, 8, 8, "Circuit breaker closed", "Circuit breaker closed"),
        new EnumDescriptor(8, 9, 9, "Cycle unsuccessful", "Cycle unsuccessful"),
        new EnumDescriptor(9, 10, 10, "Unsuccessful", "Unsuccessful"),
        new EnumDescriptor(10, 11, 11, "Aborted", "Aborted")
      };
        }
    }
}
