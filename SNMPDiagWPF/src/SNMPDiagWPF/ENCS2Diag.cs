/*
 * Holds one snapshot of diagnostic readings. Raw values are kept as object, and int fields hold
 * current, per-minute and per-hour maximum, minimum and average figures for a GPS-to-PTP delta.
 * UTCTime turns the seconds reading into a date string.
 */
using System;

namespace SNMPDiagWPF
{
    public class ENCS2Diag
    {
        public object DebugEnableSynhInternalSekunds { get; set; }
        public object DebugSnmpDeltaT { get; set; }
        public object DebugCountOfBadPPS { get; set; }
        public object DebugEnableSynhEnks { get; set; }
        public object DebugEnableTransmitTimeToEnks { get; set; }
        public object DebugSnmpMsAtPPS { get; set; }
        public object DebugSnmpMillisecond { get; set; }
        public object DebugSnmpMytimeMsCapture8FAB { get; set; }
        public object DebugSnmpMytimeMsCapture8FAC { get; set; }
        public object DebugSnmpIgnoreGPSsecond { get; set; }
        public object DebugSnmpSecondUTCsec { get; set; }

        public string UTCTime
        {
            get
            {
                // An unset reading is shown as "n/a" instead of being converted.
                if (DebugSnmpSecondUTCsec == null)
                    return "n/a";
                // ToString uses the current culture's date and time format.
                return UnixTimeToDateTime(DebugSnmpSecondUTCsec).ToString();
            }
        }
        public object DebugSnmpLocalSecond { get; set; }
        public object DebugSnmpTSIPstatisticSecTSIPkadr { get; set; }
        public object DebugSnmpMytimeTFnoUTCinfo { get; set; }
        public object DebugSnmpDeltaTbad { get; set; }
        public object DebugSnmpPredDeltaBad { get; set; }

        public int IndexDeltaGPSPTP { get; set; }
        public int CurrentDeltaGPSPTP { get; set; }
        public int MaxMinuteDeltaGPSPTP { get; set; }
        public int MinMinuteDeltaGPSPTP { get; set; }
        public int AverageMinuteDeltaGPSPTP { get; set; }
        public int MaxHourDeltaGPSPTP { get; set; }
        public int MinHourDeltaGPSPTP { get; set; }
        public int AverageHourDeltaGPSPTP { get; set; }


        /// <summary>
        /// The (long) cast unboxes, so the stored object must be a boxed long; a boxed int or uint
        /// throws InvalidCastException.
        /// </summary>
        private DateTime UnixTimeToDateTime(object UnixTime)
        {
            // The result has Kind Unspecified, and adding 86400 seconds gives one day after the
            // epoch.
            DateTime dateTime = new DateTime(1970, 1, 1, 0, 0, 0);
            return dateTime.AddSeconds((long)UnixTime);
        }
    }
}
