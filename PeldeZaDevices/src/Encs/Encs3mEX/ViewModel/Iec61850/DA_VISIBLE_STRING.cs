/*
 * Data attribute for visible strings, reporting bType VISIBLE_STRING_255 and mapping type
 * VISIBLE_STRING; it adds no state or logic beyond these two overrides.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    public class DA_VISIBLE_STRING : Iec61850DataAttribute
    {
        public override tBasicTypeEnum bType => tBasicTypeEnum.VISIBLE_STRING_255;

        public override MappingDataTypeEnum DataType => MappingDataTypeEnum.VISIBLE_STRING;

        /// <summary>
        /// The three-argument form marks the attribute as not mandatory.
        /// </summary>
        public DA_VISIBLE_STRING(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc,name, false)
        {

        }

        public DA_VISIBLE_STRING(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
        {

        }
    }
}
