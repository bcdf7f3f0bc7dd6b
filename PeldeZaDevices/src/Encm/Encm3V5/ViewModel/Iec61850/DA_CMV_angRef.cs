/*
 * Enumerated attribute whose value list is fixed to V, A and other, numbered 0 to 2. It keeps the
 * Enum basic type and the ENUMERATED mapping from DA_ENUMERATED.
 */
#region Using Directives

using System.Collections.Generic;

#endregion

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    public class DA_CMV_angRef : DA_ENUMERATED
    {
        public DA_CMV_angRef(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false)
        {
        }

        public DA_CMV_angRef(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
        {
            // Assigned after the base constructor runs, so this list replaces any the base set.
            ListValues = new List<EnumDescriptor>(){
                    new EnumDescriptor(0, 0, 0, "V", "V"),
                    new EnumDescriptor(1, 1, 1, "A", "A"),
                    new EnumDescriptor(2, 2, 2, "other", "other")
                };
        }
    }
}
