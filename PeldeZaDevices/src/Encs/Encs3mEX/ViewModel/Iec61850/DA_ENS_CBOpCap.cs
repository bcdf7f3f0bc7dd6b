/*
 * Enumerated attribute listing breaker operating capabilities as ever longer Open and Close
 * sequences, from None up to more. The shorter constructor forwards with mandatory false.
 */
namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    public class DA_ENS_CBOpCap : DA_ENUMERATED
    {
        #region Constructors

        public DA_ENS_CBOpCap(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false)
        {
        }

        public DA_ENS_CBOpCap(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
        {
            // There are seven entries, numbered from 0 in the first column and from 1 in the other
            // two, so Close-Open is 2, 3, 3 and more is 6, 7, 7.
            ListValues = new System.Collections.Generic.List<EnumDescriptor>{
                new EnumDescriptor(0, 1, 1, "None", "None" ),
                new EnumDescriptor(1, 2, 2, "Open", "Open" ),
                new EnumDescriptor(2, 3, 3, "Close-Open", "Close-Open" ),
                new EnumDescriptor(3, 4, 4, "Open-Close-Open", "Open-Close-Open" ),
                new EnumDescriptor(4, 5, 5, "Close-Open-Close-Open", "Close-Open-Close-Open" ),
                new EnumDescriptor(5, 6, 6, "Open-Close-Open-Close-Open", "Open-Close-Open-Close-Open" ),
                new EnumDescriptor(6, 7, 7, "more", "more" ),
            };
        }

        #endregion
    }
}
