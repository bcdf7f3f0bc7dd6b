/*
 * Boolean data attribute: it reports the Boolean SCL basic type and the BOOLEAN mapping type, and
 * offers False and True as its selectable values.
 */
#region Using Directives

using System;
using System.Collections.Generic;

using Es.Devices.Common.Protocols.Iec61850.Scl2007;

#endregion

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    public class DA_BOOLEAN : Iec61850DataAttribute
    {

        public override tBasicTypeEnum bType => tBasicTypeEnum.Boolean;

        public override MappingDataTypeEnum DataType => MappingDataTypeEnum.BOOLEAN;


        public DA_BOOLEAN(ModelNode parentNode, TypeFunctionalConstrain fc, string name)
            : this(parentNode, fc, name, false)
        {
        }
        /// <summary>
        /// The list is assigned after the base constructor runs, so it replaces whatever ListValues
        /// held. False carries 0 in all three numbers and True carries 1.
        /// </summary>
        public DA_BOOLEAN(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
            : base(parentNode, fc, name, mandatory)
        {
            ListValues = new List<EnumDescriptor>(){
                    new EnumDescriptor(0, 0, 0, "False", "False"),
                    new EnumDescriptor(1, 1, 1, "True", "True")
                };
        }


    }
}
