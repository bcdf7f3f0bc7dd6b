/*
 * Turns an octet-string attribute into a timestamp, narrowing its source choices to the mapping
 * entries with EnumIndex 0 and selecting the first of them.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850 {
    public class DA_TimeStamp : DA_OCTET_STRING {
        /// <summary>
        /// Reports the timestamp basic type instead of the octet-string type it inherits.
        /// </summary>
        public override tBasicTypeEnum bType => tBasicTypeEnum.Timestamp;

        public DA_TimeStamp(ModelNode parentNode, TypeFunctionalConstrain fc, string name)
          : this(parentNode, fc, name, false) {
        }

        public DA_TimeStamp(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
          : base(parentNode, fc, name, mandatory) {
            // Whatever sources the base constructor loaded are dropped before the narrowed set is
            // added.
            ListSource.Clear();
            ListSource.AddRange(MappingNode.ListMappingValueType.Where(m => m.EnumIndex == 0));
            // If no mapping entry has EnumIndex 0, the list stays empty and Source gets the
            // default value.
            Source = ListSource.Where(m => m.EnumIndex == 0).FirstOrDefault();
        }
    }
}
