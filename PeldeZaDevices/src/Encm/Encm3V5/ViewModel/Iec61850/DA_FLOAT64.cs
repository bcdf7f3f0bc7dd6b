/*
 * Double-precision float attribute: it reports the Float64 SCL basic type and the FLOAT64 mapping
 * type. The three-argument constructor forwards to the four-argument one with mandatory set to
 * false.
 */
#region Using Directives


using Es.Devices.Common.Protocols.Iec61850.Scl2007;

#endregion

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    public class DA_FLOAT64 : Iec61850DataAttribute
    {
        public override tBasicTypeEnum bType => tBasicTypeEnum.Float64;

        public override MappingDataTypeEnum DataType => MappingDataTypeEnum.FLOAT64;


        public DA_FLOAT64(ModelNode parentNode, TypeFunctionalConstrain fc, string name)
            : this(parentNode, fc, name, false)
        {
        }
        public DA_FLOAT64(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
            : base(parentNode, fc, name, mandatory)
        {
        }


    }
}
