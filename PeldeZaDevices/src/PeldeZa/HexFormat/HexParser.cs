using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using PeldeZa.Properties;

namespace PeldeZa.HexFormat
{
    /// <summary>
    /// Intel HEX text and bytes to records and back. The Parse methods that read text return an
    /// error text, empty when all went well.
    /// </summary>
    public static class HexParser
    {
        /// <summary>
        /// Records carry at most this many data bytes when bytes are cut into records.
        /// </summary>
        public const int DataLength = 16;

        /// <summary>
        /// Reads one ":LLAAAATT[DD...]CC" record; the checksum must make the record sum to zero.
        /// </summary>
        public static string Parse(ref HexLine line, string text)
        {
            text = text?.Trim();
            if (string.IsNullOrEmpty(text))
                return Localization.EmtyStringInHexFile;

            if (text[0] != ':' || text.Length < 11 || (text.Length - 1) % 2 != 0)
                return $"{Localization.InvalidHexRecord}: {text}";

            var bytes = new byte[(text.Length - 1) / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                if (!byte.TryParse(text.Substring(1 + i * 2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out bytes[i]))
                    return $"{Localization.InvalidHexRecord}: {text}";
            }

            int count = bytes[0];
            if (bytes.Length != count + 5 || HexLine.GetCheckSum(bytes, 0, bytes.Length - 1) != bytes[bytes.Length - 1])
                return $"{Localization.InvalidHexRecord}: {text}";

            line = new HexLine((ushort)((bytes[1] << 8) | bytes[2]), (RecordType)bytes[3]);
            line.SetData(bytes, 4, count);
            return string.Empty;
        }

        /// <summary>
        /// Reads the lines of a HEX file into records; empty lines are skipped and reading stops at
        /// the first bad record or at the end-of-file record.
        /// </summary>
        public static string Parse(ref List<HexLine> lines, IEnumerable<string> text)
        {
            lines = new List<HexLine>();
            foreach (var str in text ?? Enumerable.Empty<string>())
            {
                if (string.IsNullOrWhiteSpace(str))
                    continue;

                var line = new HexLine();
                var error = Parse(ref line, str);
                if (!string.IsNullOrEmpty(error))
                    return error;

                lines.Add(line);
                if (line.Type == RecordType.EndOfFile)
                    break;
            }

            return string.Empty;
        }

        /// <summary>
        /// Cuts bytes into data records from address 0, with an extended linear address record
        /// before each 64 KB page; endOfFile adds the end-of-file record.
        /// </summary>
        public static void Parse(ref List<HexLine> lines, byte[] bytes, bool endOfFile)
        {
            lines = new List<HexLine>();
            for (int offset = 0; offset < bytes.Length; offset += DataLength)
            {
                if (offset % 0x10000 == 0)
                {
                    var page = (ushort)(offset >> 16);
                    lines.Add(new HexLine(0, RecordType.ExtendedLinearAddress, new[] { (byte)(page >> 8), (byte)page }));
                }

                var line = new HexLine((ushort)(offset & 0xFFFF), RecordType.Data);
                line.SetData(bytes, offset, Math.Min(DataLength, bytes.Length - offset));
                lines.Add(line);
            }

            if (endOfFile)
                lines.Add(new HexLine(0, RecordType.EndOfFile));
        }
    }
}
