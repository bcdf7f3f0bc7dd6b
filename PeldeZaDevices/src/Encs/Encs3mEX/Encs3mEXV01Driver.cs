/*
 * Concrete driver for firmware version V01. It states the configuration length and supplies a new
 * V01 object from every factory method, including the initializer and error-code translator that
 * the later version drivers inherit from here.
 */
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    public class Encs3mEXV01Driver : Encs3mEXDriver
    {
        public override Encs3mEXVersion Version { get => Encs3mEXVersion.V01; }

        /// <summary>
        /// V02, V03 and V04 declare this same length of 692444.
        /// </summary>
        public override int ConfigurationLength { get => 692444; }

        public override Encs3mEXInitializer CreateSettingsInitializer()
        {
            return new Encs3mEXV01Initializer();
        }

        public override Encs3mEXSerializer CreateSettingsSerializer()
        {
            return new Encs3mEXV01Serializer();
        }

        public override Encs3mEXParser CreateSettingsParser()
        {
            return new Encs3mEXV01Parser();
        }

        public override Encs3mEXDefaultSetting CreateDefaultSetting()
        {
            return new Encs3mEXV01DefaultSetting();
        }

        public override Encs3mEXChecker CreateSettingsChecker()
        {
            return new Encs3mEXV01Checker();
        }

        public override Encs3mEXErrorCodeTranslator CreateErrorCodeTranslator()
        {
            return new Encs3mEXV01ErrorCodeTranslator();
        }

        public override Encs3mEXReport CreateSettingsReport()
        {
            return new Encs3mEXV01Report();
        }
    }
}
