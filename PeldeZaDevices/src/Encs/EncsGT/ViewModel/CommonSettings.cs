/*
 * Holds general device settings and pushes changes to the APN, credentials, auth type and
 * auto/manual flag into the command strings of the view model's CommandsSettings. Each of those
 * setters stores the value and calls an Update method. That method reaches the matching
 * CommandsSettings rewrite through a null-conditional, so commands are left unchanged until
 * viewModel.commandsSettings exists; viewModel itself must be non-null. Numeric values have string
 * twins that parse through InputValueValidator, with the current value passed as the second
 * argument.
 */
using PeldeZa.Encs.Common;

namespace PeldeZa.Devices.Encs.EncsGT.ViewModel
{
    public class CommonSettings : NotifyPropertyChanged
    {
        string _stringOfLocation;
        bool _isAuto;
        string _gsmAPNString;
        string _userNameString;
        string _passwordString;
        int _authtype;
        short _shiftFromUTC;
        uint _tcpWithoutReceiveTimeout;
        /// <summary>
        /// Starts true; CommandsSettings recomputes it each time a command is removed.
        /// </summary>
        private bool _sxratVisibility = true;

        public EncsGTViewModel viewModel { get; set; }

        /// <summary>
        /// Three labels; AuthType is an int and is written into the built commands as a plain
        /// number.
        /// </summary>
        public string[] AuthTypeList { get; } = { "None", "PAP", "CHAP" };

        public CommonSettings(EncsGTViewModel parentEncsGTViewModel)
        {
            viewModel = parentEncsGTViewModel;
        }

        public string StringOfLocation
        {
            get { return _stringOfLocation; }
            set { _stringOfLocation = value; OnPropertyChanged("StringOfLocation"); }
        }

        public bool isAuto
        {
            get { return _isAuto; }
            // There is no equality check, so every assignment, even of the same value, rewrites
            // the network-mode commands.
            set { _isAuto = value;
                UpdateSXRAT_UMTS();
            }
        }

        public void UpdateSXRAT_UMTS()
        {
            viewModel.commandsSettings?.UpdateCommandTypeGSM();
            OnPropertyChanged("isAuto");
        }

        public string GsmAPNString
        {
            get { return _gsmAPNString; }
            set { _gsmAPNString = value; UpdateGsmAPNString(); }
        }

        public void UpdateGsmAPNString()
        {
            viewModel.commandsSettings?.UpdateGSMAPNString();
            OnPropertyChanged("GsmAPNString");
        }

        public string UserNameString
        {
            get { return _userNameString; }
            set { _userNameString = value; UpdateUserNameString(); }
        }

        public void UpdateUserNameString()
        {
            OnPropertyChanged("UserNameString");
            viewModel.commandsSettings?.UpdateCommandAuthorization();
       }

        public string PasswordString
        {
            get { return _passwordString; }
            set { _passwordString = value; UpdatePasswordString(); }
        }

        public void UpdatePasswordString()
        {
            viewModel.commandsSettings?.UpdateCommandAuthorization();
            OnPropertyChanged("PasswordString");
        }

        public int AuthType
        {
            get { return _authtype; }
            set { _authtype = value; UpdateAuthType(); }
        }

        /// <summary>
        /// Goes through UpdateUserNameString, so an auth-type change rebuilds the authorization
        /// commands and also raises UserNameString.
        /// </summary>
        public void UpdateAuthType()
        {
            UpdateUserNameString();
            OnPropertyChanged("AuthType");
        }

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

        public string ShiftFromUTCString
        {
            get { return ShiftFromUTC.ToString(); }
            set { ShiftFromUTC = InputValueValidator.ConvertToInt16Valid(value, ShiftFromUTC); OnPropertyChanged("ShiftFromUTCString"); }
        }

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

        public string TcpWithoutReceiveTimeoutString
        {
            get { return TcpWithoutReceiveTimeout.ToString(); }
            // Same pattern as ShiftFromUTCString, but for the unsigned 32-bit timeout; the numeric
            // setter raises change for both forms.
            set { TcpWithoutReceiveTimeout = InputValueValidator.ConvertToUint32Valid(value, TcpWithoutReceiveTimeout); OnPropertyChanged("TcpWithoutReceiveTimeoutString"); }
        }

        public bool SxratVisibilityBoolean
        {
            get => _sxratVisibility;
            set
            {
                _sxratVisibility = value;
                OnPropertyChanged("SxratVisibilityBoolean");
            }
        }
    }
}
