/*
 * Describes a BOOLEAN IEC 61850 data attribute that reports BOOLEAN as both its SCL basic type and
 * its mapping type and offers False and True as choices.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    public class DA_BOOLEAN : Iec61850DataAttribute
    {
        public override tBasicTypeEnum bType => tBasicTypeEnum.BOOLEAN;
        public override MappingDataTypeEnum DataType => MappingDataTypeEnum.BOOLEAN;
        /// <summary>
        /// Creates the attribute as not mandatory.
        /// </summary>
        public DA_BOOLEAN(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false) { }
        public DA_BOOLEAN(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
        {
            // Each instance gets its own two-entry list, with False at Index and Value 0 and True
            // at 1.
            ListValues = new System.Collections.Generic.List<EnumDescriptor>()
            {
                new EnumDescriptor { Index=0, Value=0, EnumIndex = 0, Name = "False", Text="False" },
                new EnumDescriptor { Index=1, Value=1, EnumIndex = 1, Name = "True", Text="True" },
            };
        }
    }
}
