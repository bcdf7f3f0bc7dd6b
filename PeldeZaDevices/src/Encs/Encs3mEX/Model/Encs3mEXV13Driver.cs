namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// Driver for V13 images: the chain link that CreateDriver names;
    /// its heap starts 8192 bytes later than V12's.
    /// </summary>
    public class Encs3mEXV13Driver : Encs3mEXV12Driver
    {
        public override Encs3mEXVersion Version => Encs3mEXVersion.V13;

        // 761484 bytes: 8192 more than V12, the heap at 0x2B534.
        public override int ConfigurationLength => 761484;

        public override Encs3mEXSerializer CreateSettingsSerializer() => new Encs3mEXV13Serializer();

        public override Encs3mEXParser CreateSettingsParser() => new Encs3mEXV13Parser();

        public override Encs3mEXDefaultSetting CreateDefaultSetting() => new Encs3mEXV13DefaultSetting();

        public override Encs3mEXChecker CreateSettingsChecker() => new Encs3mEXV13Checker();

        public override Encs3mEXReport CreateSettingsReport() => new Encs3mEXV13Report();
    }
}
