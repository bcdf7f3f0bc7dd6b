/*
 * Unsigned 8-bit integer attribute: it reports the Int8u SCL basic type and the INT8U mapping
 * type. The three-argument constructor forwards to the four-argument one with mandatory set to
 * false.
 */
#region Using Directives


using Es.Devices.Common.Protocols.Iec61850.Scl2007;

#endregion

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    public class DA_INT8U : Iec61850DataAttribute
    {
        public override tBasicTypeEnum bType => tBasicTypeEnum.Int8u;

        public override MappingDataTypeEnum DataType => MappingDataTypeEnum.INT8U;


        public DA_INT8U(ModelNode parentNode, TypeFunctionalConstrain fc, string name)
            : this(parentNode, fc, name, false)
        {
        }
        public DA_INT8U(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
            : base(parentNode, fc, name, mandatory)
        {
        }


    }
}
