/*
 * Starts the version chain. It gives version V02 a 96912-byte configuration and its own
 * serializer, parser, default settings and checker, and leaves the shared model and view-model
 * methods to Encs3mV2Driver.
 */
using System.Runtime.Serialization.Json;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using PeldeZa.Extensions;
using PeldeZa.HexFormat;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    public class Encs3mV2V2Driver:Encs3mV2Driver
    {
        public override Encs3mV2Version Version
        {
            get { return Encs3mV2Version.V02; }
        }

        public override int ConfigurationLength
        {
            get { return 96912; }
        }

        public override Encs3mV2BinarySerializer CreateSettingsSerializer()
        {
            return new Encs3mV2V2Serializer();

        }

        public override Encs3mV2Parser CreateSettingsParser()
        {
            return new Encs3mV2V2Parser();;
        }

        public override Encs3mV2DefaultSetting CreateDefaultSetting()
        {
            return new Encs3mV2V2DefaultSetting();
        }

        public override Encs3mV2Checker CreateSettingsChecker()
        {
            return new Encs3mV2V2Checker();
        }

        /// <summary>
        /// Unlike the later versions, V02 returns the plain Encs3mV2Report rather than a
        /// version-specific report class.
        /// </summary>
        public override Encs3mV2Report CreateSettingsReport()
        {
            return new Encs3mV2Report();
        }
    }
}
