namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// Driver for V16 images; its image is 80 bytes longer than V15's (the heap at 177544 against
    /// 177464, then the same IEC 61850 part) and it swaps in the V16 serializer,
    /// parser, defaults, checker and report.
    /// </summary>
    public class Encs3mEXV16Driver : Encs3mEXV15Driver
    {
        public override Encs3mEXVersion Version => Encs3mEXVersion.V16;

        public override int ConfigurationLength => 0xB9EE0;

        public override Encs3mEXSerializer CreateSettingsSerializer() => new Encs3mEXV16Serializer();

        public override Encs3mEXParser CreateSettingsParser() => new Encs3mEXV16Parser();

        public override Encs3mEXDefaultSetting CreateDefaultSetting() => new Encs3mEXV16DefaultSetting();

        public override Encs3mEXChecker CreateSettingsChecker() => new Encs3mEXV16Checker();

        public override Encs3mEXReport CreateSettingsReport() => new Encs3mEXV16Report();
    }
}
