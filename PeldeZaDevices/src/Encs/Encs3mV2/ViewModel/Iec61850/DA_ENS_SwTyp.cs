/*
 * Supplies an enumerated attribute with four switch kinds, Load Break through High Speed Earthing
 * Switch, in its constructor.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System.Collections.Generic;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class DA_ENS_SwTyp : DA_ENUMERATED
    {
        public DA_ENS_SwTyp(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false) { }
        public DA_ENS_SwTyp(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) :
            base(parentNode, fc, name, mandatory)
        {
            // Load Break is 0, 1, 1 and High Speed Earthing Switch is 3, 4, 4. Labels containing
            // spaces are kept as they are in both string arguments.
            ListValues = new List<EnumDescriptor>()
                {
                    new EnumDescriptor(0, 1, 1, "Load Break","Load Break"),
                    new EnumDescriptor(1, 2, 2, "Disconnector","Disconnector"),
                    new EnumDescriptor(2, 3, 3, "Earthing Switch","Earthing Switch"),
                    new EnumDescriptor(3, 4, 4, "High Speed Earthing Switch","High Speed Earthing Switch"),
                };
        }
    }
 }
