/*
 * Base for the enumerated attributes: it reports Enum as the SCL basic type and ENUMERATED as the
 * mapping type, and sets no list itself; the derived classes fill ListValues.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    public class DA_ENUMERATED : Iec61850DataAttribute
    {
        public override tBasicTypeEnum bType => tBasicTypeEnum.Enum;
        public override MappingDataTypeEnum DataType => MappingDataTypeEnum.ENUMERATED;
        /// <summary>
        /// The mandatory argument is optional and defaults to false.
        /// </summary>
        public DA_ENUMERATED(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory = false) : base(parentNode, fc, name, mandatory)
        {

        }
    }
}
