/*
 * Data attribute whose mapping type is CODED_ENUM; bType isn't overridden, so it comes from
 * Iec61850DataAttribute or its bases.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    public class DA_CODED_ENUM : Iec61850DataAttribute
    {
        public override MappingDataTypeEnum DataType => MappingDataTypeEnum.CODED_ENUM;

        /// <summary>
        /// Chains to the four-argument constructor with mandatory set to false.
        /// </summary>
        public DA_CODED_ENUM(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc,name, false)
        {

        }

        public DA_CODED_ENUM(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
        {

        }
    }
}
