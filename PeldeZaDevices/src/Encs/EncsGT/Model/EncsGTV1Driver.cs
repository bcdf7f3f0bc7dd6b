/*
 * Driver for EncsGTVersion.V1, derived from the V0 driver and overriding all five of its members.
 * Its configuration length is 5404, eight more than V0's 5396, and it returns the V1 serializer,
 * parser and initializer.
 */
namespace PeldeZa.Devices.Encs.EncsGT.Model
{
    public class EncsGTV1Driver : EncsGTV0Driver
    {
        public override EncsGTVersion Version
        {
            get
            {
                return EncsGTVersion.V1;
            }
        }

        public override int ConfigurationLength { get { return 5404; } }

        public override EncsGTInitializer CreateSettingsInitializer()
        {
            return new EncsGTV1Initializer();
        }

        public override EncsGTBinarySerializer CreateSettingsSerializer()
        {
            return new EncsGTV1Serializer();
        }

        public override EncsGTParser CreateSettingsParser()
        {
            return new EncsGTV1Parser();
        }
    }
}
