/*
 * Driver for EncsGTVersion.V0, with a configuration length of 5396. It hands EncsGTDriver the V0
 * serializer, parser and initializer for every conversion.
 */
namespace PeldeZa.Devices.Encs.EncsGT.Model
{
    public class EncsGTV0Driver : EncsGTDriver
    {
        public override EncsGTVersion Version
        {
            get
            {
                return EncsGTVersion.V0;
            }
        }

        public override int ConfigurationLength { get { return 5396; } }

        public override EncsGTInitializer CreateSettingsInitializer()
        {
            return new EncsGTV0Initializer();
        }

        public override EncsGTBinarySerializer CreateSettingsSerializer()
        {
            return new EncsGTV0Serializer();
        }

        public override EncsGTParser CreateSettingsParser()
        {
            return new EncsGTV0Parser();
        }
    }
}
