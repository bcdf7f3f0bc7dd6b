/*
 * Connects version V04 to its own serializer, parser, default settings, checker and report. Every
 * member V03 overrides is overridden again here, so only the shared Encs3mV2Driver methods carry
 * through.
 */
using System;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    public class Encs3mV2V4Driver : Encs3mV2V3Driver
    {
        public override Encs3mV2Version Version
        {
            get { return Encs3mV2Version.V04; }
        }

        /// <summary>
        /// 10224 bytes longer than V03 (107544 against 97320).
        /// </summary>
        public override int ConfigurationLength
        {
            get { return 107544; }
        }

        public override Encs3mV2BinarySerializer CreateSettingsSerializer()
        {
            return new Encs3mV2V4Serializer();
        }

        public override Encs3mV2Parser CreateSettingsParser()
        {
            return new Encs3mV2V4Parser();
        }

        public override Encs3mV2DefaultSetting CreateDefaultSetting()
        {
            return new Encs3mV2V4DefaultSetting();
        }

        public override Encs3mV2Checker CreateSettingsChecker()
        {
            return new Encs3mV2V4Checker();
        }

        public override Encs3mV2Report CreateSettingsReport()
        {
            return new Encs3mV2V4Report();
        }
    }
}
