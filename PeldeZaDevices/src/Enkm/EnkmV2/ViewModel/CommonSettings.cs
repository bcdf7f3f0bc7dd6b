/*
 * Holds the general device settings that a bound view edits: location text, GSM APN, login,
 * password, UTC shift and two timeouts. Each setter stores its field and raises change
 * notifications by property name. The numeric values also have text twins whose setters parse
 * input through InputValueValidator and then assign through the numeric setter. The location and
 * APN setters reach into the parent EnkmV2ViewModel given to the constructor, so that parent must
 * be set before either is assigned. Each value also has a Description and a ToolTip property that
 * supply its label text.
 */
using System.ComponentModel;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using EnsCommon;

namespace PeldeZa.Devices.Enkm.EnkmV2.ViewModel
{
    public class CommonSettings:NotifyPropertyChanged
    {
        #region Поля
        private string _stringOfLocation;
        private string _gsmAPNString;
        private string _userNameString;
        private string _passwordString;
        /// <summary>
        /// Signed, so a negative shift can be held.
        /// </summary>
        private short _shiftFromUTC;
        private uint _tcpWithoutReceiveTimeout;
        private ushort _devicesPollingTimeout;
        #endregion
        #region Ссылки на части объекта ENCM2
        /// <summary>
        /// Parent view model. The StringOfLocation setter calls its RefreshName and the
        /// GsmAPNString setter edits its command list, so a null here makes those setters throw.
        /// </summary>
        public EnkmV2ViewModel viewModel { get; set; }
        #endregion
        #region Конструктор

        public CommonSettings(EnkmV2ViewModel parentEncmV2ViewModel)
        {
            viewModel = parentEncmV2ViewModel;  
        }

        #endregion
        #region Сомодификации
        #region StringOfLocation

        public string StringOfLocation
        {
            get
            {
                return _stringOfLocation;
            }
            set
            {
                _stringOfLocation = value;
                OnPropertyChanged("StringOfLocation");

                // Runs after the notification, so the new location is already stored when the
                // parent's RefreshName runs.
                viewModel.RefreshName();
            }
        }
        public string StringOfLocationDescription
        {
            get {return Localization.Description;}
        }
        public string StringOfLocationToolTip
        {
            get { return StringOfLocationDescription; }
        }

        #endregion
        #region Сомодификации GsmAPNString

        public string GsmAPNString
        {
            get
            {
                return _gsmAPNString;
            }
            set
            {
                _gsmAPNString = value;
                // Keeps the modem's PDP-context command in step with the APN: every command whose
                // name starts with AT+CGDCONT is rewritten to use the new APN. For example, APN
                // "internet" gives AT+CGDCONT=1,"IP","internet".
                foreach (var command in viewModel.States.Commands.ListCommands)
                {
                    // Names of 10 characters or fewer are skipped. This keeps Substring(0, 10) in
                    // range and also leaves a bare AT+CGDCONT untouched.
                    if (command.Name.Length > 10)
                    {
                        var cgdcont = "AT+CGDCONT=1,\"IP\",\"" + _gsmAPNString + "\"";
                        // Only a name that differs from the rebuilt one is assigned, so a command
                        // already carrying this APN is not written again.
                        if ((command.Name.Substring(0, 10) == "AT+CGDCONT") && (command.Name != cgdcont))
                        {
                            command.Name = cgdcont;
                        }
                    }
                }
                OnPropertyChanged("GsmAPNString");
            }
        }

        public string UserNameString
        {
            get
            {
                return _userNameString;
            }
            set
            {
                _userNameString = value;
                OnPropertyChanged("UserNameString");
            }
        }

        /// <summary>
        /// Fixed literal label, unlike the localized descriptions of the other settings.
        /// </summary>
        public string UserNameStringDescription
        {
            get { return "login"; }
        }
        public string UserNameStringToolTip
        {
            get { return UserNameStringDescription; }
        }

        public string PasswordString
        {
            get
            {
                return _passwordString;
            }
            set
            {
                _passwordString = value;
                OnPropertyChanged("PasswordString");
            }
        }
        public string PasswordStringDescription
        {
            get { return "password"; }
        }
        public string PasswordStringToolTip
        {
            get { return PasswordStringDescription; }
        }

        #endregion
        #region ShiftFromUTC

        public short ShiftFromUTC
        {
            get
            {
                return _shiftFromUTC;
            }
            set
            {
                _shiftFromUTC = value; 
                OnPropertyChanged("ShiftFromUTC");
                // Also raises the text twin's notification, so a bound text box shows the new
                // number.
                OnPropertyChanged("ShiftFromUTCString");
            }
        }

        public string ShiftFromUTCString
        {
            get
            {
                return ShiftFromUTC.ToString();
            }
            set
            {
                // Parses the text with InputValueValidator, passing the current shift as the
                // second argument. The result goes through the ShiftFromUTC setter, so both of its
                // notifications fire.
                ShiftFromUTC = InputValueValidator.ConvertToInt16Valid(value, ShiftFromUTC);
                OnPropertyChanged("ShiftFromUTCString");
            }
        }
        public string ShiftFromUTCDescription
        {
            get { return Localization.TimeZone; }
        }
        public string ShiftFromUTCToolTip
        {
            get { return ShiftFromUTCDescription; }
        }
        #endregion
        #region TcpWithoutReceiveTimeout

        public uint TcpWithoutReceiveTimeout
        {
            get
            {
                return _tcpWithoutReceiveTimeout;
            }
            set
            {
                _tcpWithoutReceiveTimeout = value;
                OnPropertyChanged("TcpWithoutReceiveTimeout");
                OnPropertyChanged("TcpWithoutReceiveTimeoutString");
            }
        }

        public string TcpWithoutReceiveTimeoutString
        {
            get
            {
                return TcpWithoutReceiveTimeout.ToString();
            }
            set
            {
                // Same pattern as ShiftFromUTCString: parse with the current value as the second
                // argument, then assign through the numeric setter.
                TcpWithoutReceiveTimeout = InputValueValidator.ConvertToUint32Valid(value, TcpWithoutReceiveTimeout);
                OnPropertyChanged("TcpWithoutReceiveTimeoutString");
            }
        }

        public string TcpWithoutReceiveTimeoutDescription
        {
            get { return Localization.WaitingTimeToRestartWirhUnitMs; }
        }
        public string TcpWithoutReceiveTimeoutToolTip
        {
            get { return TcpWithoutReceiveTimeoutDescription; }
        }

        #endregion
        #region DevicesPollingTimeout

        public ushort DevicesPollingTimeout
        {
            get
            {
                return _devicesPollingTimeout;
            }
            set
            {
                // Clamps to at most 4095: assigning 5000 stores 4095, while 0 to 4095 pass
                // unchanged.
                _devicesPollingTimeout = (value > 4095) ? (ushort)4095 : value;
                OnPropertyChanged("DevicesPollingTimeout");
                OnPropertyChanged("DevicesPollingTimeoutString");
            }
        }

        public string DevicesPollingTimeoutString
        {
            get
            {
                return DevicesPollingTimeout.ToString();
            }
            set
            {
                // The parsed value passes through the DevicesPollingTimeout setter, so a parsed
                // value above 4095 is still clamped to 4095.
                DevicesPollingTimeout = InputValueValidator.ConvertToUint16Valid(value, DevicesPollingTimeout);
                OnPropertyChanged("DevicesPollingTimeoutString");
            }
        }
        public string DevicesPollingTimeoutDescription
        {
            get { return Localization.DevicesFrequencyPollingWithUnitMs; }
        }
        public string DevicesPollingTimeoutToolTip
        {
            get { return DevicesPollingTimeoutDescription; }
        }

        #endregion
        #endregion
    }
}
