/*
 * Defines a visible string attribute whose only behaviour is to report its basic type and mapping
 * data type.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850 {
    public class DA_VISIBLE_STRING : Iec61850DataAttribute {
        /// <summary>
        /// Both overrides return fixed values, so every instance reports VisString255 and
        /// VISIBLE_STRING whatever its parent or name.
        /// </summary>
        public override tBasicTypeEnum bType => tBasicTypeEnum.VisString255;

        public override MappingDataTypeEnum DataType => MappingDataTypeEnum.VISIBLE_STRING;

        public DA_VISIBLE_STRING(ModelNode parentNode, TypeFunctionalConstrain fc, string name)
          : this(parentNode, fc, name, false) {
        }

        public DA_VISIBLE_STRING(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
          : base(parentNode, fc, name, mandatory) {

        }
    }
}
