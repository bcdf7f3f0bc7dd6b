/*
 * Describes a string attribute reporting the VisString255 basic type and the VISIBLE_STRING
 * mapping data type. Its constructor keeps only mapping sources with EnumIndex 0 and makes the
 * first of them the default Source.
 */
using System.Collections.Generic;
using System.Linq;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    public class DA_VISIBLE_STRING : Iec61850DataAttribute
    {
        public override tBasicTypeEnum bType
        {
            get
            {
                return tBasicTypeEnum.VisString255;
            }
        }

        public override MappingDataTypeEnum DataType
        {
            get
            {
                return MappingDataTypeEnum.VISIBLE_STRING;
            }
        }

        public DA_VISIBLE_STRING(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false)
        {
        }

        public DA_VISIBLE_STRING(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
            : base(parentNode, fc, name, mandatory)
        {
            // The body runs after the base constructor, so clearing here discards any sources
            // already listed before the filtered ones are added.
            ListSource.Clear();

            ListSource.AddRange(MappingNode.ListMappingValueType.Where(m => m.EnumIndex == 0));
            
            // Source stays null when no mapping value type has EnumIndex 0.
            Source = ListSource.Where(m => m.EnumIndex == 0).FirstOrDefault();
        }
    }
}
