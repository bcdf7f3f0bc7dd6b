/*
 * A BOOLEAN data attribute that uses BOOLEAN as both its basic and its mapping type. It fills
 * ListValues with False and True for two-choice editing. The three-argument constructor makes the
 * attribute non-mandatory.
 */
using System.Collections.Generic;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class DA_BOOLEAN : Iec61850DataAttribute
    {
        public override tBasicTypeEnum bType => tBasicTypeEnum.BOOLEAN;
        public override MappingDataTypeEnum DataType => MappingDataTypeEnum.BOOLEAN;

        public DA_BOOLEAN(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false) { }
        public DA_BOOLEAN(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
        {
            ListValues = new List<EnumDescriptor>
            {
                new EnumDescriptor(0,0,0,"False","False"),
                new EnumDescriptor(1,1,1,"True","True")
            };
        }
    }
}
