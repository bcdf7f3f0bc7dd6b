/*
 * Attribute base that fixes only the CODED_ENUM mapping type and leaves bType as inherited;
 * subclasses such as DA_Dbpos supply the basic type.
 */
#region Using Directives


#endregion

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    public class DA_CODED_ENUM : Iec61850DataAttribute
    {
        public override MappingDataTypeEnum DataType => MappingDataTypeEnum.CODED_ENUM;

        public DA_CODED_ENUM(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false)
        {
        }
        public DA_CODED_ENUM(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
            : base(parentNode, fc, name, mandatory)
        {
        }
    }
}
