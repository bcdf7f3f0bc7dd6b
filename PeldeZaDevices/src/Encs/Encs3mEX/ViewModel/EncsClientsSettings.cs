/*
 * Holds the start and end of the port range that the device uses for client connections. Each end
 * is a ushort with a string twin for text binding, a label and a tooltip that repeats the label
 * text. The string setters convert input through InputValueValidator and write it through the
 * typed setters, which raise both the typed and the string notification.
 */
namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    public class EncsClientsSettings:NotifyPropertyChanged
    {
        public string EphemeralPortDescription
        {
            get { return PeldeZa.Properties.Localization.RangeOfPortsForClients; }
        }

        private ushort _ephemeralPortStart;
        /// <summary>
        /// Start and end are set independently; neither setter reads the other value, so nothing
        /// here keeps the start at or below the end.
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
        public string EphemeralPortStartString
        {
            get { return EphemeralPortStart.ToString(); }
            set
            {
                // Conversion gets the current start as its second argument. The result goes
                // through EphemeralPortStart, and the extra notification below makes the text box
                // re-read the stored number.
                EphemeralPortStart = PeldeZa.Encs.Common.InputValueValidator.ConvertToUint16Valid(value, EphemeralPortStart); 
                OnPropertyChanged("EphemeralPortStartString");
            }
        }
        public string EphemeralPortStartDescription
        {
            get { return PeldeZa.Properties.Localization.StartPortRangeForClients; }
        }
        public string EphemeralPortStartToolTip
        {
            get { return EphemeralPortStartDescription; }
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
                EphemeralPortEnd = PeldeZa.Encs.Common.InputValueValidator.ConvertToUint16Valid(value, EphemeralPortEnd);
                OnPropertyChanged("EphemeralPortEndString");
            }
        }
        public string EphemeralPortМDescription
        {
            get { return PeldeZa.Properties.Localization.EndPortRangeForClients; }
        }
        public string EphemeralPortМToolTip
        {
            get { return EphemeralPortМDescription; }
        }

        public void UpdateVersion()
        {

        }
    }
}
