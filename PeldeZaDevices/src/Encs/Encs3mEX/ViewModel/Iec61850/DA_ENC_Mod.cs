/*
 * Models the "Mod" data attribute of an ENC as an enumerated attribute whose allowed values are
 * set in the constructor. The short constructor passes mandatory as false to the full one, which
 * hands everything to the base and then fills the value list.
 */
using System.Collections.Generic;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
  // DA of the CDC ENC, name="Mod"
  public class DA_ENC_Mod : DA_ENUMERATED
  {
    public DA_ENC_Mod(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false) {}

    public DA_ENC_Mod(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
    {
      // Assigned after the base constructor has run, so these five entries, "on" through "off" in
      // this order, are the list the attribute ends up with. The first argument of each entry runs
      // 0 to 4, and the next two run 1 to 5.
      ListValues = new List<EnumDescriptor>()
      {
        new EnumDescriptor(0, 1, 1, "on", "on")
        , new EnumDescriptor(1, 2, 2, "blocked", "blocked")
        , new EnumDescriptor(2, 3, 3, "test", "test")
        , new EnumDescriptor(3, 4, 4, "test/blocked", "test/blocked")
        , new EnumDescriptor(4, 5, 5, "off", "off")
      };
    }
  } // end of class DA_ENC_Mod
} // end of namespace
