/*
 * Ties configuration version 17 to its own helper classes on top of the version 16 driver. It
 * reports the V17 version and a fixed configuration array length. Each factory method returns a
 * fresh version 17 serializer, parser, default settings, checker or report.
 */
using PeldeZa.Devices.Encm.Encm3V5.Model;
namespace PeldeZa.Devices.Encm.Encm3V5
{
    public class Encm3V5v17Driver : Encm3V5v16Driver
    {
        public override Encm3V5Version Version
        {
            get
            {
                return Encm3V5Version.V17;
            }
        }

        public override int ConfigurationLength
        {
            get
            {
                return 760468; // длина массива конфигурации
            }
        }

        /// <summary>
        /// A new serializer is built on every call, so no serializer state carries over from one
        /// use to the next.
        /// </summary>
        public override Encm3V5BinarySerializer CreateSettingsSerializer()
        {
            return new Encm3V5v17Serializer();
        }

        public override Encm3V5Parser CreateSettingsParser()
        {
            return new Encm3V5v17Parser();
        }

        public override Encm3V5DefaultSetting CreateDefaultSetting()
        {
            return new Encm3V5v17DefaultSetting();
        }

        public override Encm3V5Checker CreateSettingsChecker()
        {
            return new Encm3V5v17Checker();
        }

        public override Encm3V5Report CreateSettingsReport()
        {
            return new Encm3V5v17Report();
        }
    }
}
