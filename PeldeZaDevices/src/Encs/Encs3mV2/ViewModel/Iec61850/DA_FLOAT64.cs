/*
 * A data attribute whose basic and mapping types are both FLOAT64. It defines no value list, and
 * the three-argument constructor passes mandatory as false.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class DA_FLOAT64 : Iec61850DataAttribute
    {
        public override tBasicTypeEnum bType => tBasicTypeEnum.FLOAT64;
        public override MappingDataTypeEnum DataType => MappingDataTypeEnum.FLOAT64;
        public DA_FLOAT64(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false) { }
        public DA_FLOAT64(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory) { }
    }
}
