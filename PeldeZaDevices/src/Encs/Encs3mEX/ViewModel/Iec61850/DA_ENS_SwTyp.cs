/*
 * Enumerated attribute naming four switch kinds, from Load Break to High Speed Earthing Switch.
 * The shorter constructor forwards with mandatory false.
 */
namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    public class DA_ENS_SwTyp : DA_ENUMERATED
    {
        #region Constructors

        public DA_ENS_SwTyp(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false)
        {
        }

        public DA_ENS_SwTyp(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
        {
            // The first column counts from 0 and the other two count from 1, so Disconnector is 1,
            // 2, 2 and Earthing Switch is 2, 3, 3.
            ListValues = new System.Collections.Generic.List<EnumDescriptor>{
                new EnumDescriptor(0, 1, 1, "Load Break", "Load Break" ),
                new EnumDescriptor(1, 2, 2, "Disconnector", "Disconnector" ),
                new EnumDescriptor(2, 3, 3, "Earthing Switch", "Earthing Switch" ),
                new EnumDescriptor(3, 4, 4, "High Speed Earthing Switch", "High Speed Earthing Switch" ),
            };
        }

        #endregion
    }
}
