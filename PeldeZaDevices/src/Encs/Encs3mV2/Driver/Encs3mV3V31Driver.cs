/*
 * Identifies firmware V31 and hands out the V31 serializer, parser, default setting, checker and
 * report. Each factory call returns a new instance, and ConfigurationLength is not overridden, so
 * it stays the V30 value of 761420 bytes.
 */
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Devices.Encs.Encs3mV2.Reports;

namespace PeldeZa.Devices.Encs.Encs3mV2.Driver
{
    /// <summary>
    /// Firmware V31 driver; inherits the V30 configuration length.
    /// </summary>
    public class Encs3mV3V31Driver : Encs3mV3V30Driver
    {
        #region Properties
        /// <summary>
        /// Callers can tell this driver apart from its V30 base through this value alone.
        /// </summary>
        public override Encs3mV2Version Version
        {
            get { return Encs3mV2Version.V31; }
        }

        #endregion

        #region Public

        public override Encs3mV2BinarySerializer CreateSettingsSerializer()
        {
            return new Encs3mV3V31Serializer();
        }

        public override Encs3mV2Parser CreateSettingsParser()
        {
            return new Encs3mV3V31Parser();
        }

        public override Encs3mV2DefaultSetting CreateDefaultSetting()
        {
            return new Encs3mV3V31DefaultSetting();
        }

        public override Encs3mV2Checker CreateSettingsChecker()
        {
            return new Encs3mV3V31Checker();
        }

        public override Encs3mV2Report CreateSettingsReport()
        {
           return new Encs3mV3V31Report();
        }

        #endregion
    }
}
