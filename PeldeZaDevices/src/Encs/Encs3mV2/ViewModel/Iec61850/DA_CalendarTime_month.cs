/*
 * Gives a calendar month attribute its twelve enumeration choices, built in the constructor and
 * stored in the inherited ListValues after the base constructor has run. The three-argument
 * constructor forwards to the full one with mandatory set to false.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System.Collections.Generic;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class DA_CalendarTime_month : DA_ENUMERATED
    {
        public DA_CalendarTime_month(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false) { }
        public DA_CalendarTime_month(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) :
            base(parentNode, fc, name, mandatory)
        {
            // Months are numbered from 1, so no entry carries 0. Each descriptor repeats the month
            // number in all three numeric arguments and uses the English month name for both
            // strings, for example March is 3, 3, 3, "March", "March".
            ListValues =   new List<EnumDescriptor>()      
                {
                    new EnumDescriptor(1, 1, 1, "January","January"),
                    new EnumDescriptor(2, 2, 2, "February","February"),
                    new EnumDescriptor(3, 3, 3, "March","March"),
                    new EnumDescriptor(4, 4, 4, "April","April"),
                    new EnumDescriptor(5, 5, 5, "May","May"),
                    new EnumDescriptor(6, 6, 6, "June","June"),
                    new EnumDescriptor(7, 7, 7, "July","July"),
                    new EnumDescriptor(8, 8, 8, "August","August"),
                    new EnumDescriptor(9, 9, 9, "September","September"),
                    new EnumDescriptor(10, 10, 10, "October","October"),
                    new EnumDescriptor(11, 11, 11, "November","November"),
                    new EnumDescriptor(12, 12, 12, "December","December")
                };
        }
    }
 }
