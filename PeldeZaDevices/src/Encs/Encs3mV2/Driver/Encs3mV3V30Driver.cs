/*
 * Driver for the V30 configuration layout, built on the V29 driver. It reports V30 as its version
 * and 761420 as its configuration length. It also creates the V30 serializer, parser, default
 * settings, checker and report, so callers get every per-version helper from one object.
 */
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Devices.Encs.Encs3mV2.Reports;

namespace PeldeZa.Devices.Encs.Encs3mV2.Driver
{
    public class Encs3mV3V30Driver : Encs3mV3V29Driver
    {
        #region Properties
        public override Encs3mV2Version Version
        {
            get { return Encs3mV2Version.V30; }
        }

        public override int ConfigurationLength { get { return 761420; } }

        #endregion

        #region Public

        public override Encs3mV2BinarySerializer CreateSettingsSerializer()
        {
            return new Encs3mV3V30Serializer();
        }

        public override Encs3mV2Parser CreateSettingsParser()
        {
            return new Encs3mV3V30Parser();
        }

        public override Encs3mV2DefaultSetting CreateDefaultSetting()
        {
            return new Encs3mV3V30DefaultSetting();
        }

        public override Encs3mV2Checker CreateSettingsChecker()
        {
            return new Encs3mV3V30Checker();
        }

        public override Encs3mV2Report CreateSettingsReport()
        {
            return new Encs3mV3V30Report();
        }

        #endregion
    }
}
