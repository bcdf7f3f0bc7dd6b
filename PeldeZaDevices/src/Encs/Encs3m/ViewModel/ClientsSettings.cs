/*
 * Holds an ephemeral port range as two bindable ushort values, start and end, each paired with a
 * string form for text input. The string setters parse the text through InputValueValidator,
 * passing the current value as the second argument. They then assign through the numeric property,
 * whose setter raises change notices for both forms.
 */
namespace PeldeZa.Devices.Encs.Encs3m.ViewModel
{
    public class ClientsSettings : NotifyPropertyChanged
    {
        private ushort _EPHEMERAL_PORT_START;

        /// <summary>
        /// Also raises the string property, because that getter is derived from this value.
        /// </summary>
        public ushort EPHEMERAL_PORT_START
        {
            get { return _EPHEMERAL_PORT_START; }
            set
            {
                _EPHEMERAL_PORT_START = value;
                OnPropertyChanged("EPHEMERAL_PORT_START");
                OnPropertyChanged("EphemeralPortStartString");
            }
        }

        public string EphemeralPortStartString
        {
            get
            {
                return EPHEMERAL_PORT_START.ToString();
            }
            set
            {
                EPHEMERAL_PORT_START = PeldeZa.Encs.Common.InputValueValidator.ConvertToUint16Valid(value, EPHEMERAL_PORT_START);
                OnPropertyChanged("EphemeralPortStartString");
            }
        }

        private ushort _EPHEMERAL_PORT_END;


        public ushort EPHEMERAL_PORT_END
        {
            get { return _EPHEMERAL_PORT_END; }
            set
            {
                _EPHEMERAL_PORT_END = value;
                OnPropertyChanged("EPHEMERAL_PORT_END");
                OnPropertyChanged("EphemeralPortEndString");
            }
        }

        public string EphemeralPortEndString
        {
            get
            {
                return EPHEMERAL_PORT_END.ToString();
            }
            set
            {
                EPHEMERAL_PORT_END = PeldeZa.Encs.Common.InputValueValidator.ConvertToUint16Valid(value, EPHEMERAL_PORT_END);

                OnPropertyChanged("EphemeralPortEndString");
            }
        }

        /// <summary>
        /// Raises all four names, numeric and string, so every binding on this object reads its
        /// values again.
        /// </summary>
        public void AllPropertyChanged()
        {
            OnPropertyChanged("EPHEMERAL_PORT_START");
            OnPropertyChanged("EPHEMERAL_PORT_END");
            OnPropertyChanged("EphemeralPortStartString");
            OnPropertyChanged("EphemeralPortEndString");
        }
    }
}
