/*
 * Unsigned 32-bit integer attribute: it reports the Int32u SCL basic type and the INT32U mapping
 * type. The three-argument constructor forwards to the four-argument one with mandatory set to
 * false.
 */
#region Using Directives


using Es.Devices.Common.Protocols.Iec61850.Scl2007;

#endregion

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    public class DA_INT32U : Iec61850DataAttribute
    {
        public override tBasicTypeEnum bType => tBasicTypeEnum.Int32u;

        public override MappingDataTypeEnum DataType => MappingDataTypeEnum.INT32U;


        public DA_INT32U(ModelNode parentNode, TypeFunctionalConstrain fc, string name)
            : this(parentNode, fc, name, false)
        {
        }
        public DA_INT32U(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
            : base(parentNode, fc, name, mandatory)
        {
        }


    }
}
