using System.Collections.Generic;
using System.Linq;
using PeldeZa.Devices.Encm.Encm3V5.Model;
using PeldeZa.HexFormat;

namespace PeldeZa.Devices.Encm.Encm3V5
{
    /// <summary>
    /// Настройки по умолчанию (строки Intel HEX). Where a version brings no stored image, the image
    /// is the version's own empty settings (its initializer) written by its own serializer, for the
    /// hardware 5 device of that firmware (the id the parser falls back to; no IEC 61850 part).
    /// </summary>
    public class Encm3V5DefaultSetting
    {
        protected virtual Encm3V5Version Version => Encm3V5Version.V01;

        public virtual List<string> GetDefaultSetting()
        {
            return BuildDefaultSetting();
        }

        protected List<string> BuildDefaultSetting()
        {
            var driver = Encm3V5Driver.GetDriver(Version);
            var model = driver.CreateSettingsInitializer().Init();
            model.deviceInfo = new DeviceInfo(new DeviceVersion(6, 1, 0, (uint)Version), 0xF427EC35);
            var bytes = driver.CreateSettingsSerializer().Serialize(model);
            var lines = new List<HexLine>();
            HexParser.Parse(ref lines, bytes, true);
            return lines.Select(line => line.ToString()).ToList();
        }
    }
}
