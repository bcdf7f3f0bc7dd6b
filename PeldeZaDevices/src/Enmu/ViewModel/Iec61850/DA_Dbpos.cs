using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    /// <summary>
    /// Double-point position attribute: a coded enumeration of the basic type Dbpos.
    /// </summary>
    public class DA_Dbpos : DA_CODED_ENUM
    {
        public override tBasicTypeEnum bType => tBasicTypeEnum.Dbpos;

        public DA_Dbpos(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false)
        {
        }

        public DA_Dbpos(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
            : base(parentNode, fc, name, mandatory)
        {
        }
    }
}
