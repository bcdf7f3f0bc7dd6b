/*
 * Gives an enumerated attribute the three choices A, B and C, set on ListValues once the base
 * constructor has run.
 */
using System.Collections.Generic;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class DA_phsRef : DA_ENUMERATED
    {
        public DA_phsRef(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false) { }
        public DA_phsRef(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) :
            base(parentNode, fc, name, mandatory)
        {
            // A is 0, B is 1 and C is 2, with all three numeric arguments equal.
            ListValues =   new List<EnumDescriptor>()      
                {
                    new EnumDescriptor(0, 0, 0, "A","A"),
                    new EnumDescriptor(1, 1, 1, "B","B"),
                    new EnumDescriptor(2, 2, 2, "C","C"),
                };
        }
    }
 }
