/*
 * Driver for version V03, derived from the V02 driver. It returns V03 serializer, parser, default
 * setting, checker and report objects, and keeps the V01 initializer and error code translator
 * inherited through V02.
 */
using System;
using PeldeZa.HexFormat;
using Es.Devices.Common.Network;

namespace PeldeZa.Devices.Enmu.Model
{
    public class EnmuV03Driver : EnmuV02Driver
    {
        public override EnmuVersion Version => EnmuVersion.V03;

        /// <summary>
        /// Returns the same value as V01 and V02.
        /// </summary>
        public override int ConfigurationLength => 695924;
        
        public override EnmuSerializer CreateSettingsSerializer()
        {
            return new EnmuV03Serializer();
        }
        
        public override EnmuParser CreateSettingsParser()
        {
            return new EnmuV03Parser();
        }
        
        public override EnmuDefaultSetting CreateDefaultSetting()
        {
            return new EnmuV03DefaultSetting();
        }

        public override EnmuChecker CreateSettingsChecker()
        {
            return new EnmuV03Checker();
        }

        public override EnmuReport CreateSettingsReport()
        {
            return new EnmuV03Report();
        }
    }
}
