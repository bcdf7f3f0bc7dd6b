/*
 * A data attribute with basic type Enum and mapping type ENUMERATED. Subclasses such as
 * DA_CMV_angRef fill its value list, and mandatory defaults to false.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class DA_ENUMERATED : Iec61850DataAttribute
    {
        public override tBasicTypeEnum bType => tBasicTypeEnum.Enum;
        public override MappingDataTypeEnum DataType => MappingDataTypeEnum.ENUMERATED;

        public DA_ENUMERATED(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory = false) : base(parentNode, fc, name, mandatory)
        {}
    }
}
