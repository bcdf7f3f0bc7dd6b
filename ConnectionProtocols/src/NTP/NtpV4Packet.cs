/*
 * Models an NTP version 4 header as used in SNTP exchanges. It writes the header as the 48-byte
 * wire layout and parses one back, and description properties render each field as readable text.
 * Parse walks the fields in wire order: each Parse helper reads from the front of a local list and
 * replaces it with the remaining bytes, so the call order in Parse defines the layout. GetBytes
 * writes the fields in the same order. GetTime and SetTime convert between the 64-bit
 * seconds-and-fraction timestamps counted from 1900 and DateTime. Most descriptions return a fixed
 * text unless Mode is Server.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Connection.Protocols.NTP
{
    public class NtpV4Packet : NtpPacket
    {
        /// <summary>
        /// VN is fixed at V4 and Parse never reads the version bits, so a parsed packet always
        /// reports V4 whatever it carried.
        /// </summary>
        public override NtpVersion VN { get { return NtpVersion.V4; } }

        public enum LeapIndicator : byte
        {
            NoWarning = 0,
            LastMinuteHas61Seconds = 1,
            LastMinuteHas59Seconds = 2,
            AlarmCondition = 3
        }

        public LeapIndicator LI { get; set; }
        /// <summary>
        /// Only AlarmCondition gets an added note; every other value is shown as its enum name.
        /// </summary>
        public string LIDescription { get { return string.Format("{0}",
                        (LI == LeapIndicator.AlarmCondition) ? string.Format("{0} (clock not synchronized)", LI.ToString()) : LI.ToString()); } }

        public enum NtpMode : byte
        {
            Reserved = 0,
            SymmetricActive = 1,
            SymmetricPassive = 2,
            Client = 3,
            Server = 4,
            Broadcast = 5,
            ReservedForNtpControlMessage = 6,
            ReservedForPrivateUse = 7
        }
        public NtpMode Mode { get; set; }
        public string ModeDescription { get { return Mode.ToString(); } }

        public byte Stratum { get; set; }
        public string StratumDescription
        {
            get
            {
                // In server mode, 0 is kiss-o'-death, 1 is primary, 2 to 15 are secondary and 16
                // to 255 are Reserved.
                if (Mode == NtpMode.Server)
                {
                    if (Stratum == 0) return string.Format("Kiss-o'-death message");
                    else if (Stratum == 1) return string.Format("Primary reference (e.g., synchronized by radio clock)");
                    else if (Stratum >= 2 && Stratum <= 15) return string.Format("Secondary reference (synchronized by NTP or SNTP)");
                    else return string.Format("Reserved");
                }
                else return string.Format("Significant only in SNTP server messages");
            }
        }

        public byte Pool { get; set; }
        public string PoolDescription
        {
            get
            {
                if (Mode == NtpMode.Server)
                {
                    // Pool holds a power of two in seconds, so 6 gives "64 sec."; 0 is reported as
                    // Invalid instead of 1 second.
                    if (Pool == 0) return string.Format("Invalid");
                    else return string.Format("{0} sec.", Math.Pow(2, Pool));
                }
                else return string.Format("Significant only in SNTP server messages");
            }
        }

        public sbyte Precision { get; set; }
        public string PrecisionDescription
        {
            get
            {
                // Precision is a signed power of two in seconds, so -20 gives 2^-20 s, shown as
                // about 0.00095367 ms; the custom format keeps the decimals instead of switching
                // to exponent notation.
                if (Mode == NtpMode.Server) return string.Format("{0} ms", (Math.Pow(2, Precision) * 1000).ToString("0.#####################"));
                else return string.Format("Significant only in SNTP server messages");
            }
        }

        public float RootDelay { get; set; }
        public string RootDelayDescription
        {
            get
            {
                if (Mode == NtpMode.Server) return RootDelay.ToString();
                else return string.Format("Significant only in SNTP server messages");
            }
        }

        public float RootDispersion { get; set; }
        public string RootDispersionDescription
        {
            get
            {
                if (Mode == NtpMode.Server) return RootDispersion.ToString();
                else return string.Format("Significant only in SNTP server messages");
            }
        }

        public UInt32 ReferenceIdentifier { get; set; }
        public string ReferenceIdentifierDescription
        {
            get
            {
                if (Mode == NtpMode.Server)
                {
                    // GetBytes reverses the ToUInt32 done in ParseReferenceIdentifier, so these
                    // bytes are in the order they arrived on the wire.
                    var identifierBytes = BitConverter.GetBytes(ReferenceIdentifier).ToList();
                    // At stratum 0 or 1 the four bytes are an ASCII code padded with zero bytes;
                    // at any other stratum they are shown as four dotted decimal numbers.
                    if (Stratum == 0 || Stratum == 1)
                    {
                        var length = 0;
                        length = identifierBytes.Count;
                        // Walks back to the last non-zero byte, so "GPS" plus one zero byte trims
                        // to "GPS"; four zero bytes leave length 0 and an empty string.
                        for (; length > 0; length--)
                        {
                            if (identifierBytes[length - 1] != 0) break;
                        }
                        identifierBytes = identifierBytes.Take(length).ToList();
                        var idChar = Encoding.ASCII.GetString(identifierBytes.ToArray());
                        if (idChar == "LOCL") return "Uncalibrated local clock";
                        else if (idChar == "CESM") return "Calibrated Cesium clock";
                        else if (idChar == "RBDM") return "Calibrated Rubidium clock";
                        else if (idChar == "PPS") return "Calibrated quartz clock or other pulse - per - second source";
                        else if (idChar == "IRIG") return "Inter - Range Instrumentation Group";
                        else if (idChar == "ACTS") return "NIST telephone modem service";
                        else if (idChar == "USNO") return "USNO telephone modem service";
                        else if (idChar == "PTB") return "PTB (Germany)telephone modem service";
                        else if (idChar == "TDF") return "Allouis(France) Radio 164 kHz";
                        else if (idChar == "DCF") return "Mainflingen(Germany) Radio 77.5 kHz";
                        else if (idChar == "MSF") return "Rugby(UK) Radio 60 kHz";
                        else if (idChar == "WWV") return "Ft.Collins(US) Radio 2.5, 5, 10, 15, 20 MHz";
                        else if (idChar == "WWVB") return "Boulder(US) Radio 60 kHz";
                        else if (idChar == "WWVH") return "Kauai Hawaii(US) Radio 2.5, 5, 10, 15 MHz";
                        else if (idChar == "CHU") return "Ottawa(Canada) Radio 3330, 7335, 14670 kHz";
                        else if (idChar == "LORC") return "LORAN - C radionavigation system";
                        else if (idChar == "OMEG") return "OMEGA radionavigation system";
                        else if (idChar == "GPS") return "Global Positioning Service";
                    }
                    else return string.Format("{0}.{1}.{2}.{3}", identifierBytes[0], identifierBytes[1], identifierBytes[2], identifierBytes[3]);
                    // Reached when a stratum 0 or 1 code matches none of the names above.
                    return string.Format("Significant only in SNTP server messages");
                }
                else return string.Format("Significant only in SNTP server messages");
            }
        }

        public DateTime ReferenceTimestamp { get; set; }
        public string ReferenceTimestampDescription
        {
            get
            {
                if (Mode == NtpMode.Server) return ConvertTimeToString(ReferenceTimestamp);
                else return string.Format("Significant only in SNTP server messages");
            }
        }

        public DateTime OriginateTimestamp { get; set; }
        public string OriginateTimestampDescription
        {
            get
            {
                if (Mode == NtpMode.Server) return ConvertTimeToString(OriginateTimestamp);
                else return string.Format("Significant only in SNTP server messages");
            }
        }

        public DateTime ReceiveTimestamp { get; set; }
        public string ReceiveTimestampDescription
        {
            get
            {
                if (Mode == NtpMode.Server) return ConvertTimeToString(ReceiveTimestamp);
                else return string.Format("Significant only in SNTP server messages");
            }
        }

        public DateTime TransmitTimestamp { get; set; }
        public string TransmitTimestampDescription
        {
            // Unlike the other timestamps, the transmit time is described in every mode.
            get { return ConvertTimeToString(TransmitTimestamp); }
        }

        public UInt32 KeyIdentifier { get; set; }

        /// <summary>
        /// All four timestamps start at 1900-01-01 UTC, the NTP epoch, rather than DateTime's
        /// default.
        /// </summary>
        public NtpV4Packet() : base()
        {
            ReferenceTimestamp = new DateTime(1900, 1, 1, 0, 0, 0, 0, DateTimeKind.Utc);
            OriginateTimestamp = new DateTime(1900, 1, 1, 0, 0, 0, 0, DateTimeKind.Utc);
            ReceiveTimestamp = new DateTime(1900, 1, 1, 0, 0, 0, 0, DateTimeKind.Utc);
            TransmitTimestamp = new DateTime(1900, 1, 1, 0, 0, 0, 0, DateTimeKind.Utc);
        }

        /// <summary>
        /// Only LI and Mode are set; Stratum, Pool, Precision, the root values and the identifiers
        /// stay 0.
        /// </summary>
        public NtpV4Packet(LeapIndicator li, NtpMode mode) : this()
        {
            LI = li;
            Mode = mode;
        }

        public string ConvertTimeToString(DateTime timestamp)
        {
            // The default DateTime text, which depends on the current culture, has no
            // milliseconds, so they are appended padded to three digits, for example 7 ms as
            // ".007".
            return string.Format("{0}.{1}", timestamp, timestamp.Millisecond.ToString().PadLeft(3, '0'));
        }

        /// <summary>
        /// Reverses the order of the four low bytes of x and ignores any higher bits, so 0x11223344
        /// becomes 0x44332211; on a little-endian host this converts between BitConverter's order
        /// and the big-endian wire order.
        /// </summary>
        private UInt32 SwapEndianness(UInt64 x)
        {
            return (uint)(((x & 0x000000ff) << 24) +
                           ((x & 0x0000ff00) << 8) +
                           ((x & 0x00ff0000) >> 8) +
                           ((x & 0xff000000) >> 24));
        }

        private DateTime GetTime(List<byte> time)
        {
            // Bytes 0 to 3 hold whole seconds since 1900, and bytes 4 to 7 hold the fraction of a
            // second in units of 2^-32.
            UInt64 seconds = BitConverter.ToUInt32(time.ToArray(), 0);
            UInt64 seconds_fraction = BitConverter.ToUInt32(time.ToArray(), 4);

            seconds = SwapEndianness(seconds);
            seconds_fraction = SwapEndianness(seconds_fraction);

            // 2208988800 is the number of seconds from 1900 to 1970. Smaller values are taken as
            // the next 2^32-second era, so decoded times run from 1970 to 2106, and a raw zero
            // decodes into 2036, not 1900.
            if (seconds < 2208988800u)
            {
                seconds = seconds + 0x100000000u;
            }

            // The fraction is scaled to milliseconds with truncation, so 0x80000000 gives 500 ms.
            var time_in_milliseconds = seconds * 1000 + seconds_fraction * 1000 / 0x100000000u;

            return (new DateTime(1900, 1, 1, 0, 0, 0, 0, DateTimeKind.Utc)).AddMilliseconds((long)(time_in_milliseconds));
        }

        private List<byte> SetTime(DateTime time)
        {
            List<byte> result = new List<byte>();

            var time_ntp = time.Subtract(new DateTime(1900, 1, 1, 0, 0, 0, 0, DateTimeKind.Utc));
            UInt32 seconds = (UInt32)(time_ntp.TotalMilliseconds / 1000);
            // Only the millisecond remainder is scaled to 2^-32 units, so 500 ms gives 0x80000000.
            UInt32 seconds_fraction = (UInt32)(time_ntp.TotalMilliseconds % 1000 * 0x100000000u / 1000);

            seconds = SwapEndianness(seconds);
            seconds_fraction = SwapEndianness(seconds_fraction);

            result.AddRange(BitConverter.GetBytes(seconds));
            result.AddRange(BitConverter.GetBytes(seconds_fraction));

            return result;
        }

        private byte GetByteLI()
        {
            return (byte)(((byte)LI & 0x03) << 6);
        }

        private byte GetByteVN()
        {
            return (byte)(((byte)VN & 0x07) << 3);
        }

        private byte GetByteMode()
        {
            return (byte)(((byte)Mode & 0x07) << 0);
        }

        private List<byte> GetBytesFlags()
        {
            // LI sits in bits 7-6, the version in bits 5-3 and Mode in bits 2-0; the fields do not
            // overlap, so adding them combines them like OR, and LI NoWarning, V4 and Client give
            // 0x00 + 0x20 + 0x03 = 0x23.
            var flags = GetByteLI();
            flags = flags += GetByteVN();
            flags = flags += GetByteMode();

            return new List<byte>() { flags };
        }

        private List<byte> GetBytesStratum()
        {
            return new List<byte>() { Stratum };
        }

        private List<byte> GetBytesPool()
        {
            return new List<byte>() { Pool };
        }

        private List<byte> GetBytesPrecision()
        {
            // The cast keeps the two's-complement bits, so -20 is written as 0xEC;
            // ParsePrecision's cast turns it back.
            return new List<byte>() { (byte)Precision };
        }

        private List<byte> GetBytesRootDelay()
        {
            // 16.16 fixed point, most significant byte first, as ParseRootDelay reads it.
            return GetBytesFixedPoint(RootDelay);
        }

        private List<byte> GetBytesRootDispersion()
        {
            return GetBytesFixedPoint(RootDispersion);
        }

        private static List<byte> GetBytesFixedPoint(float value)
        {
            // Scaling by 65536 drops anything finer than 1/65536, so 0.5 becomes 32768 and is
            // written as 00 00 80 00.
            uint v = (uint)(value * 65536.0);
            return new List<byte>() { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };
        }

        private List<byte> GetBytesReferenceIdentifier()
        {
            // Uses host byte order, the same as ParseReferenceIdentifier, so a parsed identifier
            // is written back with its bytes unchanged.
            return BitConverter.GetBytes(ReferenceIdentifier).ToList();
        }

        private List<byte> GetBytesReferenceTimestamp()
        {
            // The reference, originate and receive timestamps are always written as eight zero
            // bytes, whatever the properties hold.
            return new List<byte>() { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        }

        private List<byte> GetBytesOriginateTimestamp()
        {
            return new List<byte>() { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        }

        private List<byte> GetBytesReceiveTimestamp()
        {
            return new List<byte>() { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        }

        private List<byte> GetBytesTransmitTimestamp()
        {
            // Stamps the current UTC time at the moment GetBytes runs; the TransmitTimestamp
            // property is not used here.
            return SetTime(DateTime.UtcNow);
        }

        public List<byte> GetBytes()
        {
            // The order must match Parse: four single bytes, three 4-byte fields and four 8-byte
            // timestamps make 48 bytes.
            List<byte> result = new List<byte>();
            result.AddRange(GetBytesFlags());
            result.AddRange(GetBytesStratum());
            result.AddRange(GetBytesPool());
            result.AddRange(GetBytesPrecision());
            result.AddRange(GetBytesRootDelay());
            result.AddRange(GetBytesRootDispersion());
            result.AddRange(GetBytesReferenceIdentifier());
            result.AddRange(GetBytesReferenceTimestamp());
            result.AddRange(GetBytesOriginateTimestamp());
            result.AddRange(GetBytesReceiveTimestamp());
            result.AddRange(GetBytesTransmitTimestamp());
            return result;
        }

        private void ParseLI(byte data)
        {
            // Only the top two bits are kept; ParseMode reads the low three from the same byte,
            // and the version bits in between are skipped.
            LI = (LeapIndicator)((byte)((data >> 6) & 0x03));
        }

        private void ParseMode(byte data)
        {
            Mode = (NtpMode)((byte)((data >> 0) & 0x07));
        }

        private void ParseFlags(ref List<byte> data)
        {
            ParseLI(data[0]);
            ParseMode(data[0]);
            // Skip builds a new list, and each helper reassigns its reference to the rest, so the
            // next helper always starts at index 0.
            data = data.Skip(1).ToList();
        }

        private void ParseStratum(ref List<byte> data)
        {
            Stratum = data[0];
            data = data.Skip(1).ToList();
        }

        private void ParsePool(ref List<byte> data)
        {
            Pool = data[0];
            data = data.Skip(1).ToList();
        }

        private void ParsePrecision(ref List<byte> data)
        {
            // Reinterprets the byte as signed, so 0xEC becomes -20.
            Precision = (sbyte)data[0];
            data = data.Skip(1).ToList();
        }

        private void ParseRootDelay(ref List<byte> data)
        {
            // Reads a big-endian 16.16 value, so 00 01 80 00 is 98304 / 65536 = 1.5.
            RootDelay = (float)((((uint)data[0] << 24) | ((uint)data[1] << 16) | ((uint)data[2] << 8) | data[3]) / 65536.0);
            data = data.Skip(4).ToList();
        }

        private void ParseRootDispersion(ref List<byte> data)
        {
            RootDispersion = (float)((((uint)data[0] << 24) | ((uint)data[1] << 16) | ((uint)data[2] << 8) | data[3]) / 65536.0);
            data = data.Skip(4).ToList();
        }

        private void ParseReferenceIdentifier(ref List<byte> data)
        {
            // The raw host-order value is kept so ReferenceIdentifierDescription can recover the
            // original bytes.
            ReferenceIdentifier = BitConverter.ToUInt32(data.ToArray(), 0);
            data = data.Skip(4).ToList();
        }

        private void ParseReferenceTimestamp(ref List<byte> data)
        {
            // Take(8) hands GetTime just this timestamp's bytes; if fewer than eight remain,
            // reading the fraction in GetTime throws.
            ReferenceTimestamp = GetTime(data.Take(8).ToList());
            data = data.Skip(8).ToList();
        }

        private void ParseOriginateTimestamp(ref List<byte> data)
        {
            OriginateTimestamp = GetTime(data.Take(8).ToList());
            data = data.Skip(8).ToList();
        }

        private void ParseReceiveTimestamp(ref List<byte> data)
        {
            ReceiveTimestamp = GetTime(data.Take(8).ToList());
            data = data.Skip(8).ToList();
        }

        private void ParseTransmitTimestamp(ref List<byte> data)
        {
            TransmitTimestamp = GetTime(data.Take(8).ToList());
            data = data.Skip(8).ToList();
        }

        /// <summary>
        /// Needs at least 48 bytes, and any bytes after them are ignored. With shorter input an
        /// indexer or BitConverter throws partway, and the fields parsed before that point keep
        /// their new values. The caller's list is left unchanged, because data is a by-value
        /// parameter and each step builds a new list.
        /// </summary>
        public void Parse(List<byte> data)
        {
            ParseFlags(ref data);
            ParseStratum(ref data);
            ParsePool(ref data);
            ParsePrecision(ref data);
            ParseRootDelay(ref data);
            ParseRootDispersion(ref data);
            ParseReferenceIdentifier(ref data);
            ParseReferenceTimestamp(ref data);
            ParseOriginateTimestamp(ref data);
            ParseReceiveTimestamp(ref data);
            ParseTransmitTimestamp(ref data);
        }
    }
}
