using System.Collections.Generic;
using System.Linq;
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.HexFormat;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    /// <summary>
    /// Default configuration of a version as Intel HEX lines. Only version 2 ships its image;
    /// versions 3 to 16, which have an initializer (their layouts add sections, such as the
    /// channels' link tuning, the groups' TI channels, the reserve addressing or the coefficients,
    /// that the model of the version before lacks), write their initializer's model; each later
    /// version's default is the image of the version before it, read with that version's
    /// serializer and written with its own (a version's layout follows its predecessor's), under
    /// its own version number.
    /// </summary>
    public abstract class Encs3mV2DefaultSetting
    {
        public abstract List<string> GetDefaultSetting();

        /// <summary>
        /// The predecessor's default carried over to this version's layout.
        /// </summary>
        protected static List<string> FromPrevious(Encs3mV2DefaultSetting previous, Encs3mV2BinarySerializer previousSerializer, Encs3mV2BinarySerializer serializer, Encs3mV2Version version)
        {
            var hexFile = new HexFile();
            HexParser.Parse(ref hexFile.hexLines, previous.GetDefaultSetting());
            var model = previousSerializer.Deserialize(hexFile.GetBytes());
            if (model.deviceInfo?.version != null)
            {
                model.deviceInfo.version.ver_proshivka = (uint)version;
            }
            return ToHexLines(serializer.Serialize(model));
        }

        /// <summary>
        /// The version's own initializer model written with its serializer, under its version.
        /// </summary>
        protected static List<string> FromInitializer(Encs3mV2Initializer initializer, Encs3mV2BinarySerializer serializer, Encs3mV2Version version)
        {
            var model = initializer.Init();
            model.deviceInfo.version.ver_proshivka = (uint)version;
            return ToHexLines(serializer.Serialize(model));
        }

        /// <summary>
        /// The image as Intel HEX records: 64 KB pages, data records, end of file.
        /// </summary>
        protected static List<string> ToHexLines(byte[] image)
        {
            var lines = new List<HexLine>();
            HexParser.Parse(ref lines, image, true);
            return lines.Select(l => l.ToString()).ToList();
        }

        protected static Encs3mV2BinarySerializer V2(Encs3mV2Version version)
        {
            return Encs3mV2Driver.CreateSerializer(version);
        }

        protected static Encs3mV2BinarySerializer V3(Encs3mV2Version version)
        {
            return Encs3mV3Driver.CreateSerializer(version);
        }
    }
}
