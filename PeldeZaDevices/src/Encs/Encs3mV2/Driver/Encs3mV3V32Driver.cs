/*
 * Identifies firmware V32 and hands out the V32 serializer, parser, default setting, checker and
 * report. ConfigurationLength is inherited unchanged through V31 from V30, so it is 761420 bytes.
 */
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Devices.Encs.Encs3mV2.Reports;

namespace PeldeZa.Devices.Encs.Encs3mV2.Driver
{
    /// <summary>
    /// Firmware V32 driver; each factory returns the V32 variant of its component.
    /// </summary>
    public class Encs3mV3V32Driver : Encs3mV3V31Driver
    {
        #region Properties
        /// <summary>
        /// Callers can tell this driver apart from the V31 driver it extends through this value
        /// alone.
        /// </summary>
        public override Encs3mV2Version Version
        {
            get { return Encs3mV2Version.V32; }
        }

        #endregion

        #region Public

        public override Encs3mV2BinarySerializer CreateSettingsSerializer()
        {
            return new Encs3mV3V32Serializer();
        }

        public override Encs3mV2Parser CreateSettingsParser()
        {
            return new Encs3mV3V32Parser();
        }

        public override Encs3mV2DefaultSetting CreateDefaultSetting()
        {
            return new Encs3mV3V32DefaultSetting();
        }

        public override Encs3mV2Checker CreateSettingsChecker()
        {
            return new Encs3mV3V32Checker();
        }

        public override Encs3mV2Report CreateSettingsReport()
        {
            return new Encs3mV3V32Report();
        }

        #endregion
    }
}
