/*
 * Supplies an enumerated attribute with four adjustment states, Completed through Under way, set
 * on the inherited ListValues when it is constructed.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System.Collections.Generic;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class DA_ENS_AdjSt : DA_ENUMERATED
    {
        public DA_ENS_AdjSt(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false) { }
        public DA_ENS_AdjSt(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) :
            base(parentNode, fc, name, mandatory)
        {
            // As in the other ENS lists, the first numeric argument is one less than the other
            // two, so Completed is 0, 1, 1 and Under way is 3, 4, 4.
            ListValues = new List<EnumDescriptor>()
                {
                    new EnumDescriptor(0, 1, 1, "Completed","Completed"),
                    new EnumDescriptor(1, 2, 2, "Cancelled","Cancelled"),
                    new EnumDescriptor(2, 3, 3, "New adjustments","New adjustments"),
                    new EnumDescriptor(3, 4, 4, "Under way","Under way"),
                };
        }
    }
 }
