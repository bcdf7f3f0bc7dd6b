/*
 * Coded-enumeration attribute whose only change to DA_CODED_ENUM is reporting Dbpos as bType. Both
 * constructors forward to the base, the shorter one with mandatory false.
 */
namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    using Es.Devices.Common.Protocols.Iec61850.Scl2007;

    /// <summary>
    /// Состояние двухпозиционного устройства, например выключателя или разъединителя.
    /// </summary>
    public class DA_Dbpos : DA_CODED_ENUM
    {
        #region Property

        /// <summary>
        /// No ListValues is assigned here, unlike the DA_ENUMERATED attributes alongside it, so
        /// this override alone sets it apart from its base.
        /// </summary>
        public override tBasicTypeEnum bType => tBasicTypeEnum.Dbpos;

        #endregion

        #region Constructors

        public DA_Dbpos(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false)
        {
        }

        public DA_Dbpos(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
        {
        }

        #endregion
    }
}
