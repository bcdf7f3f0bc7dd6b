/*
 * Fills an enumerated attribute with the seven weekdays as its allowed values, assigned to the
 * inherited ListValues in the constructor. The three-argument constructor passes mandatory as
 * false.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System.Collections.Generic;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class DA_CalendarTime_weekDay : DA_ENUMERATED
    {
        public DA_CalendarTime_weekDay(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false) { }
        public DA_CalendarTime_weekDay(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) :
            base(parentNode, fc, name, mandatory)
        {
            // Days are numbered 1 to 7 starting from Monday, so Sunday is 7 and no entry carries
            // 0. Reordering or renumbering these entries changes which day each stored number
            // selects.
            ListValues =   new List<EnumDescriptor>()      
                {
                    new EnumDescriptor(1, 1, 1, "Monday","Monday"),
                    new EnumDescriptor(2, 2, 2, "Tuesday","Tuesday"),
                    new EnumDescriptor(3, 3, 3, "Wednesday","Wednesday"),
                    new EnumDescriptor(4, 4, 4, "Thursday","Thursday"),
                    new EnumDescriptor(5, 5, 5, "Friday","Friday"),
                    new EnumDescriptor(6, 6, 6, "Saturday","Saturday"),
                    new EnumDescriptor(7, 7, 7, "Sunday","Sunday")
                };
        }
    }
 }
