/*
 * Gives an enumerated attribute three choices, fundamental, rms and absolute, assigned in the
 * constructor.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System.Collections.Generic;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class DA_hvRef : DA_ENUMERATED
    {
        public DA_hvRef(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false) { }
        public DA_hvRef(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) :
            base(parentNode, fc, name, mandatory)
        {
            // fundamental is 0, rms is 1 and absolute is 2, each number repeated in all three
            // numeric arguments and each label used for both strings.
            ListValues =   new List<EnumDescriptor>()      
                {
                    new EnumDescriptor(0, 0, 0, "fundamental","fundamental"),
                    new EnumDescriptor(1, 1, 1, "rms","rms"),
                    new EnumDescriptor(2, 2, 2, "absolute","absolute"),
                };
        }
    }
 }
