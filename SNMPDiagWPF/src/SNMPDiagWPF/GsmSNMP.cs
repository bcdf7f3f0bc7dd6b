/*
 * Holds cellular modem diagnostics read from a device, mostly as raw values behind properties that
 * raise change notifications. A few values are derived for display. The CSQ figure becomes an RSSI
 * in dBm, shown as text and as a signal-level image. The firmware text is cut down to one word,
 * and the connection status code becomes text through Parser.gsmStatus. The setters of CSQ and the
 * status code also notify their derived properties, so bindings refresh both. Five numbered
 * channel and level pairs sit alongside the main channel and level.
 */
using System;

namespace SNMPDiagWPF
{
    public class GsmSNMP : NotifyPropertyChanged
    {
        /// <summary>
        /// Starts empty, while the other string fields start null until set.
        /// </summary>
        private string mobileUptime = string.Empty;
        private int mobileCSQ;
        private string _IMEI;

        /// <summary>
        /// Public fields with no change notification.
        /// </summary>
        public int GsmMobileStatus;
        public int GsmMobilePLMN;

        private string gsmFirmware3G;
        /// <summary>
        /// Numeric status code, shown as text through GsmConnectionStatusString.
        /// </summary>
        private int gsmConnectionStatus;
        private int gsmConnectionLastSendCommand;
        private int gsmConnectionCountRepeatCommand;
        private string gsmLastTimeInPPPstate;
        private string gsmLastTimeInRINGstate;
        private string gsmStartTimeOfRINGstate;
        private string gsmTimeSinceModemReset;
        private string gsmModemState;
        private string gsmMyIP;
        private string gsmModemStateASC0;
        private string gsmstateTimerASC0;
        private string gsmStateUSB;
        private string gsmPingStateTimer;
        /// <summary>
        /// Kept as an int, while the successful and unsuccessful ping values are kept as text.
        /// </summary>
        private int gsmCountUnrequitedPing;
        private string gsmSuccessfulPing;
        private int gsmMobileLevel;
        private string gsmMobileChannel;
        private string gsmMobileChannelN1;
        private int gsmMobileLevelN1;
        private string gsmMobileChannelN2;
        private int gsmMobileLevelN2;
        private string gsmMobileChannelN3;
        private int gsmMobileLevelN3;
        private string gsmMobileChannelN4;
        private int gsmMobileLevelN4;
        private string gsmMobileChannelN5;
        private int gsmMobileLevelN5;
        private string gsmUnsuccessfulPing;
        private string gsmPingClosePPP;

        public string MobileUptime
        {
            get { return mobileUptime; }
            set { mobileUptime = value; OnPropertyChanged("MobileUptime"); }
        }

        public int GsmMobileCSQ 
        {
            get { return mobileCSQ; }
            // GsmMobileASU and GsmLevelBar are computed from this value, so they are notified here
            // too.
            set { mobileCSQ = value; OnPropertyChanged("GsmMobileCSQ"); OnPropertyChanged("GsmMobileASU"); OnPropertyChanged("GsmLevelBar"); }
        }

        public string GsmMobileASU
        {
            get 
            {
                // Standard CSQ-to-dBm mapping. For example, CSQ 15 gives -113 + 30 = -83.
                int RSSI = -113 + GsmMobileCSQ*2;
                // CSQ 57 or higher gives a non-negative figure and shows "n/a". For example, 99,
                // the usual "unknown" CSQ code, gives 85.
                return RSSI < 0 ? RSSI.ToString() : "n/a";
            }
        }

        public System.Windows.Media.Imaging.BitmapSource GsmLevelBar
        {
            get 
            { 
                int RSSI = -113 + GsmMobileCSQ*2;
                // Picks the bar image from ResourceManager.GSMLVL at the index Parser.RSSItoASU
                // returns for this RSSI.
                return ResourceManager.GSMLVL[Parser.RSSItoASU(RSSI)]; 
            }
        }

        public string IMEI
        {
            get { return _IMEI; }
            set { _IMEI = value; OnPropertyChanged("IMEI"); }
        }

        public string GsmFirmware3G
        {
            get 
            {
                // Splits on whitespace and shows the second word, so "A B C" gives "B". Null or a
                // single word gives an empty string.
                string[] version = gsmFirmware3G?.Split();
                if (gsmFirmware3G != null && version.Length >= 2)
                    return gsmFirmware3G.Equals("0") ? "n/a" : version[1];
                else return string.Empty;            
            }
            // Stores the raw text. The word shown is cut out again on every read.
            set { gsmFirmware3G = value; OnPropertyChanged("GsmFirmware3G"); }
        }

        public int GsmConnectionLastSendCommand
        {
            get { return gsmConnectionLastSendCommand; }
            set { gsmConnectionLastSendCommand = value; OnPropertyChanged("GsmConnectionLastSendCommand"); }
        }

        public int GsmConnectionCountRepeatCommand
        {
            get { return gsmConnectionCountRepeatCommand; }
            set { gsmConnectionCountRepeatCommand = value; OnPropertyChanged("GsmConnectionCountRepeatCommand"); }
        }

        public string GsmLastTimeInPPPstate
        {
            get { return gsmLastTimeInPPPstate; }
            set { gsmLastTimeInPPPstate = value; OnPropertyChanged("GsmLastTimeInPPPstate"); }
        }

        public string GsmLastTimeInRINGstate
        {
            get { return gsmLastTimeInRINGstate; }
            set { gsmLastTimeInRINGstate = value; OnPropertyChanged("GsmLastTimeInRINGstate"); }
        }

        public string GsmStartTimeOfRINGstate
        {
            get { return gsmStartTimeOfRINGstate; }
            set { gsmStartTimeOfRINGstate = value; OnPropertyChanged("GsmStartTimeOfRINGstate"); }
        }

        public string GsmTimeSinceModemReset
        {
            get { return gsmTimeSinceModemReset; }
            set { gsmTimeSinceModemReset = value; OnPropertyChanged("GsmTimeSinceModemReset"); }
        }

        public string GsmModemState
        {
            get { return gsmModemState; }
            set { gsmModemState = value; OnPropertyChanged("GsmModemState"); }
        }

        public string GsmMyIP
        {
            get { return gsmMyIP; }
            set { gsmMyIP = value; OnPropertyChanged("GsmMyIP"); }
        }

        public string GsmModemStateASC0
        {
            get { return gsmModemStateASC0; }
            set { gsmModemStateASC0 = value; OnPropertyChanged("GsmModemStateASC0"); }
        }

        public string GsmstateTimerASC0
        {
            get { return gsmstateTimerASC0; }
            set { gsmstateTimerASC0 = value; OnPropertyChanged("GsmstateTimerASC0"); }
        }

        public string GsmStateUSB
        {
            get { return gsmStateUSB; }
            set { gsmStateUSB = value; OnPropertyChanged("GsmStateUSB"); }
        }

        public string GsmPingStateTimer
        {
            get { return gsmPingStateTimer; }
            set { gsmPingStateTimer = value; OnPropertyChanged("GsmPingStateTimer"); }
        }

        public int GsmCountUnrequitedPing
        {
            get { return gsmCountUnrequitedPing; }
            set { gsmCountUnrequitedPing = value; OnPropertyChanged("GsmCountUnrequitedPing"); }
        }

        public string GsmSuccessfulPing
        {
            get { return gsmSuccessfulPing; }
            set { gsmSuccessfulPing = value; OnPropertyChanged("GsmSuccessfulPing"); }
        }

        /// <summary>
        /// Level of the main channel, held as an int like the numbered levels N1 to N5.
        /// </summary>
        public int GsmMobileLevel
        {
            get { return gsmMobileLevel; }
            set { gsmMobileLevel = value; OnPropertyChanged("GsmMobileLevel"); }
        }

        public string GsmMobileChannel
        {
            get { return gsmMobileChannel; }
            set { gsmMobileChannel = value; OnPropertyChanged("GsmMobileChannel"); }
        }

        /// <summary>
        /// First of five numbered channel and level pairs. Each of these properties notifies only
        /// itself.
        /// </summary>
        public string GsmMobileChannelN1
        {
            get { return gsmMobileChannelN1; }
            set { gsmMobileChannelN1 = value; OnPropertyChanged("GsmMobileChannelN1"); }
        }

        public int GsmMobileLevelN1
        {
            get { return gsmMobileLevelN1; }
            set { gsmMobileLevelN1 = value; OnPropertyChanged("GsmMobileLevelN1"); }
        }

        public string GsmMobileChannelN2
        {
            get { return gsmMobileChannelN2; }
            set { gsmMobileChannelN2 = value; OnPropertyChanged("GsmMobileChannelN2"); }
        }

        public int GsmMobileLevelN2
        {
            get { return gsmMobileLevelN2; }
            set { gsmMobileLevelN2 = value; OnPropertyChanged("GsmMobileLevelN2"); }
        }

        public string GsmMobileChannelN3
        {
            get { return gsmMobileChannelN3; }
            set { gsmMobileChannelN3 = value; OnPropertyChanged("GsmMobileChannelN3"); }
        }

        public int GsmMobileLevelN3
        {
            get { return gsmMobileLevelN3; }
            set { gsmMobileLevelN3 = value; OnPropertyChanged("GsmMobileLevelN3"); }
        }

        public string GsmMobileChannelN4
        {
            get { return gsmMobileChannelN4; }
            set { gsmMobileChannelN4 = value; OnPropertyChanged("GsmMobileChannelN4"); }
        }

        public int GsmMobileLevelN4
        {
            get { return gsmMobileLevelN4; }
            set { gsmMobileLevelN4 = value; OnPropertyChanged("GsmMobileLevelN4"); }
        }

        public string GsmMobileChannelN5
        {
            get { return gsmMobileChannelN5; }
            set { gsmMobileChannelN5 = value; OnPropertyChanged("GsmMobileChannelN5"); }
        }

        public int GsmMobileLevelN5
        {
            get { return gsmMobileLevelN5; }
            set { gsmMobileLevelN5 = value; OnPropertyChanged("GsmMobileLevelN5"); }
        }

        public int GsmConnectionStatus
        {
            get { return gsmConnectionStatus; }
            // Also notifies GsmConnectionStatusString, which is derived from this code.
            set { gsmConnectionStatus = value; OnPropertyChanged("GsmConnectionStatus"); OnPropertyChanged("GsmConnectionStatusString"); }
        }

        public string GsmConnectionStatusString
        {
            // Reads the field directly and turns it into text with Parser.gsmStatus.
            get { return Parser.gsmStatus(gsmConnectionStatus); }
        }
        
        public string GsmUnsuccessfulPing
        {
            get { return gsmUnsuccessfulPing; }
            set { gsmUnsuccessfulPing = value; OnPropertyChanged("GsmUnsuccessfulPing"); }
        }

        public string GsmPingClosePPP
        {
            get { return gsmPingClosePPP; }
            set { gsmPingClosePPP = value; OnPropertyChanged("GsmPingClosePPP"); }
        }
    }
}
