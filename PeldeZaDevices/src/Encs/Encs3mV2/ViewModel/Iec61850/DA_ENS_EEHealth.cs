/*
 * Gives an enumerated attribute three choices, Ok, Warning and Alarm, assigned to the inherited
 * ListValues in its constructor.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System.Collections.Generic;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class DA_ENS_EEHealth : DA_ENUMERATED
    {
        public DA_ENS_EEHealth(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false) { }
        public DA_ENS_EEHealth(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) :
            base(parentNode, fc, name, mandatory)
        {
            // Uses the same entries and numbers as DA_ENS_Health. The first argument runs 0 to 2
            // and the others run 1 to 3, so Alarm is 2, 3, 3.
            ListValues = new List<EnumDescriptor>()
                {
                    new EnumDescriptor(0, 1, 1, "Ok","Ok"),
                    new EnumDescriptor(1, 2, 2, "Warning","Warning"),
                    new EnumDescriptor(2, 3, 3, "Alarm","Alarm"),
                };
        }
    }
 }
