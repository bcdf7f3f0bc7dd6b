/*
 * Driver for version V02, derived from the V01 driver. It returns V02 serializer, parser, default
 * setting, checker and report objects, and keeps the inherited V01 initializer and error code
 * translator.
 */
using System;
using PeldeZa.HexFormat;
using Es.Devices.Common.Network;

namespace PeldeZa.Devices.Enmu.Model
{
    public class EnmuV02Driver : EnmuV01Driver
    {
        public override EnmuVersion Version => EnmuVersion.V02;

        /// <summary>
        /// Returns the same value as V01.
        /// </summary>
        public override int ConfigurationLength => 695924;
        
        public override EnmuSerializer CreateSettingsSerializer()
        {
            return new EnmuV02Serializer();
        }
        
        public override EnmuParser CreateSettingsParser()
        {
            return new EnmuV02Parser();
        }
        
        public override EnmuDefaultSetting CreateDefaultSetting()
        {
            return new EnmuV02DefaultSetting();
        }

        public override EnmuChecker CreateSettingsChecker()
        {
            return new EnmuV02Checker();
        }

        public override EnmuReport CreateSettingsReport()
        {
            return new EnmuV02Report();
        }
    }
}
