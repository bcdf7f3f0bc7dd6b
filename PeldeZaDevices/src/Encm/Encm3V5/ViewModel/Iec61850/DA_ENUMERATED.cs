/*
 * Attribute base for enumerations that pairs the Enum basic type with the ENUMERATED mapping. A
 * single constructor with an optional mandatory flag, default false, serves callers that pass
 * three or four arguments.
 */
#region Using Directives

using System;

using Es.Devices.Common.Protocols.Iec61850.Scl2007;

#endregion

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    public class DA_ENUMERATED : Iec61850DataAttribute
    {
        public override tBasicTypeEnum bType => tBasicTypeEnum.Enum;

        public override MappingDataTypeEnum DataType => MappingDataTypeEnum.ENUMERATED;

        public DA_ENUMERATED(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory = false)
            : base(parentNode, fc, name, mandatory)
        {
        }
    }
}
