/*
 * Presents a DA_INT16U attribute as the Quality basic type. Its mapping sources are limited to
 * entries with EnumIndex 0, and the first of these becomes the default Source.
 */
using System.Collections.Generic;
using System.Linq;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    public class DA_Quality : DA_INT16U
    {
        public override tBasicTypeEnum bType
        {
            get
            {
                return tBasicTypeEnum.Quality;
            }
        }


        public DA_Quality(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false)
        {
        }

        public DA_Quality(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
            : base(parentNode, fc, name, mandatory)
        {
            // The body runs after the base constructor, so clearing first discards any sources
            // already listed before the filtered ones are added.
            ListSource.Clear();

            ListSource.AddRange(MappingNode.ListMappingValueType.Where(m => m.EnumIndex == 0));

            // FirstOrDefault leaves Source null when no mapping value type has EnumIndex 0.
            Source = ListSource.Where(m => m.EnumIndex == 0).FirstOrDefault();
        }
    }
}
