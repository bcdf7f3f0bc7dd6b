/*
 * Driver for version V04, derived from the V03 driver. It returns V04 serializer, parser, default
 * setting, checker and report objects, and keeps the V01 initializer and error code translator
 * inherited through V03.
 */
using System;
using PeldeZa.HexFormat;
using Es.Devices.Common.Network;

namespace PeldeZa.Devices.Enmu.Model
{
    public class EnmuV04Driver : EnmuV03Driver
    {
        public override EnmuVersion Version => EnmuVersion.V04;

        /// <summary>
        /// Returns the same value as V01 through V03.
        /// </summary>
        public override int ConfigurationLength => 695924;
        
        public override EnmuSerializer CreateSettingsSerializer()
        {
            return new EnmuV04Serializer();
        }
        
        public override EnmuParser CreateSettingsParser()
        {
            return new EnmuV04Parser();
        }
        
        public override EnmuDefaultSetting CreateDefaultSetting()
        {
            return new EnmuV04DefaultSetting();
        }

        public override EnmuChecker CreateSettingsChecker()
        {
            return new EnmuV04Checker();
        }

        public override EnmuReport CreateSettingsReport()
        {
            return new EnmuV04Report();
        }
    }
}
