/*
 * Enumerated attribute listing five run states: Stopped, Stopping, Started, Starting and Disabled.
 * The shorter constructor forwards with mandatory false.
 */
namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    public class DA_ENS_GnSt : DA_ENUMERATED
    {
        #region Constructors

        public DA_ENS_GnSt(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false)
        {
        }

        public DA_ENS_GnSt(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
        {
            // Each transitional state follows a settled one, so Stopping (1, 2, 2) comes after
            // Stopped (0, 1, 1) and Starting (3, 4, 4) after Started (2, 3, 3).
            ListValues = new System.Collections.Generic.List<EnumDescriptor>{
                new EnumDescriptor(0, 1, 1, "Stopped", "Stopped" ),
                new EnumDescriptor(1, 2, 2, "Stopping", "Stopping" ),
                new EnumDescriptor(2, 3, 3, "Started", "Started" ),
                new EnumDescriptor(3, 4, 4, "Starting", "Starting" ),
                new EnumDescriptor(4, 5, 5, "Disabled", "Disabled" ),
            };
        }

        #endregion
    }
}
