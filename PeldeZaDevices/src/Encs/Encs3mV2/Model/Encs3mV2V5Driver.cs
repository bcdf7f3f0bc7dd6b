/*
 * Connects version V05 to its own serializer, parser, default settings, checker and report. Every
 * member V04 overrides is overridden again here, so only the shared Encs3mV2Driver methods carry
 * through.
 */
using System;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    public class Encs3mV2V5Driver:Encs3mV2V4Driver
    {
        public override Encs3mV2Version Version
        {
            get { return Encs3mV2Version.V05; }
        }

        public override int ConfigurationLength
        {
            // 2048 bytes longer than V04 (109592 against 107544): two TI channels in each of the
            // 128 groups (84 bytes a group against 68).
            get { return 109592; }
        }

        /// <summary>
        /// Each call builds a new serializer for the 109592-byte V05 layout, and
        /// GetDeviceModel(byte[]) decodes images with it.
        /// </summary>
        public override Encs3mV2BinarySerializer CreateSettingsSerializer()
        {
            return new Encs3mV2V5Serializer();
        }

        public override Encs3mV2Parser CreateSettingsParser()
        {
            return new Encs3mV2V5Parser();
        }

        public override Encs3mV2DefaultSetting CreateDefaultSetting()
        {
            return new Encs3mV2V5DefaultSetting();
        }

        public override Encs3mV2Checker CreateSettingsChecker()
        {
            return new Encs3mV2V5Checker();
        }

        public override Encs3mV2Report CreateSettingsReport()
        {
            return new Encs3mV2V5Report();
        }
    }
}
