/*
 * A multi-option group whose name and text come from the OEM Encs3m string and the localized
 * Interface caption; its selection behaviour comes from DeviceMultiOption.
 */
using PeldeZa.Devices.Encs;
using PeldeZa.Devices.Options;

namespace PeldeZa.Devices.Production.Options
{
    public class ProductionOptions : DeviceMultiOption
    {
        #region Constructors

        public ProductionOptions(Encs104 encs104, EncmController encsGt)
            : base(Properties.OEM.Encs3m, Properties.Localization.Interface)
        {
        }

        #endregion
    }
}
