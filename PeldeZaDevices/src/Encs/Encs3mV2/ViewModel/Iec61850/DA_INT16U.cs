/*
 * A data attribute whose basic and mapping types are both INT16U. It has no value list, and the
 * three-argument constructor passes mandatory as false.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class DA_INT16U : Iec61850DataAttribute
    {
        public override tBasicTypeEnum bType => tBasicTypeEnum.INT16U;
        public override MappingDataTypeEnum DataType => MappingDataTypeEnum.INT16U;
        public DA_INT16U(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false) { }
        public DA_INT16U(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory) { }
    }
}
