/*
 * Binds version V15 to a 761488-byte (0xB9E90) image and to the V15 serializer, parser, default
 * settings, checker and report, each created anew per call.
 */
namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    public class Encs3mEXV15Driver : Encs3mEXV14Driver
    {
        public override Encs3mEXVersion Version => Encs3mEXVersion.V15;

        public override int ConfigurationLength => 0xB9E90;

        public override Encs3mEXSerializer CreateSettingsSerializer() => new Encs3mEXV15Serializer();

        public override Encs3mEXParser CreateSettingsParser() => new Encs3mEXV15Parser();

        public override Encs3mEXDefaultSetting CreateDefaultSetting() => new Encs3mEXV15DefaultSetting();

        public override Encs3mEXChecker CreateSettingsChecker() => new Encs3mEXV15Checker();

        public override Encs3mEXReport CreateSettingsReport() => new Encs3mEXV15Report();
    }
}
