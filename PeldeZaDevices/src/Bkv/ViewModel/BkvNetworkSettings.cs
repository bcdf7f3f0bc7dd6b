/*
 * Holds Bkv network settings: NTP settings plus a bindable list of LAN entries.
 */
using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Bkv.ViewModel
{
    public class BkvNetworkSettings
    {
        public NtpSettings NtpSettings { get; set; }

        public ObservableCollection<NetWorkLan> NetWorkLans { get; set; }

        public BkvNetworkSettings()
        {
            // Starts the LAN list empty so callers can add to it at once; NtpSettings stays null
            // until assigned.
            NetWorkLans = new ObservableCollection<NetWorkLan>();
        }
    }
}
