using System.Collections.Generic;
using System.Linq;
using PeldeZa.Devices;

namespace PeldeZa.HexFormat
{
    /// <summary>
    /// A settings image in Intel HEX records. Its bytes start with the DeviceInfo head (version
    /// and date) that tells which driver reads it.
    /// </summary>
    public class HexFile
    {
        /// <summary>
        /// A field, since the parsers fill it by ref.
        /// </summary>
        public List<HexLine> hexLines = new List<HexLine>();

        public string Error { get; private set; } = string.Empty;

        public HexFile()
        {
        }

        public HexFile(IEnumerable<string> lines)
        {
            Error = HexParser.Parse(ref hexLines, lines);
        }

        /// <summary>
        /// The data records laid out at their addresses (segment and linear address records
        /// applied); gaps are 0xFF, as in erased flash.
        /// </summary>
        public byte[] GetBytes()
        {
            var bytes = new List<byte>();
            int baseAddress = 0;
            foreach (var line in hexLines)
            {
                switch (line.Type)
                {
                    case RecordType.ExtendedLinearAddress:
                        baseAddress = ((line.Data[0] << 8) | line.Data[1]) << 16;
                        break;
                    case RecordType.ExtendedSegmentAddress:
                        baseAddress = ((line.Data[0] << 8) | line.Data[1]) << 4;
                        break;
                    case RecordType.Data:
                        int address = baseAddress + line.Address;
                        if (bytes.Count < address)
                            bytes.AddRange(Enumerable.Repeat((byte)0xFF, address - bytes.Count));
                        for (int i = 0; i < line.Data.Length; i++)
                        {
                            if (address + i < bytes.Count)
                                bytes[address + i] = line.Data[i];
                            else
                                bytes.Add(line.Data[i]);
                        }
                        break;
                }
            }

            return bytes.ToArray();
        }

        /// <summary>
        /// The head of the image: firmware version (4 bytes) and date (4 bytes).
        /// </summary>
        public DeviceInfo GetDeviceInfo()
        {
            var bytes = GetBytes();
            return new DeviceInfo(new DeviceVersion(bytes), new DeviceDate(bytes.Skip(4).ToArray()));
        }
    }
}
