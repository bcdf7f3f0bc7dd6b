using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace PeldeZa.MhxFormat
{
    /// <summary>
    /// One Motorola S-record ("S" type, count, address, data, checksum), kept as its text since the
    /// controllers send the text.
    /// </summary>
    public class MhxLine
    {
        public RecordType Type { get; }
        public uint Address { get; }
        public byte[] Data { get; }
        private readonly string _text;

        /// <summary>
        /// S1/S9 have 2 address bytes, S2/S8 3, S3/S7 4; S0/S5 carry 2.
        /// </summary>
        public MhxLine(string text)
        {
            _text = text.Trim();
            if (_text.Length < 4 || _text[0] != 'S' || !char.IsDigit(_text[1]))
                throw new FormatException(text);

            Type = (RecordType)(_text[1] - '0');
            var bytes = Enumerable.Range(0, (_text.Length - 2) / 2)
                .Select(i => byte.Parse(_text.Substring(2 + i * 2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture))
                .ToArray();
            if (bytes.Length != bytes[0] + 1)
                throw new FormatException(text);

            int addressLength = Type == RecordType.S2 || Type == RecordType.S8 ? 3 : Type == RecordType.S3 || Type == RecordType.S7 ? 4 : 2;
            Address = bytes.Skip(1).Take(addressLength).Aggregate(0u, (a, b) => (a << 8) | b);
            Data = bytes.Skip(1 + addressLength).Take(bytes.Length - 2 - addressLength).ToArray();
        }

        public override string ToString() => _text;
    }

    /// <summary>
    /// A firmware file in S-records, as the controllers flash it.
    /// </summary>
    public class MhxFile
    {
        public List<MhxLine> hexLines { get; } = new List<MhxLine>();

        /// <summary>
        /// The first and last lines of the file (header and termination records), which the
        /// controllers check against the unit.
        /// </summary>
        public string firstString { get; }
        public string lastString { get; }

        public MhxFile(IEnumerable<string> lines)
        {
            var text = lines.Where(l => !string.IsNullOrWhiteSpace(l)).Select(l => l.Trim()).ToList();
            hexLines.AddRange(text.Select(l => new MhxLine(l)));
            firstString = text.FirstOrDefault() ?? string.Empty;
            lastString = text.LastOrDefault() ?? string.Empty;
        }

        public MhxFile(string fileName) : this(File.ReadAllLines(fileName))
        {
        }
    }
}
