/*
 * Holds two boolean switches, EnableDirectGsmTo485 and DirectGsmTo485With0506, and each raises a
 * change event under its own name when set. Each has a localized description that also serves as
 * its tool tip. The two flags are stored independently, and neither setter reads or changes the
 * other.
 */
using EnsCommon;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Enkm.EnkmV2.ViewModel
{
    public class ThroughModeSettings : NotifyPropertyChanged
    {
        private bool _enableDirectGsmTo485;
        public bool EnableDirectGsmTo485
        {
            get { return _enableDirectGsmTo485; }
            set
            {
                _enableDirectGsmTo485 = value;
                OnPropertyChanged("EnableDirectGsmTo485");
            }
        }
        public string EnableDirectGsmTo485Description => Localization.EnableDirectGsmTo485PropertyDescription;

        public string EnableDirectGsmTo485ToolTip => EnableDirectGsmTo485Description;

        private bool _directGsmTo485With0506;
        public bool DirectGsmTo485With0506
        {
            get { return _directGsmTo485With0506; }
            set
            {
                _directGsmTo485With0506 = value;
                OnPropertyChanged("DirectGsmTo485With0506");
            }
        }
        public string DirectGsmTo485With0506Description => Localization.ModemDirectGsmTo486With0503PropertyDescription;

        public string DirectGsmTo485With0506ToolTip => DirectGsmTo485With0506Description;
    }
}
