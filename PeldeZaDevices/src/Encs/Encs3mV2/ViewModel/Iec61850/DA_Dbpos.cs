/*
 * A CODED_ENUM attribute whose basic type is Dbpos. Its mapping type is inherited, and the
 * three-argument constructor makes it non-mandatory.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class DA_Dbpos : DA_CODED_ENUM
    {
        public override tBasicTypeEnum bType => tBasicTypeEnum.Dbpos;
        public DA_Dbpos(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false) { }
        public DA_Dbpos(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory) { }
    }
}
