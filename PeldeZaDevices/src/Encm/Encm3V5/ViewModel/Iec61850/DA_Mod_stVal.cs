/*
 * INT32 attribute whose value list holds the five modes from ON to OFF, in the same order and
 * numbering as the CommonClass mode list. It keeps the Int32 basic type and the INT32 mapping from
 * DA_INT32.
 */
#region Using Directives

using System.Collections.Generic;

#endregion

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    public class DA_Mod_stVal : DA_INT32
    {
        public DA_Mod_stVal(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false)
        {
        }

        /// <summary>
        /// DA_INT32's constructor runs first, so the list below replaces any the base set.
        /// </summary>
        public DA_Mod_stVal(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
        {
            // Index and code run from 1 to 5, so ON is 1 and OFF is 5, the same as CommonClass
            // modes.
            ListValues = new List<EnumDescriptor>(){
                    new EnumDescriptor(0, 1, 1, "ON", "ON"),
                    new EnumDescriptor(1, 2, 2, "BLOCKED", "BLOCKED"),
                    new EnumDescriptor(2, 3, 3, "TEST", "TEST"),
                    new EnumDescriptor(3, 4, 4, "TEST/BLOCKED", "TEST/BLOCKED"),
                    new EnumDescriptor(4, 5, 5, "OFF", "OFF")
                };
        }
    }
}
