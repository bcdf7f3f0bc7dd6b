/*
 * Presents a DA_OCTET_STRING attribute as the Timestamp basic type. Its mapping sources are
 * limited to entries with EnumIndex 0, and the first of these becomes the default Source.
 */
using System.Collections.Generic;
using System.Linq;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    public class DA_TimeStamp : DA_OCTET_STRING
    {
        public override tBasicTypeEnum bType
        {
            get
            {
                return tBasicTypeEnum.Timestamp;
            }
        }


        public DA_TimeStamp(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false)
        {
        }

        public DA_TimeStamp(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
            : base(parentNode, fc, name, mandatory)
        {
            // Clearing before AddRange drops sources left by the base constructor, so only the
            // filtered entries remain.
            ListSource.Clear();

            ListSource.AddRange(MappingNode.ListMappingValueType.Where(m => m.EnumIndex == 0));

            // This is null when no mapping value type has EnumIndex 0.
            Source = ListSource.Where(m => m.EnumIndex == 0).FirstOrDefault();
        }
    }
}
