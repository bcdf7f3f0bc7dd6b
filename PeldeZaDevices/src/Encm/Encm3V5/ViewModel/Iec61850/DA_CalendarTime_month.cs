/*
 * Defines the month enumeration for a calendar-time data attribute by giving the enumerated base a
 * fixed list of twelve entries once the base constructor has run.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System.Collections.Generic;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850 {
    public class DA_CalendarTime_month : DA_ENUMERATED {
        public DA_CalendarTime_month(ModelNode parentNode, TypeFunctionalConstrain fc, string name)
          : this(parentNode, fc, name, false) {
        }

        /// <summary>
        /// The three-argument constructor chains here with mandatory set to false, so both
        /// constructors build the same list.
        /// </summary>
        public DA_CalendarTime_month(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
          : base(parentNode, fc, name, mandatory) {
            // In each entry all three numbers are equal, running from 1 for January to 12 for
            // December, so this list has no zero entry.
            ListValues = new List<EnumDescriptor> {
        new EnumDescriptor(1, 1, 1, "January", "January"),
        new EnumDescriptor(2, 2, 2, "February", "February"),
        new EnumDescriptor(3, 3, 3, "March", "March"),
        new EnumDescriptor(4, 4, 4, "April", "April"),
        new EnumDescriptor(5, 5, 5, "May", "May"),
        new EnumDescriptor(6, 6, 6, "June", "June"),
        new EnumDescriptor(7, 7, 7, "July", "July"),
        new EnumDescriptor(8, 8, 8, "August", "August"),
        new EnumDescriptor(9, 9, 9, "September", "September"),
        new EnumDescriptor(10, 10, 10, "October", "October"),
        new EnumDescriptor(11, 11, 11, "November", "November"),
        new EnumDescriptor(12, 12, 12, "December", "December")
      };
        }
    }
}
