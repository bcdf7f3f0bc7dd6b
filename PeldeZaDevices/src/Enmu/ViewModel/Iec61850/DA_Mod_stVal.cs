/*
 * An INT32 attribute that also carries the five mode names as its list of choices.
 */
using System.Collections.Generic;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    public class DA_Mod_stVal : DA_INT32
    {
        /// <summary>
        /// Creates the attribute as not mandatory.
        /// </summary>
        public DA_Mod_stVal(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false) { }
        public DA_Mod_stVal(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
        {
            // Index and Value run 0 to 4 while EnumIndex runs 1 to 5, so ON has Value 0 and
            // EnumIndex 1, and OFF has Value 4 and EnumIndex 5. Code that matches entries must
            // choose which field it compares. In CommonClass's mode list, Value also starts at 1.
            ListValues = new List<EnumDescriptor>()
            {
                new EnumDescriptor { Index=0, Value=0, EnumIndex = 1, Name = "ON", Text="ON" },
                new EnumDescriptor { Index=1, Value=1, EnumIndex = 2, Name = "BLOCKED", Text="BLOCKED" },
                new EnumDescriptor { Index=2, Value=2, EnumIndex = 3, Name = "TEST", Text="TEST" },
                new EnumDescriptor { Index=3, Value=3, EnumIndex = 4, Name = "TEST/BLOCKED", Text="TEST/BLOCKED" },
                new EnumDescriptor { Index=4, Value=4, EnumIndex = 5, Name = "OFF", Text="OFF" },
            };
        }
    }
}
