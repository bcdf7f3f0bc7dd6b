/*
 * Timestamp attribute built on DA_OCTET_STRING: it reports bType TIMESTAMP and, like DA_Quality,
 * limits ListSource to ListMappingValueType entries with EnumIndex 0.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    public class DA_TimeStamp : DA_OCTET_STRING
    {
        public override tBasicTypeEnum bType => tBasicTypeEnum.TIMESTAMP;

        public DA_TimeStamp(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false)
        {

        }

        public DA_TimeStamp(ModelNode parentNode, TypeFunctionalConstrain fc,string name, bool mandatory) : base(parentNode, fc, name, mandatory)
        {
            // Clearing before AddRange keeps earlier entries out of ListSource.
            ListSource.Clear();
            ListSource.AddRange(ListMappingValueType.Where(m => m.EnumIndex == 0));
            // Source is the first remaining entry, or null when none has EnumIndex 0.
            Source = ListSource.Where(m => m.EnumIndex == 0).FirstOrDefault();
        }
    }
}
