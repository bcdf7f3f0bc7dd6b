using System.Globalization;

namespace SNMPDiagWPF
{
    /// <summary>
    /// Turns raw SNMP values into the numbers and texts shown.
    /// </summary>
    public static class Parser
    {
        /// <summary>
        /// The first token of a decimal text, whatever the culture ("53.9 N" gives 53.9); 0 when it
        /// is no number.
        /// </summary>
        public static float StringToFloat(string value)
        {
            float result;
            if (value == null || !float.TryParse(value.Trim().Split(' ')[0].Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out result))
                return 0;
            return result;
        }

        /// <summary>
        /// The modem state code (OidENCS.oidESGsmMobileStatus): 2 PIN entered, 3 PIN requested.
        /// </summary>
        public static string ParseMobileStatus(int status)
        {
            switch (status)
            {
                case 2: return "PIN код введен";
                case 3: return "PIN код запрошен";
                default: return status.ToString();
            }
        }

        /// <summary>
        /// The GSM connection state; the device documents no names for it, so it is shown as its number.
        /// </summary>
        public static string gsmStatus(int status)
        {
            return status.ToString();
        }

        /// <summary>
        /// Signal bars 0..4 (the GSMLVL images) for a level in dBm: the level as ASU (CSQ, 0..31)
        /// below 2 or unknown gives 0, then 2..9, 10..14, 15..19 and 20..31 give 1 to 4.
        /// </summary>
        public static int RSSItoASU(int dBm)
        {
            int asu = (dBm + 113) / 2;
            if (asu < 2 || asu > 31) return 0;
            if (asu < 10) return 1;
            if (asu < 15) return 2;
            if (asu < 20) return 3;
            return 4;
        }

        /// <summary>
        /// A PTP message flag: 0 gives "Нет", any other number "Да", no reply stays null.
        /// </summary>
        public static object ParseReq(object value)
        {
            if (value == null) return null;
            return value.ToString().Equals("0") ? "Нет" : "Да";
        }
    }
}
