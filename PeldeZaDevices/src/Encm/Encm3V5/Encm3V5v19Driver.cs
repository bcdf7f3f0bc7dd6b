/*
 * Picks the version 19 components on top of the v18 driver. Version reports V19 and each factory
 * returns a new v19 object on every call, while the configuration length stays at 760488. The v20
 * and v21 drivers derive from this class.
 */
using PeldeZa.Devices.Encm.Encm3V5.Model;
namespace PeldeZa.Devices.Encm.Encm3V5
{
    /// <summary>
    /// Driver for version 19. Its factories return the v19 family of components.
    /// </summary>
    public class Encm3V5v19Driver : Encm3V5v18Driver
    {
        public override Encm3V5Version Version
        {
            get
            {
                return Encm3V5Version.V19;
            }
        }

        /// <summary>
        /// Same length as v18.
        /// </summary>
        public override int ConfigurationLength
        {
            get
            {
                // Restated here even though it equals the inherited v18 value, so this class keeps
                // 760488 even if the v18 override changes.
                return 760488; // длина массива конфигурации
            }
        }

        /// <summary>
        /// Every call creates a new serializer, and the driver keeps no instance of its own.
        /// </summary>
        public override Encm3V5BinarySerializer CreateSettingsSerializer()
        {
            return new Encm3V5v19Serializer();
        }

        public override Encm3V5Parser CreateSettingsParser()
        {
            return new Encm3V5v19Parser();
        }

        public override Encm3V5DefaultSetting CreateDefaultSetting()
        {
            return new Encm3V5v19DefaultSetting();
        }

        public override Encm3V5Checker CreateSettingsChecker()
        {
            return new Encm3V5v19Checker();
        }

        public override Encm3V5Report CreateSettingsReport()
        {
            return new Encm3V5v19Report();
        }

    }
}
