namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// Driver for V10 images: the chain link that CreateDriver names;
    /// its heap starts 212 bytes later than V09's.
    /// </summary>
    public class Encs3mEXV10Driver : Encs3mEXV09Driver
    {
        public override Encs3mEXVersion Version => Encs3mEXVersion.V10;

        // 752268 bytes: 212 more than V09, the heap at 168244.
        public override int ConfigurationLength => 752268;

        public override Encs3mEXSerializer CreateSettingsSerializer() => new Encs3mEXV10Serializer();

        public override Encs3mEXParser CreateSettingsParser() => new Encs3mEXV10Parser();

        public override Encs3mEXDefaultSetting CreateDefaultSetting() => new Encs3mEXV10DefaultSetting();

        public override Encs3mEXChecker CreateSettingsChecker() => new Encs3mEXV10Checker();

        public override Encs3mEXReport CreateSettingsReport() => new Encs3mEXV10Report();
    }
}
