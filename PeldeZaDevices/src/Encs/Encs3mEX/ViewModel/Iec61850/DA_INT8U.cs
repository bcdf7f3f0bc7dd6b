using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    /// <summary>
    /// Data attribute of basic type INT8U.
    /// </summary>
    public class DA_INT8U : Iec61850DataAttribute
    {
        public override tBasicTypeEnum bType => tBasicTypeEnum.INT8U;

        public override MappingDataTypeEnum DataType => MappingDataTypeEnum.INT8U;

        public DA_INT8U(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false)
        {
        }

        public DA_INT8U(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
        {
        }
    }
}
