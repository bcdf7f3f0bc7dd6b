/*
 * Sets up an enumerated attribute with five states, Stopped, Stopping, Started, Starting and
 * Disabled, in the constructor.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System.Collections.Generic;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class DA_ENS_GnSt : DA_ENUMERATED
    {
        public DA_ENS_GnSt(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false) { }
        public DA_ENS_GnSt(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) :
            base(parentNode, fc, name, mandatory)
        {
            // Numbers follow list order, with the first argument one below the others, so Stopped
            // is 0, 1, 1, Started is 2, 3, 3 and Disabled is 4, 5, 5.
            ListValues = new List<EnumDescriptor>()
                {
                    new EnumDescriptor(0, 1, 1, "Stopped","Stopped"),
                    new EnumDescriptor(1, 2, 2, "Stopping","Stopping"),
                    new EnumDescriptor(2, 3, 3, "Started","Started"),
                    new EnumDescriptor(3, 4, 4, "Starting","Starting"),
                    new EnumDescriptor(4, 5, 5, "Disabled","Disabled"),
                };
        }
    }
 }
