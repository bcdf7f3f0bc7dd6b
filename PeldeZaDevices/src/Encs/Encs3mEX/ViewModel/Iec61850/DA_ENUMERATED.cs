/*
 * Data attribute reporting ENUMERATED as both bType and mapping type; DA_PulseConfig_cmdQual and
 * DA_SboClasses derive from it.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    public class DA_ENUMERATED : Iec61850DataAttribute
    {
        public override tBasicTypeEnum bType => tBasicTypeEnum.ENUMERATED;

        public override MappingDataTypeEnum DataType => MappingDataTypeEnum.ENUMERATED;

        /// <summary>
        /// The default makes a three-argument call non-mandatory, like the chained overloads in
        /// sibling classes.
        /// </summary>
        public DA_ENUMERATED(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory = false) 
            : base(parentNode, fc, name, mandatory)
        {

        }
    }
}
