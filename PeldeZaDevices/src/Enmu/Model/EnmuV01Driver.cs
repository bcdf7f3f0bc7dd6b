/*
 * Driver for Enmu version V01, returning a V01 implementation from each factory method. The later
 * drivers derive from it in a chain V01, V02, V03, V04.
 */
using System;
using PeldeZa.HexFormat;
using Es.Devices.Common.Network;

namespace PeldeZa.Devices.Enmu.Model
{
    public class EnmuV01Driver : EnmuDriver
    {
        public override EnmuVersion Version => EnmuVersion.V01;

        public override int ConfigurationLength => 695924;
        
        /// <summary>
        /// V02, V03 and V04 override neither this nor CreateErrorCodeTranslator, so they reuse the
        /// V01 initializer and error code translator.
        /// </summary>
        public override EnmuInitializer CreateSettingsInitializer()
        {
            return new EnmuV01Initializer();
        }

        public override EnmuSerializer CreateSettingsSerializer()
        {
            return new EnmuV01Serializer();
        }
        
        public override EnmuParser CreateSettingsParser()
        {
            return new EnmuV01Parser();
        }
        
        public override EnmuDefaultSetting CreateDefaultSetting()
        {
            return new EnmuV01DefaultSetting();
        }

        public override EnmuChecker CreateSettingsChecker()
        {
            return new EnmuV01Checker();
        }

        public override EnmuErrorCodeTranslator CreateErrorCodeTranslator()
        {
            return new EnmuV01ErrorCodeTranslator();
        }

        public override EnmuReport CreateSettingsReport()
        {
            return new EnmuV01Report();
        }
    }
}
