/*
 * Gives an enumerated attribute seven choices naming open and close sequences, from None through
 * more, assigned in the constructor after the base has run.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System.Collections.Generic;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class DA_ENS_CBOpCap : DA_ENUMERATED
    {
        public DA_ENS_CBOpCap(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false) { }
        public DA_ENS_CBOpCap(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) :
            base(parentNode, fc, name, mandatory)
        {
            // Each sequence adds one operation to the one before it: Open is 1, 2, 2, Close-Open
            // is 2, 3, 3, and so on up to Open-Close-Open-Close-Open at 5, 6, 6. The entry more,
            // at 6, 7, 7, ends the list.
            ListValues = new List<EnumDescriptor>()
                {
                    new EnumDescriptor(0, 1, 1, "None","None"),
                    new EnumDescriptor(1, 2, 2, "Open","Open"),
                    new EnumDescriptor(2, 3, 3, "Close-Open","Close-Open"),
                    new EnumDescriptor(3, 4, 4, "Open-Close-Open","Open-Close-Open"),
                    new EnumDescriptor(4, 5, 5, "Close-Open-Close-Open","Close-Open-Close-Open"),
                    new EnumDescriptor(5, 6, 6, "Open-Close-Open-Close-Open","Open-Close-Open-Close-Open"),
                    new EnumDescriptor(6, 7, 7, "more","more"),
                };
        }
    }
 }
