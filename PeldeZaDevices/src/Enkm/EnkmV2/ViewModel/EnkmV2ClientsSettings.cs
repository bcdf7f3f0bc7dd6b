/*
 * Holds the client port-range settings as a start and an end port, each exposed both as a ushort
 * and as editable text. Text edits go through InputValueValidator and then through the numeric
 * property, which raises change notifications for both forms so bound controls stay in step. The
 * description and tooltip properties return localized label text.
 */
using PeldeZa.Encs.Common;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Enkm.EnkmV2.ViewModel
{
    public class EnkmV2ClientsSettings : NotifyPropertyChanged
    {
        #region EphemeralPort

        public string EphemeralPortDescription { get { return Localization.RangeOfPortsForClients; } }

        private ushort _ephemeralPortStart;

        /// <summary>
        /// First port of the client range. The setter always raises notifications for both the
        /// number and its text form, even when the value has not changed.
        /// </summary>
        public ushort EphemeralPortStart
        {
            get { return _ephemeralPortStart; }
            set
            {
                _ephemeralPortStart = value;
                OnPropertyChanged("EphemeralPortStart");
                OnPropertyChanged("EphemeralPortStartString");
            }
        }

        /// <summary>
        /// Text form of the start port. The setter passes the typed text and the current start
        /// value to ConvertToUint16Valid, then assigns the result through EphemeralPortStart so
        /// that both notifications fire.
        /// </summary>
        public string EphemeralPortStartString
        {
            get { return EphemeralPortStart.ToString(); }
            set
            {
                EphemeralPortStart = InputValueValidator.ConvertToUint16Valid(value, EphemeralPortStart);
                OnPropertyChanged("EphemeralPortStartString");
            }
        }
        public string EphemeralPortStartDescription { get { return Localization.StartPortRangeForClients; } }
        public string EphemeralPortStartToolTip { get { return EphemeralPortStartDescription; } }

        private ushort _ephemeralPortEnd;

        /// <summary>
        /// Last port of the client range. It is stored and notified in the same way as the start
        /// port. Nothing here compares it with EphemeralPortStart.
        /// </summary>
        public ushort EphemeralPortEnd
        {
            get { return _ephemeralPortEnd; }
            set
            {
                _ephemeralPortEnd = value;
                OnPropertyChanged("EphemeralPortEnd");
                OnPropertyChanged("EphemeralPortEndString");
            }
        }

        /// <summary>
        /// Text form of the end port. It is converted with ConvertToUint16Valid, with the current
        /// end value passed alongside the text.
        /// </summary>
        public string EphemeralPortEndString
        {
            get { return EphemeralPortEnd.ToString(); }
            set
            {
                EphemeralPortEnd = InputValueValidator.ConvertToUint16Valid(value, EphemeralPortEnd);
                OnPropertyChanged("EphemeralPortEndString");
            }
        }
        public string EphemeralPortМDescription { get { return Localization.EndPortRangeForClients; } }
        public string EphemeralPortМToolTip { get { return EphemeralPortМDescription; } }

        #endregion

        public void UpdateVersion()
        {
        }
    }
}
