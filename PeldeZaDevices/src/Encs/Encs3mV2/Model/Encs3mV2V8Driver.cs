/*
 * Connects version V08 to its own serializer, parser, default settings, checker and report. Every
 * member V07 overrides is overridden again here, so only the shared Encs3mV2Driver methods carry
 * through.
 */
using System;
using PeldeZa.Extensions;
using PeldeZa.HexFormat;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    public class Encs3mV2V8Driver : Encs3mV2V7Driver
    {
        public override Encs3mV2Version Version
        {
            get { return Encs3mV2Version.V08; }
        }

        public override int ConfigurationLength
        {
            // Same 153624 bytes as V08 and V09: V07's sections and a 9216-byte coefficient block.
            get { return 153624; }
        }

        /// <summary>
        /// Each factory call creates a new object. GetDeviceModel(byte[]) decodes 153624-byte V08
        /// images with this serializer.
        /// </summary>
        public override Encs3mV2BinarySerializer CreateSettingsSerializer()
        {
            return new Encs3mV2V8Serializer();
        }

        public override Encs3mV2Parser CreateSettingsParser()
        {
            return new Encs3mV2V8Parser();
        }

        public override Encs3mV2DefaultSetting CreateDefaultSetting()
        {
            return new Encs3mV2V8DefaultSetting();
        }

        public override Encs3mV2Checker CreateSettingsChecker()
        {
            return new Encs3mV2V8Checker();
        }

        public override Encs3mV2Report CreateSettingsReport()
        {
            return new Encs3mV2V8Report();
        }
    }
}
