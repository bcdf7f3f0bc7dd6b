/*
 * Supplies the V05 driver on top of the V04 driver, with its own version and configuration length,
 * and a new V05 initializer, serializer, parser, default setting, checker and report on each
 * factory call. The error code translator is still the one inherited from V03.
 */
using PeldeZa.Devices.Encm.Encm3V5.Model;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    public class Encm3V5v05Driver : Encm3V5v04Driver
    {
        public override Encm3V5Version Version { get { return Encm3V5Version.V05; } }
        /// <summary>
        /// Larger than the 144412 of V03 and V04 by 26252.
        /// </summary>
        public override int ConfigurationLength { get { return 170664; } }

        public override Encm3V5Initializer CreateSettingsInitializer()
        {
            return new Encm3V5v05Initializer();
        }

        public override Encm3V5BinarySerializer CreateSettingsSerializer()
        {
            return new Encm3V5v05Serializer();
        }

        public override Encm3V5Parser CreateSettingsParser()
        {
            return new Encm3V5v05Parser();
        }

        public override Encm3V5DefaultSetting CreateDefaultSetting()
        {
            return new Encm3V5v05DefaultSetting();
        }

        public override Encm3V5Checker CreateSettingsChecker() { return new Encm3V5v05Checker(); }

        public override Encm3V5Report CreateSettingsReport() { return new Encm3V5v05Report(); }
    }
}
