namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// Driver for V14 images: the chain link that CreateDriver names; it keeps the V13 image length.
    /// </summary>
    public class Encs3mEXV14Driver : Encs3mEXV13Driver
    {
        public override Encs3mEXVersion Version => Encs3mEXVersion.V14;

        public override Encs3mEXSerializer CreateSettingsSerializer() => new Encs3mEXV14Serializer();

        public override Encs3mEXParser CreateSettingsParser() => new Encs3mEXV14Parser();

        public override Encs3mEXDefaultSetting CreateDefaultSetting() => new Encs3mEXV14DefaultSetting();

        public override Encs3mEXChecker CreateSettingsChecker() => new Encs3mEXV14Checker();

        public override Encs3mEXReport CreateSettingsReport() => new Encs3mEXV14Report();
    }
}
