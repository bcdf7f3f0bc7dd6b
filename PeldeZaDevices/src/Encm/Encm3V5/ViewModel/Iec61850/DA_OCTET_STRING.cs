/*
 * Attribute base that fixes the OCTET_STRING mapping type and leaves bType to subclasses such as
 * DA_Originator_orIdent. Its constructors pass through, with mandatory defaulting to false.
 */
#region Using Directives


#endregion

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    public class DA_OCTET_STRING : Iec61850DataAttribute
    {
        public override MappingDataTypeEnum DataType => MappingDataTypeEnum.OCTET_STRING;

        public DA_OCTET_STRING(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false)
        {
        }
        public DA_OCTET_STRING(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
            : base(parentNode, fc, name, mandatory)
        {
        }
    }
}
