/*
 * Picks the version 18 components by overriding every member of the v17 driver. Version reports
 * V18, the configuration length grows, and each factory returns a new v18 object on every call.
 * Code that holds the driver through a base type still gets the v18 serializer, parser, defaults,
 * checker and report, because the members are virtual.
 */
using PeldeZa.Devices.Encm.Encm3V5.Model;
namespace PeldeZa.Devices.Encm.Encm3V5
{
    /// <summary>
    /// Driver for version 18. Its factories return the v18 family of components.
    /// </summary>
    public class Encm3V5v18Driver : Encm3V5v17Driver
    {
        /// <summary>
        /// Reported as V18, so a check on Version can tell this driver from the v17 driver it
        /// extends.
        /// </summary>
        public override Encm3V5Version Version
        {
            get
            {
                return Encm3V5Version.V18;
            }
        }

        /// <summary>
        /// 20 bytes longer than v17, which is 760468.
        /// </summary>
        public override int ConfigurationLength
        {
            get
            {
                return 760488; // длина массива конфигурации
            }
        }

        public override Encm3V5BinarySerializer CreateSettingsSerializer()
        {
            return new Encm3V5v18Serializer();
        }

        public override Encm3V5Parser CreateSettingsParser()
        {
            return new Encm3V5v18Parser();
        }

        public override Encm3V5DefaultSetting CreateDefaultSetting()
        {
            return new Encm3V5v18DefaultSetting();
        }

        public override Encm3V5Checker CreateSettingsChecker()
        {
            return new Encm3V5v18Checker();
        }

        public override Encm3V5Report CreateSettingsReport()
        {
            return new Encm3V5v18Report();
        }

    }
}
