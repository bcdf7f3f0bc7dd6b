/*
 * Models the "Originator.orIdent" data attribute as an octet-string attribute and overrides bType
 * so it reports Octet64. Neither constructor adds any setup of its own; both hand their arguments
 * to the base.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
  // DA of the CDC ENC, name="Originator.orIdent"
  public class DA_Originator_orIdent : DA_OCTET_STRING
  {
    #region 'Overridden' Methods

    public override tBasicTypeEnum bType { get { return tBasicTypeEnum.Octet64; } }

    #endregion // end of 'Overridden' Methods

    /// <summary>
    /// Builds an optional attribute by passing mandatory as false.
    /// </summary>
    public DA_Originator_orIdent(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false) {}

    public DA_Originator_orIdent(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory) {}

  } // end of class DA_Originator_orIdent
} // end of namespace
