/*
 * Octet-string attribute that reports the Octet64 SCL basic type while keeping the OCTET_STRING
 * mapping from DA_OCTET_STRING. Both constructors pass through, the short one with mandatory
 * false.
 */
#region Using Directives


using Es.Devices.Common.Protocols.Iec61850.Scl2007;

#endregion

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    public class DA_Originator_orIdent : DA_OCTET_STRING
    {
        public override tBasicTypeEnum bType => tBasicTypeEnum.Octet64;

        public DA_Originator_orIdent(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false)
        {
        }
        public DA_Originator_orIdent(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
            : base(parentNode, fc, name, mandatory)
        {
        }
    }
}
