/*
 * Gives an enumerated attribute five choices, on through off, in the constructor. The list matches
 * DA_ENS_Mod and DA_ENS_Beh entry for entry.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System.Collections.Generic;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class DA_ENC_Mod : DA_ENUMERATED
    {
        public DA_ENC_Mod(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false) { }
        public DA_ENC_Mod(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) :
            base(parentNode, fc, name, mandatory)
        {
            // The first numeric argument runs 0 to 4 while the other two run 1 to 5, so on is 0,
            // 1, 1 and off is 4, 5, 5. An added entry keeps the same offset to match the rest.
            ListValues = new List<EnumDescriptor>()
                {
                    new EnumDescriptor(0, 1, 1, "on","on"),
                    new EnumDescriptor(1, 2, 2, "blocked","blocked"),
                    new EnumDescriptor(2, 3, 3, "test","test"),
                    new EnumDescriptor(3, 4, 4, "test/blocked","test/blocked"),
                    new EnumDescriptor(4, 5, 5, "off","off"),
                };
        }
    }
 }
