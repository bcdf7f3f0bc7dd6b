/*
 * Enumerated attribute with five mode states, on through off, the same list DA_ENS_Beh builds; the
 * shorter constructor forwards with mandatory false.
 */
namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    public class DA_ENS_Mod : DA_ENUMERATED
    {
        #region Constructors

        public DA_ENS_Mod(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false)
        {
        }

        public DA_ENS_Mod(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
        {
            // The first number counts from 0 and the other two count from 1, so test is 2, 3, 3
            // and test/blocked is 3, 4, 4.
            ListValues = new System.Collections.Generic.List<EnumDescriptor>{
                new EnumDescriptor(0, 1, 1, "on", "on" ),
                new EnumDescriptor(1, 2, 2, "blocked", "blocked" ),
                new EnumDescriptor(2, 3, 3, "test", "test" ),
                new EnumDescriptor(3, 4, 4, "test/blocked", "test/blocked" ),
                new EnumDescriptor(4, 5, 5, "off", "off" ),
            };
        }

        #endregion
    }
}
