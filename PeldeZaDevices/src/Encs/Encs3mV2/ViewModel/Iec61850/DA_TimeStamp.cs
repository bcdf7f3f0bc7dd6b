/*
 * Defines an octet string attribute that reports the Timestamp basic type and, like DA_Quality,
 * restricts its source choices when constructed.
 */
using System.Collections.Generic;
using System.Linq;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class DA_TimeStamp : DA_OCTET_STRING
    {
        public override tBasicTypeEnum bType
        {
            get { return tBasicTypeEnum.Timestamp; }
        }
        
        public DA_TimeStamp(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false) { }
        public DA_TimeStamp(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) :
            base(parentNode, fc, name, mandatory)
        {
            // Clearing first discards whatever the base constructor put in ListSource. Source then
            // becomes the first entry with EnumIndex 0, or null if
            // MappingNode.ListMappingValueType has none.
            ListSource.Clear();
            ListSource.AddRange(MappingNode.ListMappingValueType.Where(m => m.EnumIndex == 0));
            Source = ListSource.Where(m => m.EnumIndex == 0).FirstOrDefault();
        }
    }
}
