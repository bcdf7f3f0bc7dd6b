/*
 * Attribute that sets only the Currency mapping type and leaves bType as inherited. Both
 * constructors pass straight through, the short one with mandatory false.
 */
#region Using Directives


#endregion

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    public class DA_Currency : Iec61850DataAttribute
    {
        public override MappingDataTypeEnum DataType => MappingDataTypeEnum.Currency;

        public DA_Currency(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false)
        {
        }
        public DA_Currency(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
            : base(parentNode, fc, name, mandatory)
        {
        }
    }
}
