/*
 * Holds the range of ports for clients as two ushort values, EphemeralPortStart and
 * EphemeralPortEnd. Each value has a string twin for text input and localized description and tool
 * tip texts. Text typed into a String property is passed to InputValueValidator together with the
 * current number. The result goes through the numeric setter, which raises change events for both
 * the number and its text form.
 */
using PeldeZa.Encs.Common;
using EnsCommon;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Enkm.EnkmV2.ViewModel
{
    public class ClientsSettings : NotifyPropertyChanged
    {
        private ushort _ephemeralPortStart;
        private ushort _ephemeralPortEnd;

        public string EphemeralPortDescription => Localization.RangeOfPortsForClients;

        public ushort EphemeralPortStart
        {
            get { return _ephemeralPortStart; }
            set
            {
                _ephemeralPortStart = value;
                OnPropertyChanged("EphemeralPortStart");
                // Raising the String name as well keeps a text box bound to
                // EphemeralPortStartString in step when the number is set directly;
                // EphemeralPortEnd does the same for its twin.
                OnPropertyChanged("EphemeralPortStartString");
            }
        }
        public string EphemeralPortStartString
        {
            get { return EphemeralPortStart.ToString(); }
            set
            {
                EphemeralPortStart = InputValueValidator.ConvertToUint16Valid(value, EphemeralPortStart);
                OnPropertyChanged("EphemeralPortStartString");
            }
        }
        public string EphemeralPortStartDescription => Localization.StartPortRangeForClients;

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
        public string EphemeralPortМDescription => Localization.EndPortRangeForClients;

        public string EphemeralPortМToolTip => EphemeralPortМDescription;
        public void UpdateVersion()
        {

        }
    }
}
