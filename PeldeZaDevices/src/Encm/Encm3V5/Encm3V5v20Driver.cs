/*
 * Defines the drivers for configuration versions 20 and 21. The version 21 driver derives from
 * version 20, which derives from version 19. Each driver reports its version and configuration
 * array length, and each factory call returns a new version-specific serializer, parser, default
 * settings, checker or report. Both versions declare the same array length of 760488, so the array
 * size alone cannot tell them apart.
 */
using PeldeZa.Devices.Encm.Encm3V5.Model;
namespace PeldeZa.Devices.Encm.Encm3V5
{
    public class Encm3V5v21Driver : Encm3V5v20Driver
    {
        public override Encm3V5Version Version
        {
            get
            {
                return Encm3V5Version.V21;
            }
        }

        public override int ConfigurationLength
        {
            get
            {
                // Equal to the version 20 length, so only the helper classes created below
                // distinguish this version.
                return 760488; // длина массива конфигурации
            }
        }

        public override Encm3V5BinarySerializer CreateSettingsSerializer()
        {
            return new Encm3V5v21Serializer();
        }

        public override Encm3V5Parser CreateSettingsParser()
        {
            return new Encm3V5v21Parser();
        }

        public override Encm3V5DefaultSetting CreateDefaultSetting()
        {
            return new Encm3V5v21DefaultSetting();
        }

        public override Encm3V5Checker CreateSettingsChecker()
        {
            return new Encm3V5v21Checker();
        }

        public override Encm3V5Report CreateSettingsReport()
        {
            return new Encm3V5v21Report();
        }

    }

    /// <summary>
    /// Declared after its subclass in the same file. In C# the order of declarations makes no
    /// difference.
    /// </summary>
    public class Encm3V5v20Driver : Encm3V5v19Driver
    {
        public override Encm3V5Version Version
        {
            get
            {
                return Encm3V5Version.V20;
            }
        }

        public override int ConfigurationLength
        {
            get
            {
                return 760488; // длина массива конфигурации
            }
        }

        public override Encm3V5BinarySerializer CreateSettingsSerializer()
        {
            return new Encm3V5v20Serializer();
        }

        public override Encm3V5Parser CreateSettingsParser()
        {
            return new Encm3V5v20Parser();
        }

        public override Encm3V5DefaultSetting CreateDefaultSetting()
        {
            return new Encm3V5v20DefaultSetting();
        }

        public override Encm3V5Checker CreateSettingsChecker()
        {
            return new Encm3V5v20Checker();
        }

        public override Encm3V5Report CreateSettingsReport()
        {
            return new Encm3V5v20Report();
        }

    }
}
