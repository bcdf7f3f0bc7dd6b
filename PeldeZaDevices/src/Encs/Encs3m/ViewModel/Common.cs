/*
 * Holds general device settings for binding: info text, time source, password and a ushort ask
 * time. Each setter raises its property's name. The ask time also has a string twin that converts
 * text through InputValueValidator, and AllPropertyChanged refreshes every binding at once.
 */
using PeldeZa.Encs.Common;
using EnsCommon;

namespace PeldeZa.Devices.Encs.Encs3m.ViewModel
{
    
    public class Common : NotifyPropertyChanged
    {
        private string _info = "";
        public string Info
        {
            get => _info;
            set
            {
                _info = value;
                OnPropertyChanged("Info");
            }
        }

        private TimeSourceEnum _timeSource;
        public TimeSourceEnum TimeSource
        {
            get => _timeSource;
            set
            {
                _timeSource = value;
                OnPropertyChanged("TimeSource");
            }
        }

        private string _password;
        public string Password
        {
            get => _password;
            set
            {
                _password = value;
                OnPropertyChanged("Password");
            }
        }

        private ushort _common_ask_time;
        public ushort common_ask_time
        {
            set
            {
                _common_ask_time = value;
                OnPropertyChanged("common_ask_time");
                // CommonAskTimeString is raised too because its getter formats common_ask_time.
                OnPropertyChanged("CommonAskTimeString");
            }
            get { return _common_ask_time; }
        }

        public string CommonAskTimeString
        {
            set
            {
                // The converted value goes through common_ask_time, so both names are raised again
                // there.
                common_ask_time = InputValueValidator.ConvertToUint16Valid(value, common_ask_time);
                OnPropertyChanged("CommonAskTimeString");
            }
            get
            {
                return common_ask_time.ToString();
            }
        }

        /// <summary>
        /// Raises every property name of the class in one call so bound controls re-read all
        /// values.
        /// </summary>
        public void AllPropertyChanged()
        {
            OnPropertyChanged("Info");
            OnPropertyChanged("TimeSource");
            OnPropertyChanged("Password");
            OnPropertyChanged("common_ask_time");
            OnPropertyChanged("CommonAskTimeString");
        }
    }
}
