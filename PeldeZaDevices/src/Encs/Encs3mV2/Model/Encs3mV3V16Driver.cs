/*
 * Maps version V16 to a separate set of Encs3mV3 classes on top of Encs3mV3Driver, with the same
 * 175192-byte length that Encs3mV2V16Driver reports.
 */
using PeldeZa.Extensions;
using PeldeZa.HexFormat;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    public class Encs3mV3V16Driver : Encs3mV3Driver
    {
        /// <summary>
        /// This class and Encs3mV2V16Driver both report V16, so Version alone does not show which
        /// family of classes a driver builds.
        /// </summary>
        public override Encs3mV2Version Version
        {
            get { return Encs3mV2Version.V16; }
        }

        public override int ConfigurationLength
        {
            get { return 175192; }
        }

        public override Encs3mV2BinarySerializer CreateSettingsSerializer()
        {
            return new Encs3mV3V16Serializer();
        }

        public override Encs3mV2Parser CreateSettingsParser()
        {
            return new Encs3mV3V16Parser();
        }

        public override Encs3mV2DefaultSetting CreateDefaultSetting()
        {
            return new Encs3mV3V16DefaultSetting();
        }

        public override Encs3mV2Checker CreateSettingsChecker()
        {
            return new Encs3mV3V16Checker();
        }

        public override Encs3mV2Report CreateSettingsReport()
        {
            return new Encs3mV3V16Report();
        }
    }
}
