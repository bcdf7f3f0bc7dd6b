/*
 * Enumerated attribute listing four adjustment states: Completed, Cancelled, New adjustments and
 * Under way. The shorter constructor forwards with mandatory false.
 */
namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    public class DA_ENS_AdjSt : DA_ENUMERATED
    {
        #region Constructors

        public DA_ENS_AdjSt(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false)
        {
        }

        public DA_ENS_AdjSt(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
        {
            // The first number of each entry counts from 0 and the other two count from 1, so
            // Completed is 0, 1, 1 and Under way is 3, 4, 4.
            ListValues = new System.Collections.Generic.List<EnumDescriptor>{
                new EnumDescriptor(0, 1, 1, "Completed", "Completed" ),
                new EnumDescriptor(1, 2, 2, "Cancelled", "Cancelled" ),
                new EnumDescriptor(2, 3, 3, "New adjustments", "New adjustments" ),
                new EnumDescriptor(3, 4, 4, "Under way", "Under way" ),
            };
        }

        #endregion
    }
}
