/*
 * Supplies the V03 variant of the Encm3V5 driver by overriding the version, the configuration
 * length and each factory method of Encm3V5v02Driver, so callers get V03 initializer, serializer,
 * parser, default setting, checker, error code translator and report objects. Every factory
 * returns a new instance on each call.
 */
using PeldeZa.Devices.Encm.Encm3V5.Model;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    public class Encm3V5v03Driver : Encm3V5v02Driver
    {
        public override Encm3V5Version Version { get { return Encm3V5Version.V03; } }
        /// <summary>
        /// Fixed size of the V03 configuration; Encm3V5v04Driver reports the same value.
        /// </summary>
        public override int ConfigurationLength { get { return 144412; } }

        public override Encm3V5Initializer CreateSettingsInitializer()
        {
            return new Encm3V5v03Initializer();
        }

        public override Encm3V5BinarySerializer CreateSettingsSerializer()
        {
            return new Encm3V5v03Serializer();
        }

        public override Encm3V5Parser CreateSettingsParser()
        {
            return new Encm3V5v03Parser();
        }

        public override Encm3V5DefaultSetting CreateDefaultSetting()
        {
            return new Encm3V5v03DefaultSetting();
        }

        public override Encm3V5Checker CreateSettingsChecker() { return new Encm3V5v03Checker(); }

        public override Encm3V5ErrorCodeTranslator CreateErrorCodeTranslator() { return new Encm3V5v03ErrorCodeTranslator(); }

        public override Encm3V5Report CreateSettingsReport() { return new IntermediateDeviceReport(); }
    }
}
