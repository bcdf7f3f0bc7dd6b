/*
 * Sets up an enumerated attribute whose choices are the periods Hour through Year, replacing the
 * inherited ListValues once the base constructor has run.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System.Collections.Generic;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class DA_CalendarTime_occPer : DA_ENUMERATED
    {
        public DA_CalendarTime_occPer(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false) { }
        public DA_CalendarTime_occPer(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) :
            base(parentNode, fc, name, mandatory)
        {
            // Numbering starts at 0, unlike the month list, so Hour is 0 and Year is 4, with the
            // same number in all three numeric arguments.
            ListValues =   new List<EnumDescriptor>()      
                {
                    new EnumDescriptor(0, 0, 0, "Hour","Hour"),
                    new EnumDescriptor(1, 1, 1, "Day","Day"),
                    new EnumDescriptor(2, 2, 2, "Week","Week"),
                    new EnumDescriptor(3, 3, 3, "Month","Month"),
                    new EnumDescriptor(4, 4, 4, "Year","Year"),
                };
        }
    }
 }
