/*
 * Data attribute for a currency value that adds only a DataType of MappingDataTypeEnum.Currency to
 * Iec61850DataAttribute. Both constructors pass straight to the base, the shorter one with
 * mandatory false.
 */
namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    public class DA_Currency : Iec61850DataAttribute
    {
        #region Property
        public override MappingDataTypeEnum DataType => MappingDataTypeEnum.Currency;
        #endregion

        #region Constructors

        public DA_Currency(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false)
        {
        }

        public DA_Currency(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
        {
        }

        #endregion
    }
}
