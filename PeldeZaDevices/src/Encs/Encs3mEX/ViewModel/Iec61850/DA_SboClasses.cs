/*
 * Enumerated attribute that builds ListValues from two descriptors and then narrows it to those
 * with EnumIndex 0.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    public class DA_SboClasses : DA_ENUMERATED
    {
        public DA_SboClasses(ModelNode parentNode,TypeFunctionalConstrain fc, string name) : this(parentNode, fc,name, false)
        {

        }

        public DA_SboClasses(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
        {
            // Both descriptors are created so that the filter below decides which remain; changing
            // the filter changes the offered choices without editing this list.
            ListValues = new List<EnumDescriptor>()
            {
                new EnumDescriptor(0,0,0,"operate-once","operate-once"),
                new EnumDescriptor(1,1,1,"operate-many","operate-many")
            };

            // ToList yields a new list; if no descriptor had EnumIndex 0, ListValues would be
            // empty, not null.
            ListValues = ListValues.Where(m => m.EnumIndex == 0).ToList();  //当前去掉多次操作选项
        }
    }
}
