/*
 * Gives an enumerated attribute five range choices, from normal to low-low, in its constructor.
 * The three-argument constructor forwards with mandatory set to false.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System.Collections.Generic;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class DA_range : DA_ENUMERATED
    {
        public DA_range(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false) { }
        public DA_range(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) :
            base(parentNode, fc, name, mandatory)
        {
            // Numbers follow list order from 0, so normal is 0, high is 1, low is 2, high-high is
            // 3 and low-low is 4. High and low entries alternate rather than being grouped
            // together.
            ListValues =   new List<EnumDescriptor>()      
                {
                    new EnumDescriptor(0, 0, 0, "normal","normal"),
                    new EnumDescriptor(1, 1, 1, "high","high"),
                    new EnumDescriptor(2, 2, 2, "low","low"),
                    new EnumDescriptor(3, 3, 3, "high-high","high-high"),
                    new EnumDescriptor(4, 4, 4, "low-low","low-low"),
                };
        }
    }
 }
