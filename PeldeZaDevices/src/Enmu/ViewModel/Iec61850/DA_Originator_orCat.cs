/*
 * Gives an enumerated attribute the nine originator categories it may take. After the base
 * DA_ENUMERATED constructor runs, the four-argument constructor replaces ListValues with a fixed
 * list of EnumDescriptor entries. The three-argument constructor reaches the same list by
 * forwarding with mandatory set to false.
 */
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    public class DA_Originator_orCat : DA_ENUMERATED
    {
        public DA_Originator_orCat(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode,fc,name, false)
        {

        }

        public DA_Originator_orCat(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
            : base(parentNode, fc, name, mandatory)
        {
            // Each entry repeats its position in all three numbers, from not-supported at 0 to
            // process at 8, so the three numbers never disagree. The descriptions separate
            // operator, automatic, maintenance and process origins, and give bay, station or
            // remote level.
            ListValues = new List<EnumDescriptor>()
            {
                  new EnumDescriptor(0, 0, 0, "not-supported", "orCat is not supported"),
                  new EnumDescriptor(1, 1, 1, "bay-control", "Control operation issued from an operator using a client located at bay level"),
                   new EnumDescriptor(2, 2, 2, "station-control", "Control operation issued from an operator using a client located at station level"),
                new EnumDescriptor(3, 3, 3, "remote-control", "Control operation from a remote operater outside the substation (for example network control center)"),
                new EnumDescriptor(4, 4, 4, "automatic-bay", "Control operation issued from an automatic function at bay level"),
                 new EnumDescriptor(5, 5, 5, "automatic-station", "Control operation issued from an automatic function at station level"),
                  new EnumDescriptor(6, 6, 6, "automatic-remote", "Control operation issued from a automatic function outside of the substation"),
                   new EnumDescriptor(7, 7, 7, "maintenance", "Control operation issued from a maintenance/service tool"),
                    new EnumDescriptor(8, 8, 8, "process", "Status change occurred without control action (for example external trip of a circuit breaker or failure inside the breaker)"),

            };
        }
    }
}
