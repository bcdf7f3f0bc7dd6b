namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    /// <summary>
    /// Идентификатор внешнего параметра подписчика GOOSE (TExternalParameter.Id): что берется из
    /// набора данных
    /// </summary>
    public enum IdExternalParameter
    {
        /// <summary>stVal, q, t</summary>
        idExtDi_Sqt = 0,
        /// <summary>SPS/SPC</summary>
        idExtDi_SPS = 1,
        /// <summary>DPS/DPC</summary>
        idExtDi_DPC = 2,
        /// <summary>f, q, t</summary>
        idExtAi_fqt = 3,
        /// <summary>i, q, t</summary>
        idExtAi_iqt = 4,
    }
}
