using System.Runtime.Serialization;

namespace PeldeZa.Devices
{
    /// <summary>
    /// Identification of an ENMU-D device: the common firmware, settings, id and serial number
    /// fields; the configuration length comes from the driver of its firmware version.
    /// </summary>
    [DataContract]
    public class EnmuInformation : DeviceInformation
    {
        public EnmuInformation()
        {
        }

        /// <summary>
        /// A configuration built for one version has that version as firmware and as settings
        /// version (EnmuViewModel.SettingsVersion reads the latter).
        /// </summary>
        public EnmuInformation(DeviceVersion version) : base(version)
        {
            settingsVersion = version;
        }

        public override int GetConfigurationLength()
        {
            return Enmu.Model.EnmuDriver.GetDriver((Enmu.Model.EnmuVersion)(int)firmwareVersion.ver_proshivka).ConfigurationLength;
        }
    }
}
