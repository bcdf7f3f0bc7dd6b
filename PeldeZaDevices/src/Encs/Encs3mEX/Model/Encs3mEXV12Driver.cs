namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// Driver for V12 images: the chain link that CreateDriver names;
    /// its heap starts 1024 bytes later than V11's.
    /// </summary>
    public class Encs3mEXV12Driver : Encs3mEXV11Driver
    {
        public override Encs3mEXVersion Version => Encs3mEXVersion.V12;

        // 753292 bytes: 1024 more than V11, the heap at 0x29534.
        public override int ConfigurationLength => 753292;

        public override Encs3mEXSerializer CreateSettingsSerializer() => new Encs3mEXV12Serializer();

        public override Encs3mEXParser CreateSettingsParser() => new Encs3mEXV12Parser();

        public override Encs3mEXDefaultSetting CreateDefaultSetting() => new Encs3mEXV12DefaultSetting();

        public override Encs3mEXChecker CreateSettingsChecker() => new Encs3mEXV12Checker();

        public override Encs3mEXReport CreateSettingsReport() => new Encs3mEXV12Report();
    }
}
