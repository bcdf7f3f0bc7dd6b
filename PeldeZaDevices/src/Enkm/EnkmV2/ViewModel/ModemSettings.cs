/*
 * Gathers the modem's common, ring mode, through mode and log settings objects into one object for
 * binding.
 */
using EnsCommon;

namespace PeldeZa.Devices.Enkm.EnkmV2.ViewModel
{
    public class ModemSettings : NotifyPropertyChanged
    {
        public ModemCommonSettings Common { get; set; }
        public ModemRingModeSettings RingMode { get; set; }
        public ThroughModeSettings ThroughMode { get; set; }
        public LogSettings Log { get; set; }
    }
}
