namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// Driver for V12 images: the chain link that CreateDriver names; it keeps the V11 image length.
    /// </summary>
    public class Encs3mEXV12Driver : Encs3mEXV11Driver
    {
        public override Encs3mEXVersion Version => Encs3mEXVersion.V12;

        public override Encs3mEXSerializer CreateSettingsSerializer() => new Encs3mEXV12Serializer();

        public override Encs3mEXParser CreateSettingsParser() => new Encs3mEXV12Parser();

        public override Encs3mEXDefaultSetting CreateDefaultSetting() => new Encs3mEXV12DefaultSetting();

        public override Encs3mEXChecker CreateSettingsChecker() => new Encs3mEXV12Checker();

        public override Encs3mEXReport CreateSettingsReport() => new Encs3mEXV12Report();
    }
}
