/*
 * Holds the general cellular connection settings: location, user name, password, access point
 * name, authentication type, network-mode flag, UTC shift, receive timeout, connection attempts
 * and uptime. Setters whose values feed device commands call an Update method. That method raises
 * the change notice and asks the commands part of the owning Gprs to rebuild its authorization,
 * network-type or access-point command. Numeric settings come in pairs: a typed property and a
 * text twin that parses input through InputValueValidator. Availability flags ask Encm3V5Features,
 * passing the view model.
 */
using System;
using EnsCommon;
using PeldeZa.Encs.Common;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class GprsCommon : NotifyPropertyChanged
    {
        #region Parameters
        /// <summary>
        /// The owning view model, handed to Encm3V5Features to decide which settings are available.
        /// </summary>
        private Encm3V5ViewModel _viewModel;

        // GSM
        private string _stringOfLocation;
        private string _userNameString;
        private string _passwordString;
        private bool _isAuto;
        private string _gsmAPNString;
        private byte _authtype;
        private short _shiftFromUTC;
        private UInt32 _tcpWithoutReceiveTimeout;
        private byte _internetAttemptCount;
        private UInt16 _internetAttemptTimeout;
        private bool _extendedSettings;

        // ведем ссылку на Gprs, чтобы через него можно было дергать команды 
        private Gprs _gprs { get; set; }
        /// <summary>
        /// Three names offered for the authentication choice. AuthType itself is a byte stored as
        /// set, with no check against this list.
        /// </summary>
        public string[] AuthTypeList { get; } = new[]
        {
            "None",
            "PAP",
            "CHAP"
        };

        #endregion Parameters

        #region Constructor
        /// <summary>
        /// Both arguments are kept for the object's lifetime. gprs must not be null, because the
        /// Update methods dereference it, though its commands part may still be unset.
        /// </summary>
        public GprsCommon(Encm3V5ViewModel viewModel, Gprs gprs)
        {
            _viewModel = viewModel;
            _gprs = gprs;
        }

        #endregion Constructor

        #region Properties

        public string StringOfLocation
        {
            get { return _stringOfLocation; }
            set
            {
                _stringOfLocation = value;
                OnPropertyChanged("StringOfLocation");
            }
        }
        public string UserNameString
        {
            get { return _userNameString; }
            set
            {
                _userNameString = value;
                UpdateUserNameString();
            }
        }
        /// <summary>
        /// Public, so other code can refresh the authorization command without changing the name.
        /// The null-conditional call skips the rebuild while Gprs has no commands part yet.
        /// </summary>
        public void UpdateUserNameString()
        {
            OnPropertyChanged("UserNameString");
            _gprs.commands?.UpdateCommandAuthorization();
        }
        public string PasswordString
        {
            get { return _passwordString; }
            set
            {
                _passwordString = value;
                UpdatePasswordString();
            }
        }

        /// <summary>
        /// Runs the same authorization rebuild as the user name does, here before the change
        /// notice.
        /// </summary>
        public void UpdatePasswordString()
        {
            _gprs.commands?.UpdateCommandAuthorization();
            OnPropertyChanged("PasswordString");
        }

        public bool isAuto
        {
            get { return _isAuto; }
            set
            {
                _isAuto = value;
                UpdateSXRAT_UMTS();
            }
        }

        /// <summary>
        /// Changing isAuto refreshes the command that selects the network type. The notice is
        /// raised under the property name isAuto.
        /// </summary>
        public void UpdateSXRAT_UMTS()
        {
            _gprs.commands?.UpdateCommandTypeGSM();
            OnPropertyChanged("isAuto");
        }

        public string GsmAPNString
        {
            get { return _gsmAPNString; }
            set
            {
                _gsmAPNString = value;
                UpdateGsmAPNString();
            }
        }
        public void UpdateGsmAPNString()
        {
            _gprs.commands?.UpdateGSMAPNString();
            OnPropertyChanged("GsmAPNString");
        }
        
        public byte AuthType
        {
            get{ return _authtype; }
            set
            {
                _authtype = value;
                UpdateAuthType();
            }
        }
        /// <summary>
        /// Goes through UpdateUserNameString, so a new authentication type also rebuilds the
        /// authorization command and re-raises the user-name notice.
        /// </summary>
        public void UpdateAuthType()
        {
            UpdateUserNameString();
            OnPropertyChanged("AuthType");
        }

        //(v.2.0.3E) Время UTC из прибора
        public Int16 ShiftFromUTC
        {
            get { return _shiftFromUTC; }
            set
            {
                _shiftFromUTC = value;
                OnPropertyChanged("ShiftFromUTC");
                OnPropertyChanged("ShiftFromUTCString");
            }
        }
        public string ShiftFromUTCString
        {
            get { return ShiftFromUTC.ToString(); }
            set
            {
                // ShiftFromUTC is signed and parsed as a 16-bit signed integer, so the text may
                // hold a negative shift.
                ShiftFromUTC = InputValueValidator.ConvertToInt16Valid(value, ShiftFromUTC);
                OnPropertyChanged("ShiftFromUTCString");
            }
        }

        //(v.2.0.3H) Переключение на альтернативный источник, если устройство не получало пакет от сервера более
        public UInt32 TcpWithoutReceiveTimeout
        {
            get { return _tcpWithoutReceiveTimeout; }
            set
            {
                _tcpWithoutReceiveTimeout = value;
                OnPropertyChanged("TcpWithoutReceiveTimeout");
                OnPropertyChanged("TcpWithoutReceiveTimeoutString");
            }
        }
        public string TcpWithoutReceiveTimeoutString
        {
            get { return TcpWithoutReceiveTimeout.ToString(); }
            set
            {
                // The timeout is a 32-bit unsigned value and is parsed as such from the text.
                TcpWithoutReceiveTimeout = InputValueValidator.ConvertToUint32Valid(value, TcpWithoutReceiveTimeout);
                OnPropertyChanged("TcpWithoutReceiveTimeoutString");
            }
        }

        // (v.3.0) Количество попыток подключения
        public bool InternetAttemptCountAvailable => Encm3V5Features.Modem_InternetAttemptCountAvailable(_viewModel);
        public string InternetAttemptCountDescription => Properties.Localization.ConnectionAttempts;
        public string InternetAttemptCountToolTip => InternetAttemptCountDescription;
        public byte InternetAttemptCount
        {
            get { return _internetAttemptCount; }
            set
            {
                _internetAttemptCount = value;
                OnPropertyChanged("InternetAttemptCount");
                OnPropertyChanged("InternetAttemptCountString");
            }
        }
        public string InternetAttemptCountString
        {
            get { return InternetAttemptCount.ToString(); }
            set
            {
                // Parsed as a byte, so the attempt count lies in 0 to 255.
                InternetAttemptCount = InputValueValidator.ConvertToByteValid(value, InternetAttemptCount);
                OnPropertyChanged("InternetAttemptCountString");
            }
        }

        // (v.3.0) Время работы в сети
        public bool InternetAttemptTimeoutAvailable => Encm3V5Features.Modem_InternetAttemptTimeoutAvailable(_viewModel);
        public string InternetAttemptTimeoutDescription => Properties.Localization.NetworkUptime;
        public string InternetAttemptTimeoutToolTip => InternetAttemptTimeoutDescription;
        public UInt16 InternetAttemptTimeout
        {
            get { return _internetAttemptTimeout; }
            set
            {
                _internetAttemptTimeout = value;
                OnPropertyChanged("InternetAttemptTimeout");
                OnPropertyChanged("InternetAttemptTimeoutString");
            }
        }
        public string InternetAttemptTimeoutString
        {
            get { return InternetAttemptTimeout.ToString(); }
            set
            {
                // The uptime setting is parsed as a 16-bit unsigned value, 0 to 65535.
                InternetAttemptTimeout = InputValueValidator.ConvertToUint16Valid(value, InternetAttemptTimeout);
                OnPropertyChanged("InternetAttemptTimeoutString");
            }
        }

        /// <summary>
        /// Uses the same feature check as the attempt count, so both appear or hide together.
        /// </summary>
        public bool ExtendedSettingsAvailable => Encm3V5Features.Modem_InternetAttemptCountAvailable(_viewModel);
        public string ExtendedSettingsDescription => Properties.Localization.ExtendedSettings;
        public string ExtendedSettingsToolTip => ExtendedSettingsDescription;
        /// <summary>
        /// A plain flag: changing it raises its notice but triggers no command rebuild.
        /// </summary>
        public bool ExtendedSettings
        {
            get { return _extendedSettings; }
            set
            {
                _extendedSettings = value;
                OnPropertyChanged("ExtendedSettings");
            }
        }

        #endregion
    }
}
