/*
 * Attribute built on DA_INT16U that reports the Quality basic type while keeping the INT16U
 * mapping.
 */
#region Using Directives

using System.Collections.Generic;
using System.Linq;

using Es.Devices.Common.Protocols.Iec61850.Scl2007;

#endregion

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    public class DA_Quality : DA_INT16U
    {
        public override tBasicTypeEnum bType => tBasicTypeEnum.Quality;

        public DA_Quality(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false)
        {
        }
        public DA_Quality(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
            : base(parentNode, fc, name, mandatory)
        {
            // After the base constructors run, the source choices are narrowed to the mapping
            // value types whose EnumIndex is 0. Source is set to the first of them, or null if
            // none match.
            ListSource.Clear();
            ListSource.AddRange(MappingNode.ListMappingValueType.Where(m => m.EnumIndex == 0));
            Source = ListSource.Where(m => m.EnumIndex == 0).FirstOrDefault();
        }
    }
}
