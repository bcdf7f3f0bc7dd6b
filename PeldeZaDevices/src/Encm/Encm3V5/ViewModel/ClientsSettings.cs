/*
 * Holds the range of ports the device uses for its client connections, as two 16-bit bounds for a
 * bound view. Each bound has two properties. A numeric one stores the value and raises change
 * notices for itself and its text twin. A text one parses input through InputValueValidator and
 * writes back through the numeric setter. The start and end are set independently of each other.
 */
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using EnsCommon;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class ClientsSettings : NotifyPropertyChanged
    {
        private ushort _ephemeralPortStart;
        private ushort _ephemeralPortEnd;

        /// <summary>
        /// The label comes from localized resources. The start and end fields below have their own
        /// labels, and each tool tip reuses its label text.
        /// </summary>
        public string EphemeralPortDescription => PeldeZa.Properties.Localization.RangeOfPortsForClients;

        public ushort EphemeralPortStart
        {
            get { return _ephemeralPortStart; }
            set
            {
                _ephemeralPortStart = value;
                // Both names are raised so that a control bound to the number and one bound to the
                // text both refresh.
                OnPropertyChanged("EphemeralPortStart");
                OnPropertyChanged("EphemeralPortStartString");
            }
        }
        public string EphemeralPortStartString
        {
            get { return EphemeralPortStart.ToString(); }
            set
            {
                // Parsing goes through the numeric setter, so the field and both notices stay in
                // step. The current start is passed to the validator along with the text.
                EphemeralPortStart = InputValueValidator.ConvertToUint16Valid(value, EphemeralPortStart);
                OnPropertyChanged("EphemeralPortStartString");
            }
        }
        public string EphemeralPortStartDescription => PeldeZa.Properties.Localization.StartPortRangeForClients;
        public string EphemeralPortStartToolTip => EphemeralPortStartDescription;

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
        public string EphemeralPortEndString
        {
            get { return EphemeralPortEnd.ToString(); }
            set
            {
                EphemeralPortEnd = InputValueValidator.ConvertToUint16Valid(value, EphemeralPortEnd);
                OnPropertyChanged("EphemeralPortEndString");
            }
        }
        public string EphemeralPortМDescription => PeldeZa.Properties.Localization.EndPortRangeForClients;
        public string EphemeralPortМToolTip => EphemeralPortМDescription;

        /// <summary>
        /// Has no body, so a version change leaves this group as it is.
        /// </summary>
        public void UpdateVersion()
        {

        }
    }
}
