/*
 * Holds the port range used for client connections as two ushort values, each paired with a string
 * property for text input. Setting a number raises both its own change and its string property's
 * change, so either kind of edit refreshes both bindings. Setting the string converts it with
 * InputValueValidator.ConvertToUint16Valid, passing the current number as the second argument, and
 * stores the result through the numeric setter. The description and tooltip properties only return
 * localized text.
 */
using PeldeZa.Encs.Common;
using EnsCommon;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class ClientsSettings : NotifyPropertyChanged
    {
        public string EphemeralPortDescription =>  Localization.RangeOfPortsForClients;
        private ushort _ephemeralPortStart;
        public ushort EphemeralPortStart
        {
            get => _ephemeralPortStart;
            set
            {
                _ephemeralPortStart = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(EphemeralPortStartString));
            }
        }
        public string EphemeralPortStartString
        {
            get => EphemeralPortStart.ToString();
            set
            {
                EphemeralPortStart = InputValueValidator.ConvertToUint16Valid(value, EphemeralPortStart);
                OnPropertyChanged();
            }
        }
        public string EphemeralPortStartDescription =>  Localization.StartPortRangeForClients;
        public string EphemeralPortStartToolTip => EphemeralPortStartDescription;
        private ushort _ephemeralPortEnd;
        public ushort EphemeralPortEnd
        {
            get => _ephemeralPortEnd;
            set
            {
                _ephemeralPortEnd = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(EphemeralPortEndString));
            }
        }
        public string EphemeralPortEndString
        {
            get => EphemeralPortEnd.ToString();
            set
            {
                EphemeralPortEnd = InputValueValidator.ConvertToUint16Valid(value, EphemeralPortEnd);
                OnPropertyChanged();
            }
        }
        public string EphemeralPortМDescription =>  Localization.EndPortRangeForClients;
        public string EphemeralPortМToolTip => EphemeralPortМDescription;

        /// <summary>
        /// Has an empty body, so calling it leaves these settings unchanged.
        /// </summary>
        public void UpdateVersion()
        {
        }
    }
}
