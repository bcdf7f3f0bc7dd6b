/*
 * Holds the start and end of an ephemeral port range as bindable ushort values. Each value is
 * paired with a string property for text input, which converts through InputValueValidator and
 * then goes through the numeric setter. No check ties start to end, so a start above the end is
 * stored as given.
 */
using PeldeZa.Encs.Common;
using EnsCommon;
namespace PeldeZa.Devices.Bkv.ViewModel
{
    public class BkvClientsSettings:NotifyPropertyChanged
    {
        private ushort _ephemeralPortStart;
        public ushort EphemeralPortStart
        {
            get { return _ephemeralPortStart; }
            set
            {
                // Any ushort is accepted, including 0. Both the value and its string form are
                // notified.
                _ephemeralPortStart = value;
                OnPropertyChanged("EphemeralPortStart");
                OnPropertyChanged("EphemeralPortStartString");
            }
        }
        public string EphemeralPortStartString
        {
            get { return EphemeralPortStart.ToString(); }
            set
            {
                // The current start is passed along with the text to the converter. The result is
                // applied through the numeric setter, which raises both notifications.
                EphemeralPortStart = InputValueValidator.ConvertToUint16Valid(value, EphemeralPortStart);
                OnPropertyChanged("EphemeralPortStartString");
            }
        }

        private ushort _ephemeralPortEnd;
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
                // Same flow as the start value. Setting the end does not re-check it against
                // EphemeralPortStart.
                EphemeralPortEnd = InputValueValidator.ConvertToUint16Valid(value, EphemeralPortEnd);
                OnPropertyChanged("EphemeralPortEndString");
            }
        }
    }
}
