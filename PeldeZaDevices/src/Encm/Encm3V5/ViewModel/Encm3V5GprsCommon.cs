/*
 * Holds the shared GPRS settings for the Encm3V5 view model as bindable properties, each raising a
 * change notification under its own name. Two setters also keep the parent's AT command list in
 * step. SXRAT_UMTS rewrites the radio access command and GsmAPNString rewrites the PDP context
 * command, so the parent's GprsSettings and its commands must exist before either is set. The
 * string-typed properties parse text input through InputValueValidator and write the result back
 * through the numeric property.
 */
using PeldeZa.Encs.Common;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class Encm3V5GprsCommon : NotifyPropertyChanged
    {
        /// <summary>
        /// Parent view model whose GprsSettings.commands.Commands list the SXRAT_UMTS and
        /// GsmAPNString setters edit in place.
        /// </summary>
        public Encm3V5ViewModel viewModel { get; set; }
        public Encm3V5GprsCommon(Encm3V5ViewModel parentEncm3V5ViewModel)
        {
            viewModel = parentEncm3V5ViewModel;
        }
        private string _stringOfLocation = null;
        public string StringOfLocation
        {
            get { return _stringOfLocation; }
            set
            {
                _stringOfLocation = value;
                OnPropertyChanged("StringOfLocation");
            }
        }

        private string _userNameString = null;
        public string UserNameString
        {
            get { return _userNameString; }
            set
            {
                _userNameString = value;
                OnPropertyChanged("UserNameString");
            }
        }

        private string _passwordString = null;
        public string PasswordString
        {
            get { return _passwordString; }
            set
            {
                _passwordString = value;
                OnPropertyChanged("PasswordString");
            }
        }

        private bool _sxrat_umts = false;
        public bool SXRAT_UMTS
        {
            get { return _sxrat_umts; }
            set
            {
                _sxrat_umts = value;
                // Only names exactly 12 characters long are checked, which also guards the
                // 8-character Substring. For example, true builds "AT^SXRAT=1,0" and replaces an
                // existing "AT^SXRAT=0,0"; longer SXRAT forms stay untouched.
                foreach (var c in viewModel.GprsSettings.commands.Commands)
                {
                    if (c.Name.Length == 12)
                    {
                        var newValue = @"AT^SXRAT";
                        if (value)
                        {
                            newValue += @"=1,0";
                        }
                        else
                        {
                            newValue += @"=0,0";
                        }
                        if (c.Name.Substring(0, 8) == @"AT^SXRAT" &&
                            c.Name != newValue)
                        {
                            c.Name = newValue;
                        }
                    }
                }
                OnPropertyChanged("SXRAT_UMTS");
            }
        }

        private bool _sxrat_gsm = false;
        public bool SXRAT_GSM
        {
            // Unlike SXRAT_UMTS, this only stores the flag and notifies; no command is rewritten.
            get { return _sxrat_gsm; }
            set
            {
                _sxrat_gsm = value;
                OnPropertyChanged("SXRAT_GSM");
            }
        }

        private string _gsmAPNString = null;
        public string GsmAPNString
        {
            get { return _gsmAPNString; }
            set
            {
                _gsmAPNString = value;
                foreach (var c in viewModel.GprsSettings.commands.Commands)
                {
                    // The length guard keeps Substring(0, 10) in range, so a bare "AT+CGDCONT" is
                    // skipped. APN "internet" gives AT+CGDCONT=1,"IP","internet"; a null APN
                    // yields empty quotes. Every matching CGDCONT entry gets context 1.
                    if (c.Name.Length > 10)
                    {
                        var newValue = @"AT+CGDCONT=1,""IP"",""" + _gsmAPNString + @"""";
                        // Entries already holding the new text are left alone.
                        if (c.Name.Substring(0, 10) == @"AT+CGDCONT" &&
                            c.Name != newValue)
                        {
                            c.Name = newValue;
                        }
                    }
                }
                OnPropertyChanged("GsmAPNString");
            }
        }

        private short _shiftFromUTC = 0;
        public short ShiftFromUTC
        {
            get { return _shiftFromUTC; }
            set
            {
                _shiftFromUTC = value;
                // ShiftFromUTCString is derived from this value, so its binding is notified too.
                OnPropertyChanged("ShiftFromUTC");
                OnPropertyChanged("ShiftFromUTCString");
            }
        }

        public string ShiftFromUTCString
        {
            get { return ShiftFromUTC.ToString(); }
            set
            {
                // Assigning through ShiftFromUTC raises both notifications; the current value is
                // handed to the validator alongside the text.
                ShiftFromUTC = (short)InputValueValidator.ConvertToInt16Valid(value, ShiftFromUTC);
                OnPropertyChanged("ShiftFromUTCString");
            }
        }

        uint _tcpWithoutReceiveTimeout;
        public uint TcpWithoutReceiveTimeout
        {
            get { return _tcpWithoutReceiveTimeout; }
            set
            {
                // TcpWithoutReceiveTimeoutString is derived from this value, so both names are
                // notified.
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
                // Assigning through TcpWithoutReceiveTimeout raises both notifications; the
                // current value goes to the validator with the text.
                TcpWithoutReceiveTimeout = InputValueValidator.ConvertToUint32Valid(value, TcpWithoutReceiveTimeout);
                OnPropertyChanged("TcpWithoutReceiveTimeoutString");
            }
        }
    }
}
