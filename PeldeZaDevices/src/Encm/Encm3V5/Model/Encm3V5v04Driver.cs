/*
 * Supplies the V04 driver by deriving from the V03 driver and replacing its version and the
 * factories for initializer, serializer, parser, default setting, checker and report.
 * CreateErrorCodeTranslator is not overridden, so V04 keeps the V03 error code translator.
 */
using PeldeZa.Devices.Encm.Encm3V5.Model;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    public class Encm3V5v04Driver : Encm3V5v03Driver
    {
        public override Encm3V5Version Version { get { return Encm3V5Version.V04; } }
        /// <summary>
        /// Equal to the V03 value of 144412.
        /// </summary>
        public override int ConfigurationLength { get { return 144412; } }

        public override Encm3V5Initializer CreateSettingsInitializer()
        {
            return new Encm3V5v04Initializer();
        }

        public override Encm3V5BinarySerializer CreateSettingsSerializer()
        {
            return new Encm3V5v04Serializer();
        }

        public override Encm3V5Parser CreateSettingsParser()
        {
            return new Encm3V5v04Parser();
        }

        public override Encm3V5DefaultSetting CreateDefaultSetting()
        {
            return new Encm3V5v04DefaultSetting();
        }

        public override Encm3V5Checker CreateSettingsChecker() { return new Encm3V5v04Checker(); }

        public override Encm3V5Report CreateSettingsReport() { return new SumInternalDeviceReport(); }
    }
}
