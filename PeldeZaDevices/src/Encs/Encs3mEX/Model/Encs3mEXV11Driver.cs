namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// Driver for V11 images: the chain link that CreateDriver names; it keeps the V10 image length.
    /// </summary>
    public class Encs3mEXV11Driver : Encs3mEXV10Driver
    {
        public override Encs3mEXVersion Version => Encs3mEXVersion.V11;

        public override Encs3mEXSerializer CreateSettingsSerializer() => new Encs3mEXV11Serializer();

        public override Encs3mEXParser CreateSettingsParser() => new Encs3mEXV11Parser();

        public override Encs3mEXDefaultSetting CreateDefaultSetting() => new Encs3mEXV11DefaultSetting();

        public override Encs3mEXChecker CreateSettingsChecker() => new Encs3mEXV11Checker();

        public override Encs3mEXReport CreateSettingsReport() => new Encs3mEXV11Report();
    }
}
