/*
 * A data attribute whose basic and mapping types are both INT32U. It has no value list, and the
 * three-argument constructor passes mandatory as false.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class DA_INT32U : Iec61850DataAttribute
    {
        public override tBasicTypeEnum bType => tBasicTypeEnum.INT32U;
        public override MappingDataTypeEnum DataType => MappingDataTypeEnum.INT32U;
        public DA_INT32U(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false) { }
        public DA_INT32U(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory) { }
    }
}
