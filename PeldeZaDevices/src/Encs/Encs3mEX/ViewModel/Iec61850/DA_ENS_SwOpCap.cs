/*
 * Enumerated attribute with four switching capabilities: None, Open, Close, and Open and Close.
 * The shorter constructor forwards with mandatory false.
 */
namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    public class DA_ENS_SwOpCap : DA_ENUMERATED
    {
        #region Constructors

        public DA_ENS_SwOpCap(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false)
        {
        }

        public DA_ENS_SwOpCap(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
        {
            // Open comes before Close here, the reverse of DA_ENS_POWCap, so the entry numbered 2,
            // 3, 3 is Close in this list but Open in that one.
            ListValues = new System.Collections.Generic.List<EnumDescriptor>{
                new EnumDescriptor(0, 1, 1, "None", "None" ),
                new EnumDescriptor(1, 2, 2, "Open", "Open" ),
                new EnumDescriptor(2, 3, 3, "Close", "Close" ),
                new EnumDescriptor(3, 4, 4, "Open and Close", "Open and Close" ),
            };
        }

        #endregion
    }
}
