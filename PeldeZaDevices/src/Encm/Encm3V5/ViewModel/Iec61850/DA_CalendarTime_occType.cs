/*
 * Defines the occurrence-type enumeration for a calendar-time attribute, replacing the base value
 * list with five fixed entries.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System.Collections.Generic;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850 {
    public class DA_CalendarTime_occType : DA_ENUMERATED {
        public DA_CalendarTime_occType(ModelNode parentNode, TypeFunctionalConstrain fc, string name)
          : this(parentNode, fc, name, false) {
        }

        public DA_CalendarTime_occType(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
          : base(parentNode, fc, name, mandatory) {
            // The list is zero-based, from Time at 0 to DayOfYear at 4; name and description are
            // identical in every entry.
            ListValues = new List<EnumDescriptor> {
        new EnumDescriptor(0, 0, 0, "Time", "Time"),
        new EnumDescriptor(1, 1, 1, "WeekDay", "WeekDay"),
        new EnumDescriptor(2, 2, 2, "WeekOfYear", "WeekOfYear"),
        new EnumDescriptor(3, 3, 3, "DayOfMonth", "DayOfMonth"),
        new EnumDescriptor(4, 4, 4, "DayOfYear", "DayOfYear")
      };
        }
    }
}
