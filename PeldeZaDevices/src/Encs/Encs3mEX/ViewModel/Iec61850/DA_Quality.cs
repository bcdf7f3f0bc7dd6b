/*
 * Quality attribute that reuses DA_INT16U's handling but reports bType QUALITY and restricts
 * ListSource to ListMappingValueType entries with EnumIndex 0.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    public class DA_Quality : DA_INT16U
    {
        public override tBasicTypeEnum bType => tBasicTypeEnum.QUALITY;

        public DA_Quality(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false)
        {

        }

        public DA_Quality(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
        {
            // Clearing first drops whatever ListSource already held, so only the filtered entries
            // remain.
            ListSource.Clear();
            ListSource.AddRange(ListMappingValueType.Where(m => m.EnumIndex == 0));
            // Source is the first EnumIndex 0 entry, or null if ListMappingValueType had none.
            Source = ListSource.Where(m => m.EnumIndex == 0).FirstOrDefault();
        }
    }
}
