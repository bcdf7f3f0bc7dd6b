/*
 * Builds and parses APCI frames. Each frame is a start byte of 104, a length byte counting the
 * bytes after it, and four control bytes, followed by data in I-format frames. AnalyzePacket tells
 * whether a receive buffer holds exactly one frame, part of one, or more than one.
 * AnalyzePacketType then sorts a complete frame into I, S or U format, and the matching subclass
 * constructor reads that frame's fields back out of the bytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.IEC104
{
    public class ApciPacket : IPacket
    {
        byte[] packet;
        ApciPacketType Type { get; set; }
        public ApciPacket(byte[] data)
        {
            // Copies the buffer, so later changes by the caller don't alter the frame that
            // GetBytes returns.
            packet = (byte[])data.Clone();
        }
        public ApciPacket(ApciUFormatType type)
        {
            Type = ApciPacketType.SFormat;
            packet = new byte[6];
            packet[0] = 104;
            packet[1] = 4;
            // ORing with 3 sets both low control bits, which AnalyzePacketType reads as U format.
            packet[2] = Convert.ToByte((byte)type | 3);
            packet[3] = 0;
            packet[4] = 0;
            packet[5] = 0;
        }
        public ApciPacket(ushort Nr)
        {
            Type = ApciPacketType.SFormat;
            packet = new byte[6];
            packet[0] = 104;
            packet[1] = 4;
            packet[2] = 1;
            packet[3] = 0;
            // A sequence number is stored shifted left one bit across two bytes, low byte first.
            // Nr 200 becomes 400, so byte 4 is 144 and byte 5 is 1.
            packet[4] = Convert.ToByte(Nr << 1 & byte.MaxValue);
            packet[5] = Convert.ToByte(Nr >> 7 & byte.MaxValue);
        }
        public ApciPacket(ushort Ns, ushort Nr, byte[] data)
        {
            Type = ApciPacketType.IFormat;
            packet = new byte[6 + data.Length];
            packet[0] = 104;
            // The length counts the four control bytes plus the data. Data longer than 251 bytes
            // makes Convert.ToByte throw OverflowException.
            packet[1] = Convert.ToByte(4 + data.Length);
            packet[2] = Convert.ToByte(Ns << 1 & byte.MaxValue);
            packet[3] = Convert.ToByte(Ns >> 7 & byte.MaxValue);
            packet[4] = Convert.ToByte(Nr << 1 & byte.MaxValue);
            packet[5] = Convert.ToByte(Nr >> 7 & byte.MaxValue);
            data.CopyTo(packet, 6);
        }
        /// <summary>
        /// Only a buffer that is exactly one complete frame is classified. With length byte 4, bit
        /// 0 set and bit 1 clear gives S, both bits set gives U, and bit 0 clear gives Unknown. Any
        /// longer frame counts as I.
        /// </summary>
        public static ApciPacketType AnalyzePacketType(byte[] data)
        {
            PacketResult result = AnalyzePacket(data);
            if (result.result != AnalyzePacketResult.Full) return ApciPacketType.Unknown;

            if (data[0] == 104)
            {
                if (data[1] == 4)
                {
                    if ((data[2] & 1) == 1)
                    {
                        if (((data[2] >> 1) & 1) == 0)
                        {
                            return ApciPacketType.SFormat;
                        }
                        else return ApciPacketType.UFormat;
                    }
                }
                else if (data[1] > 4) return ApciPacketType.IFormat;
            }
            return ApciPacketType.Unknown;
        }
        public byte[] GetBytes() { return packet; }
        /// <summary>
        /// Returns the index of the first 104 at or after index, data.Length when there is none,
        /// and 0 for a null or empty buffer.
        /// </summary>
        public static int AnalyzeStartPacket(byte[] data, int index)
        {
            if (data == null) return 0;
            if (data.Length == 0) return 0;

            for (int i = index; i < data.Length; i++)
            {
                if (data[i] == 104) return i;
            }
            return data.Length;
        }
        /// <summary>
        /// The frame length is the length byte plus 2. Length byte 4 with 6 bytes is Full with 6.
        /// With 10 bytes it is Over with 6, so the caller can cut off the first frame. With 4 bytes
        /// it is Part.
        /// </summary>
        public static PacketResult AnalyzePacket(byte[] data)
        {
            if (data == null) return new PacketResult(AnalyzePacketResult.None, 0);
            if (data.Length == 0) return new PacketResult(AnalyzePacketResult.None, 0);
            if (data[0] != 104) return new PacketResult(AnalyzePacketResult.Fail, 0);
            if (data.Length < 6) return new PacketResult(AnalyzePacketResult.Part, (byte)data.Length);

            if (data[1] + 2 > 255) return new PacketResult(AnalyzePacketResult.Fail, 0);
            if (data[1] + 2 > data.Length) return new PacketResult(AnalyzePacketResult.Part, (byte)data.Length);
            if (data[1] + 2 < data.Length) return new PacketResult(AnalyzePacketResult.Over, (byte)(data[1] + 2));
            if (data[1] + 2 == data.Length) return new PacketResult(AnalyzePacketResult.Full, (byte)(data[1] + 2));
            return new PacketResult(AnalyzePacketResult.Fail, 0);
        }
    }
    public class ApciUPacket : ApciPacket
    {
        public ApciUFormatType type;
        public ApciUPacket(byte[] data) : base(data)
        {
            // Each set bit overwrites the previous result, so the highest of bits 2 to 7 decides.
            // With none set, type keeps its default.
            if ((data[2] & 4) == 4) type = ApciUFormatType.STARTDTact;
            if ((data[2] & 8) == 8) type = ApciUFormatType.STARTDTcon;
            if ((data[2] & 16) == 16) type = ApciUFormatType.STOPDTact;
            if ((data[2] & 32) == 32) type = ApciUFormatType.STOPDTcon;
            if ((data[2] & 64) == 64) type = ApciUFormatType.TESTFRact;
            if ((data[2] & 128) == 128) type = ApciUFormatType.TESTFRcon;
        }
    }
    public class ApciSPacket : ApciPacket
    {
        public ushort Nr;
        public ApciSPacket(byte[] data) : base(data)
        {
            // BitConverter reads bytes 4 and 5 in machine byte order, and the shift drops the low
            // bit. On a little-endian machine, bytes 144 and 1 give 400, so Nr is 200.
            Nr = Convert.ToUInt16(BitConverter.ToUInt16(data, 4) >> 1);
        }
    }
    public class ApciIPacket : ApciPacket
    {
        public ushort Ns;
        public ushort Nr;
        public byte[] Data;

        public ApciIPacket(byte[] data) : base(data)
        {
            Ns = Convert.ToUInt16(BitConverter.ToUInt16(data, 2) >> 1);
            Nr = Convert.ToUInt16(BitConverter.ToUInt16(data, 4) >> 1);
            // Data is everything after the six header bytes.
            Data = data.Skip(6).ToArray();
        }
    }
}
