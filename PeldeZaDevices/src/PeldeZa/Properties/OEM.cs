namespace PeldeZa.Properties
{
    /// <summary>
    /// The names of the device families, as the menus, options, drivers and default settings show
    /// them.
    /// </summary>
    internal static class OEM
    {
        internal const string Encs2 = "ENCS-2";
        internal const string Encs3m = "ENCS-3M";
        internal const string Encs3m_v1 = "ENCS-3M v1";
        internal const string Encs3m_v2 = "ENCS-3M v2";
        internal const string Encs3m_v3 = "ENCS-3M v3";
        internal const string Encs3m_EX = "ENCS-3M EX";
        internal const string Encm = "ENCM";
        internal const string Encm3 = "ENCM-3";
        internal const string Encm3_v2 = "ENCM-3 v2";
        internal const string Encm3_v5 = "ENCM-3 v5";
        internal const string Encm3_v6 = "ENCM-3 v6";
        internal const string Enmu = "ENMU";
        internal const string EnmuA = "ENMU-A";
        internal const string EnmuD = "ENMU-D";
        internal const string Enmv1 = "ENMV-1";
        internal const string Enip2 = "ENIP-2";
        internal const string Bradalia2 = "Bradalia-2";
    }
}
