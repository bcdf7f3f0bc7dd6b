using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    /// <summary>
    /// Data attribute of basic type FLOAT32.
    /// </summary>
    public class DA_FLOAT32 : Iec61850DataAttribute
    {
        public override tBasicTypeEnum bType => tBasicTypeEnum.FLOAT32;

        public override MappingDataTypeEnum DataType => MappingDataTypeEnum.FLOAT32;

        public DA_FLOAT32(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false)
        {
        }

        public DA_FLOAT32(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
        {
        }
    }
}
