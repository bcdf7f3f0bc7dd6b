/*
 * Binds version V17 to the V17 serializer, parser, defaults, checker and report, each created anew
 * per call. Its image length, 0xB9EE0 bytes, equals the V16 driver's.
 */
namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    public class Encs3mEXV17Driver : Encs3mEXV16Driver
    {
        public override Encs3mEXVersion Version => Encs3mEXVersion.V17;

        public override int ConfigurationLength => 0xB9EE0;

        public override Encs3mEXSerializer CreateSettingsSerializer() => new Encs3mEXV17Serializer();

        public override Encs3mEXParser CreateSettingsParser() => new Encs3mEXV17Parser();

        public override Encs3mEXDefaultSetting CreateDefaultSetting() => new Encs3mEXV17DefaultSetting();

        public override Encs3mEXChecker CreateSettingsChecker() => new Encs3mEXV17Checker();

        public override Encs3mEXReport CreateSettingsReport() => new Encs3mEXV17Report();
    }
}
