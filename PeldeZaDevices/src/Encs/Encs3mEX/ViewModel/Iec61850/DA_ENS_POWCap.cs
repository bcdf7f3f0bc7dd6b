/*
 * Enumerated attribute with four capability values: None, Close, Open, and Close and Open. The
 * shorter constructor forwards with mandatory false.
 */
namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    public class DA_ENS_POWCap : DA_ENUMERATED
    {
        #region Constructors

        public DA_ENS_POWCap(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false)
        {
        }

        public DA_ENS_POWCap(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
        {
            // Close comes before Open here, the reverse of DA_ENS_SwOpCap, so the entry numbered
            // 1, 2, 2 means Close in this list but Open in that one.
            ListValues = new System.Collections.Generic.List<EnumDescriptor>{
                new EnumDescriptor(0, 1, 1, "None", "None" ),
                new EnumDescriptor(1, 2, 2, "Close", "Close" ),
                new EnumDescriptor(2, 3, 3, "Open", "Open" ),
                new EnumDescriptor(3, 4, 4, "Close and Open", "Close and Open" ),
            };
        }

        #endregion
    }
}
