/*
 * Defines an enumerated data attribute whose choice list starts with operate-once and operate-many
 * and is then narrowed inside the constructor.
 */
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class DA_SboClasses : DA_ENUMERATED
    {
        public DA_SboClasses(ModelNode parentNode, TypeFunctionalConstrain fc, string name)
           : this(parentNode, fc, name, false)
        {

        }

        public DA_SboClasses(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
        {
           ListValues = new List<EnumDescriptor>
           {
              new EnumDescriptor(0, 0, 0, "operate-once", "operate-once"),
              new EnumDescriptor(1, 1, 1, "operate-many", "operate-many")
           };          
           // Filters the list just built down to entries whose EnumIndex is 0, so the attribute
           // offers fewer choices than the two written above.
           ListValues = ListValues.Where(m => m.EnumIndex == 0).ToList();           
        }
    }
}   
