namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    /// <summary>
    /// Версии конфигурации ЭНКМ-3 v5. Each value equals the firmware number (ver_proshivka), so a
    /// version is read with (Encm3V5Version)ver_proshivka and compared with &gt;= and &lt;.
    /// V2, V4, V6, V7, V8 are the short names that Encm3V5Constants uses.
    /// </summary>
    public enum Encm3V5Version
    {
        V01 = 1,
        V02 = 2,
        V03 = 3,
        V04 = 4,
        V05 = 5,
        V06 = 6,
        V07 = 7,
        V08 = 8,
        V09 = 9,
        V10 = 10,
        V11 = 11,
        V12 = 12,
        V13 = 13,
        V14 = 14,
        V15 = 15,
        V16 = 16,
        V17 = 17,
        V18 = 18,
        V19 = 19,
        V20 = 20,
        V21 = 21,

        V2 = V02,
        V4 = V04,
        V6 = V06,
        V7 = V07,
        V8 = V08,
    }
}
