/*
 * Derives from DA_INT32 yet attaches the five uppercase choices ON through OFF to ListValues, so
 * this integer attribute carries a named value list like the enumerated ones.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System.Collections.Generic;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class DA_Mod_stVal : DA_INT32
    {
        public DA_Mod_stVal(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false) { }
        public DA_Mod_stVal(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) :
            base(parentNode, fc, name, mandatory)
        {
            // The numbers match DA_ENS_Mod, with ON at 0, 1, 1 and OFF at 4, 5, 5, but the labels
            // here are uppercase.
            ListValues = new List<EnumDescriptor>()
            {
                new EnumDescriptor(0, 1, 1, "ON","ON"),
                new EnumDescriptor(1, 2, 2, "BLOCKED","BLOCKED"),
                new EnumDescriptor(2, 3, 3, "TEST","TEST"),
                new EnumDescriptor(3, 4, 4, "TEST/BLOCKED","TEST/BLOCKED"),
                new EnumDescriptor(4, 5, 5, "OFF","OFF"),
            };
        }
    }
}
