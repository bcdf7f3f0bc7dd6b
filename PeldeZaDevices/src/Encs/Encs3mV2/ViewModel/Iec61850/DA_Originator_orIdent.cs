/*
 * Defines an octet string attribute that overrides bType to Octet64. It keeps the DataType of
 * DA_OCTET_STRING and adds no other behaviour.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class DA_Originator_orIdent : DA_OCTET_STRING
    {
        public override tBasicTypeEnum bType
        {
            get { return tBasicTypeEnum.Octet64; }
        }

        public DA_Originator_orIdent(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false) { }
        public DA_Originator_orIdent(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) :
            base(parentNode, fc, name, mandatory)
        {

        }
    }
}
