namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// Driver for V08 images: the chain link that CreateDriver names;
    /// its image is V07's sections with the 32K device heap.
    /// </summary>
    public class Encs3mEXV08Driver : Encs3mEXV07Driver
    {
        public override Encs3mEXVersion Version => Encs3mEXVersion.V08;

        // 752056 bytes: the heap at 168032 (as V07), 32768 bytes of it (V07: 10240), then V07's
        // 551256-byte IEC 61850 part.
        public override int ConfigurationLength => 752056;

        public override Encs3mEXSerializer CreateSettingsSerializer() => new Encs3mEXV08Serializer();

        public override Encs3mEXParser CreateSettingsParser() => new Encs3mEXV08Parser();

        public override Encs3mEXDefaultSetting CreateDefaultSetting() => new Encs3mEXV08DefaultSetting();

        public override Encs3mEXChecker CreateSettingsChecker() => new Encs3mEXV08Checker();

        public override Encs3mEXReport CreateSettingsReport() => new Encs3mEXV08Report();
    }
}
