using System.Collections.Generic;
using System.Linq;
using PeldeZa.Devices.Bkv.Model;
using PeldeZa.HexFormat;

namespace PeldeZa.Devices.Bkv
{
    /// <summary>
    /// Factory defaults of one version as Intel HEX records. The versions with factory records of
    /// their own override GetDefaultSetting; the base has none (V00) and gives the image that the
    /// version's serializer writes of its initializer's model.
    /// </summary>
    public class BkvDefaultSetting
    {
        private readonly BkvVersion _version;

        public BkvDefaultSetting() : this(BkvVersion.V00)
        {
        }

        public BkvDefaultSetting(BkvVersion version)
        {
            _version = version;
        }

        public virtual List<string> GetDefaultSetting()
        {
            var driver = BkvDriver.GetDriver(_version);
            return GetHexLines(driver.CreateSettingsSerializer().Serialize(driver.CreateSettingsInitializer().Init()));
        }

        /// <summary>
        /// Cuts an image into data records from address 0, with the end-of-file record.
        /// </summary>
        protected static List<string> GetHexLines(byte[] bytes)
        {
            var lines = new List<HexLine>();
            HexParser.Parse(ref lines, bytes, true);
            return lines.Select(l => l.ToString()).ToList();
        }
    }
}
