namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// Driver for V09 images: the chain link that CreateDriver names; it keeps the V08 image length.
    /// </summary>
    public class Encs3mEXV09Driver : Encs3mEXV08Driver
    {
        public override Encs3mEXVersion Version => Encs3mEXVersion.V09;

        public override Encs3mEXSerializer CreateSettingsSerializer() => new Encs3mEXV09Serializer();

        public override Encs3mEXParser CreateSettingsParser() => new Encs3mEXV09Parser();

        public override Encs3mEXDefaultSetting CreateDefaultSetting() => new Encs3mEXV09DefaultSetting();

        public override Encs3mEXChecker CreateSettingsChecker() => new Encs3mEXV09Checker();

        public override Encs3mEXReport CreateSettingsReport() => new Encs3mEXV09Report();
    }
}
