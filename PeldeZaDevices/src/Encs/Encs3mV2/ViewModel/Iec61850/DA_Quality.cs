/*
 * Defines a 16-bit unsigned attribute that reports the Quality basic type and narrows its source
 * choices at construction.
 */
using System.Collections.Generic;
using System.Linq;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class DA_Quality : DA_INT16U
    {
        public override tBasicTypeEnum bType
        {
            get { return tBasicTypeEnum.Quality; }
        }

        public DA_Quality(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false) { }
        public DA_Quality(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
          : base(parentNode, fc, name, mandatory)
        {
            // The base list is replaced by only the mapping value types with EnumIndex 0, and the
            // first of those becomes Source. If none match, Source is null.
            ListSource.Clear();
            ListSource.AddRange(MappingNode.ListMappingValueType.Where(m => m.EnumIndex == 0));
            Source = ListSource.Where(m => m.EnumIndex == 0).FirstOrDefault();
        }
    }
}
