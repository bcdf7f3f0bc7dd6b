/*
 * Validates EnkmV2 view models for version 03 by inheriting every V02 check unchanged.
 */
using PeldeZa.Devices.Enkm.EnkmV2.ViewModel;

namespace PeldeZa.Devices.Enkm.EnkmV2
{
    /// <summary>
    /// Same limits as V02.
    /// </summary>
    public class EnkmV2V03Checker : EnkmV2V02Checker
    {
        #region Public methods

        public EnkmV2V03Checker()
            : base()
        { }
        #endregion
    }
}
