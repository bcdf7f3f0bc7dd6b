/*
 * Holds general device settings that a view edits: a location string, the GSM APN, login,
 * password, UTC shift, a TCP receive timeout and a device polling timeout. Numeric values have
 * text twins whose setters convert input through InputValueValidator and then assign through the
 * numeric property, so each edit raises notifications for both forms. Setting the APN also
 * rewrites the matching modem command in the parent view model's command list, so that parent must
 * be set first.
 */
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using System;

namespace PeldeZa.Devices.Enkm.EnkmV2.ViewModel
{
    public class EnkmV2CommonSettings : NotifyPropertyChanged
    {
        /// <summary>
        /// Parent view model, passed in through the constructor. GsmAPNString walks
        /// viewModel.States.Commands.ListCommands, so this reference and that chain must be
        /// non-null before an APN is assigned.
        /// </summary>
        public EnkmV2ViewModel viewModel { get; set; }

        public EnkmV2CommonSettings(EnkmV2ViewModel parentEncmV2ViewModel)
        {
            viewModel = parentEncmV2ViewModel;
        }

        #region StringOfLocation
        private string _stringOfLocation;
        public string StringOfLocation
        {
            get { return _stringOfLocation; }
            set
            {
                _stringOfLocation = value;
                OnPropertyChanged("StringOfLocation");
            }
        }
        public string StringOfLocationDescription { get { return Localization.DescriptionEncm; } }
        public string StringOfLocationToolTip { get { return StringOfLocationDescription; } }
        #endregion

        #region GsmAPN

        private string _gsmAPNString;
        /// <summary>
        /// Setting the APN rewrites every command whose name starts with AT+CGDCONT to carry the
        /// new APN, and then raises the notification.
        /// </summary>
        public string GsmAPNString
        {
            get { return _gsmAPNString; }
            set
            {
                _gsmAPNString = value;
                foreach (var cmd in viewModel.States.Commands.ListCommands)
                {
                    // Requiring a length above 10 keeps Substring(0, 10) in range. It also means a
                    // command named exactly AT+CGDCONT, with no parameters, is left alone.
                    if (cmd.Name.Length > 10)
                    {
                        // For an APN of internet this builds AT+CGDCONT=1,"IP","internet". A null
                        // APN concatenates as empty and gives AT+CGDCONT=1,"IP","".
                        var newCmdName = "AT+CGDCONT=1,\"IP\",\"" + _gsmAPNString + "\"";
                        // The name is reassigned only when the prefix matches and the text
                        // actually differs. A command that already carries this APN is not
                        // touched.
                        if (cmd.Name.Substring(0, 10) == "AT+CGDCONT" && cmd.Name != newCmdName)
                        {
                            cmd.Name = newCmdName;
                        }

                    }
                }
                OnPropertyChanged("GsmAPNString");
            }
        }

        #endregion

        #region UserName

        private string _userNameString;
        public string UserNameString
        {
            get { return _userNameString; }
            set
            {
                _userNameString = value;
                OnPropertyChanged("UserNameString");
            }
        }

        public string UserNameStringDescription { get { return "login"; } }
        public string UserNameStringToolTip { get { return UserNameStringDescription; } }

        #endregion

        #region UserPassword

        private string _passwordString;

        public string PasswordString
        {
            get { return _passwordString; }
            set
            {
                _passwordString = value;
                OnPropertyChanged("PasswordString");
            }
        }

        public string PasswordStringDescription { get { return "password"; } }
        public string PasswordStringToolTip { get { return PasswordStringDescription; } }
        private short _shiftFromUTC;

        #endregion

        /// <summary>
        /// Signed UTC shift, stored as a short, so negative values are allowed.
        /// </summary>
        public short ShiftFromUTC
        {
            get { return _shiftFromUTC; }
            set
            {
                _shiftFromUTC = value;
                OnPropertyChanged("ShiftFromUTC");
                OnPropertyChanged("ShiftFromUTCString");
            }
        }
        /// <summary>
        /// Text form of the UTC shift. It is converted with ConvertToInt16Valid rather than an
        /// unsigned converter, so the sign in the text is kept.
        /// </summary>
        public string ShiftFromUTCString
        {
            get { return ShiftFromUTC.ToString(); }
            set
            {
                ShiftFromUTC = InputValueValidator.ConvertToInt16Valid(value, ShiftFromUTC);
                OnPropertyChanged("ShiftFromUTCString");
            }
        }
        public string ShiftFromUTCDescription { get { return Localization.TimeZone; } }
        public string ShiftFromUTCToolTip { get { return ShiftFromUTCDescription; } }

        private uint _tcpWithoutReceiveTimeout;
        public uint TcpWithoutReceiveTimeout
        {
            get { return _tcpWithoutReceiveTimeout; }
            set
            {
                _tcpWithoutReceiveTimeout = value;
                OnPropertyChanged("TcpWithoutReceiveTimeout");
                OnPropertyChanged("TcpWithoutReceiveTimeoutString");
            }
        }
        /// <summary>
        /// Text form of the TCP receive timeout. It is converted with ConvertToUint32Valid and
        /// assigned through TcpWithoutReceiveTimeout, which raises both notifications.
        /// </summary>
        public string TcpWithoutReceiveTimeoutString
        {
            get { return TcpWithoutReceiveTimeout.ToString(); }
            set
            {
                TcpWithoutReceiveTimeout = InputValueValidator.ConvertToUint32Valid(value, TcpWithoutReceiveTimeout);
                OnPropertyChanged("TcpWithoutReceiveTimeoutString");
            }
        }
        public string TcpWithoutReceiveTimeoutDescription { get { return Localization.WaitingTimeToRestartWirhUnitMs; } }
        public string TcpWithoutReceiveTimeoutToolTip { get { return TcpWithoutReceiveTimeoutDescription; } }

        private ushort _devicesPoolingTimeout;
        /// <summary>
        /// Polling timeout, clamped to the range 0 to 4095.
        /// </summary>
        public ushort DevicesPoolingTimeout
        {
            get { return _devicesPoolingTimeout; }
            set
            {
                // Any value above 4095 is stored as 4095. For example, 5000 becomes 4095, while
                // 4095 and below are stored as given.
                _devicesPoolingTimeout = (ushort)((value <= 4095) ? value : 4095);
                OnPropertyChanged("DevicesPoolingTimeout");
                OnPropertyChanged("DevicesPoolingTimeoutString");
            }
        }

        /// <summary>
        /// Text form of the polling timeout. Because it assigns through DevicesPoolingTimeout, a
        /// converted value above 4095 is clamped there as well.
        /// </summary>
        public string DevicesPoolingTimeoutString
        {
            get { return DevicesPoolingTimeout.ToString(); }
            set
            {
                DevicesPoolingTimeout = InputValueValidator.ConvertToUint16Valid(value, DevicesPoolingTimeout);
                OnPropertyChanged("DevicesPoolingTimeoutString");
            }
        }
        public string DevicesPoolingTimeoutDescription { get { return Localization.DevicesFrequencyPoolingWithUnitMs; } }
        public string DevicesPoolingTimeoutToolTip { get { return DevicesPoolingTimeoutDescription; } }
    }
}
