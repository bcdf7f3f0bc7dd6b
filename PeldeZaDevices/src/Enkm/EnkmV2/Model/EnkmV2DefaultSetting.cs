using System.Collections.Generic;
using System.Linq;
using PeldeZa.HexFormat;

namespace PeldeZa.Devices.Enkm.EnkmV2.Model
{
    /// <summary>
    /// Factory defaults of one version as Intel HEX records: the image that the version's
    /// serializer writes of its initializer's model.
    /// </summary>
    public abstract class EnkmV2DefaultSetting
    {
        protected abstract EnkmV2Version Version { get; }

        public virtual List<string> GetDefaultSetting()
        {
            var driver = EnkmV2Driver.GetDriver(Version);
            var bytes = driver.CreateSettingsSerializer().Serialize(driver.CreateSettingsInitializer().Init());
            var lines = new List<HexLine>();
            HexParser.Parse(ref lines, bytes, true);
            return lines.Select(l => l.ToString()).ToList();
        }
    }

    public class EnkmV2V02DefaultSetting : EnkmV2DefaultSetting
    {
        protected override EnkmV2Version Version => EnkmV2Version.V02;
    }

    public class EnkmV2V03DefaultSetting : EnkmV2V02DefaultSetting
    {
        protected override EnkmV2Version Version => EnkmV2Version.V03;
    }
}
