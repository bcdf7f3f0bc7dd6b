/*
 * Defines the weekday enumeration for a calendar-time attribute, replacing the base value list
 * after the base constructor runs.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System.Collections.Generic;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850 {
    public class DA_CalendarTime_weekDay : DA_ENUMERATED {
        public DA_CalendarTime_weekDay(ModelNode parentNode, TypeFunctionalConstrain fc, string name)
          : this(parentNode, fc, name, false) {
        }

        public DA_CalendarTime_weekDay(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
          : base(parentNode, fc, name, mandatory) {
            // Seven entries numbered 1 for Monday to 7 for Sunday, so Monday comes first and no
            // entry uses zero.
            ListValues = new List<EnumDescriptor> {
        new EnumDescriptor(1, 1, 1, "Monday", "Monday"),
        new EnumDescriptor(2, 2, 2, "Tuesday", "Tuesday"),
        new EnumDescriptor(3, 3, 3, "Wednesday", "Wednesday"),
        new EnumDescriptor(4, 4, 4, "Thursday", "Thursday"),
        new EnumDescriptor(5, 5, 5, "Friday", "Friday"),
        new EnumDescriptor(6, 6, 6, "Saturday", "Saturday"),
        new EnumDescriptor(7, 7, 7, "Sunday", "Sunday")
      };
        }
    }
}
