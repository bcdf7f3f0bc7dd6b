namespace PeldeZa.Devices.Encs.Encs3m.Model
{
    /// <summary>
    /// Firmware version V1 layout, with a configuration image of 55240 bytes, 728 more than V0:
    /// UARTs +20 (32-bit baud rate), two 18-byte UDP ports +36, 240 device slots of 22 bytes +672.
    /// </summary>
    public class Encs3mV1Driver : Encs3mDriver
    {
        public override Encs3mVersion Version
        {
            get { return Encs3mVersion.V1; }
        }

        /// <summary>
        /// Byte size of the V1 configuration image; it must match what the V1 serializer reads and
        /// writes.
        /// </summary>
        public override int ConfigurationLength
        {
            get { return 55240; }
        }


        public override Encs3mInitializer CreateSettingsInitializer()
        {
            return new Encs3mV1Initializer();
        }

        public override Encs3mBinarySerializer CreateSettingsSerializer()
        {
            return new Encs3mV1Serializer();
        }

        public override Encs3mParser CreateSettingsParser()
        {
            return new Encs3mV1Parser();
        }

        public override Encs3mChecker CreateSettingsChecker()
        {
            return new Encs3mV1Checker();
        }

        public override Encs3mErrorCodeTranslator CreateErrorCodeTranslator()
        {
            return new Encs3mV1ErrorCodeTranslator();
        }
    }
}
