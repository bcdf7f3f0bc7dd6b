/*
 * View model for an A1800 polling device. It fixes the device type and protocol, and shows the
 * additional-parameter, password and sync controls. The password is exposed as a string of up to 8
 * code-page-1251 characters, kept in the inherited Password byte array. The constructor creates an
 * empty parameter list, calls Init, and only then writes the default password string.
 */
using System;
using System.Linq;
using System.Windows;

namespace PeldeZa.Devices.Enkm.EnkmV2.ViewModel
{
    public class A1800Device : Device
    {
        private bool _a1800SynchMode = false;

        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.A1800;
        public override TypePollingProtocolEnum Protocol => TypePollingProtocolEnum.A1800;

        public override Visibility AdditionalParametersVisibility => Visibility.Visible;
        /// <summary>
        /// The sync toggle's visibility follows A1800SynchModeVisibility, which this class sets to
        /// Visible.
        /// </summary>
        public override Visibility EnableSynchVisibility => A1800SynchModeVisibility;
        public override Visibility PasswordVisibility => Visibility.Visible;

        public override Visibility PasswordStringVisibility => Visibility.Visible;

        public string PasswordString
        {
            get
            {
                // Takes at most the first 8 bytes and stops at the first zero byte, so bytes
                // '1','2',0,... decode to "12".
                return System.Text.Encoding.GetEncoding(1251).GetString(Password.Take(8).TakeWhile(x => x != 0).ToArray());
            }
            set
            {
                // Encodes with code page 1251, copies the first 8 bytes and zero-fills the rest.
                // Longer input is cut to 8 bytes, and "abc" is stored as a,b,c,0,0,0,0,0.
                var tmp = System.Text.Encoding.GetEncoding(1251).GetBytes(value).ToList();
                for (int i = 0; i < 8; i++)
                {
                    if (i < tmp.Count)
                        Password[i] = tmp[i];
                    else
                        Password[i] = 0;
                }
                OnPropertyChanged("PasswordString");
            }
        }

        public override Visibility A1800SynchModeVisibility => Visibility.Visible;
        public string A1800SynchModeDescription => string.Format(PeldeZa.Properties.Localization.CommercialAccounting);
        public string A1800SynchModeToolTip => string.Format(PeldeZa.Properties.Localization.A1800SynchModeFullDescription);

        public bool A1800SynchMode
        {
            get
            {
                return _a1800SynchMode;
            }
            set
            {
                _a1800SynchMode = value;
                OnPropertyChanged(nameof(A1800SynchMode));
            }
        }

        public A1800Device(EnkmV2ViewModel viewModel) : base(viewModel)
        {
            Parameters = new System.Collections.ObjectModel.ObservableCollection<ParameterAddress>();
            Init();
            // Eight '0' characters, so all 8 bytes hold the digit character, not zero bytes.
            PasswordString = "00000000";
        }
        /// <summary>
        /// Only re-raises the change notification, so bound views read A1800SynchModeVisibility
        /// again.
        /// </summary>
        public override void UpdateVersion()
        {
            OnPropertyChanged(nameof(A1800SynchModeVisibility));
        }
    }
}
