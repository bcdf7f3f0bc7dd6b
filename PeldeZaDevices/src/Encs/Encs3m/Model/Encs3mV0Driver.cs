/*
 * Binds firmware version V0 to its own serializer, parser, initializer, checker and error-code
 * translator. It declares a configuration image of 54512 bytes.
 */
namespace PeldeZa.Devices.Encs.Encs3m.Model
{
    public class Encs3mV0Driver : Encs3mDriver
    {
        public override Encs3mVersion Version
        {
            get { return Encs3mVersion.V0; }
        }

        /// <summary>
        /// Size in bytes of the V0 configuration image.
        /// </summary>
        public override int ConfigurationLength
        {
            get { return 54512; }
        }


        public override Encs3mInitializer CreateSettingsInitializer()
        {
            return new Encs3mV0Initializer();
        }

        public override Encs3mBinarySerializer CreateSettingsSerializer()
        {
            return new Encs3mV0Serializer();
        }

        public override Encs3mParser CreateSettingsParser()
        {
            return new Encs3mV0Parser();
        }

        public override Encs3mChecker CreateSettingsChecker()
        {
            return new Encs3mV0Checker();
        }

        public override Encs3mErrorCodeTranslator CreateErrorCodeTranslator()
        {
            return new Encs3mV0ErrorCodeTranslator();
        }
    }
}
