/*
 * Connects version V14 to its own serializer, parser, default settings, checker and report, with
 * the longer 158808-byte configuration. Every member V13 overrides is overridden again here, so
 * only the shared Encs3mV2Driver methods carry through.
 */
using PeldeZa.Devices.Encs.Encs3mV2.Model;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    public class Encs3mV2V14Driver : Encs3mV2V13Driver
    {
        public override Encs3mV2Version Version
        {
            get { return Encs3mV2Version.V14; }
        }

        public override int ConfigurationLength
        {
            // 2112 bytes longer than V13 (158808 against 156696): the channels' SP start address
            // and the main and reserve SP tables.
            get { return 158808; }
        }

        /// <summary>
        /// This serializer and parser pair with the 158808-byte length above, so a V13-sized image
        /// does not match them.
        /// </summary>
        public override Encs3mV2BinarySerializer CreateSettingsSerializer()
        {
            return new Encs3mV2V14Serializer();
        }

        public override Encs3mV2Parser CreateSettingsParser()
        {
            return new Encs3mV2V14Parser();

        }

        public override Encs3mV2DefaultSetting CreateDefaultSetting()
        {
            return new Encs3mV2V14DefaultSetting();

        }

        public override Encs3mV2Checker CreateSettingsChecker()
        {
            return new Encs3mV2V14Checker();
        }

        public override Encs3mV2Report CreateSettingsReport()
        {
            return new Encs3mV2V14Report();
        }
    }
}
