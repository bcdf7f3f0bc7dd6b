/*
 * Gives an enumerated attribute four choices, None, Open, Close and Open and Close, assigned to
 * ListValues in the constructor.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System.Collections.Generic;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class DA_ENS_SwOpCap : DA_ENUMERATED
    {
        public DA_ENS_SwOpCap(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false) { }
        public DA_ENS_SwOpCap(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) :
            base(parentNode, fc, name, mandatory)
        {
            // Numbering follows list order with a zero-based first argument, so None is 0, 1, 1
            // and Open and Close is 3, 4, 4.
            ListValues = new List<EnumDescriptor>()
                {
                    new EnumDescriptor(0, 1, 1, "None","None"),
                    new EnumDescriptor(1, 2, 2, "Open","Open"),
                    new EnumDescriptor(2, 3, 3, "Close","Close"),
                    new EnumDescriptor(3, 4, 4, "Open and Close","Open and Close"),
                };
        }
    }
 }
