/*
 * TPKT framing. Tpkt builds frames with version 3 and finds where a frame might begin in a
 * received buffer. TpktPdu serializes a four-byte header, version, a zero reserved byte and a
 * 16-bit total length, followed by the payload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Connection.Protocols.OSI.Transport
{
    public static class Tpkt
    {
        public static TpktPdu TpktPacket(List<byte> data)
        {
            return new TpktPdu(3, data);
        }

        public static int AnalyzeStartPacket(byte[] data, int index)
        {
            if (data == null)
            {
                return 0;
            }

            if (data.Length == 0)
            {
                return 0;
            }

            // Scanning starts at index and returns the first position holding 3; null or empty
            // input gives 0, and no match gives data.Length.
            for (int i = index; i < data.Length; i++)
            {
                if (data[i] == 3)
                {
                    return i;
                }
            }

            return data.Length;
        }
    }

    public class TpktPdu : IPacket
    {
        public byte Version { get; set; }
        public byte Reserved
        {
            get
            {
                return 0;
            }
        }
        public List<byte> Data { get; set; }

        public TpktPdu(byte version, List<byte> data)
        {
            Version = version;
            Data = data;
        }

        public byte[] GetBytes()
        {
            List<byte> bytes = new List<byte>();
            bytes.Add(Version);
            bytes.Add(Reserved);

            // The length counts the 4 header bytes too: 7 data bytes give 11, written as 0x00 0x0B
            // after reversal on little-endian hosts.
            UInt16 length = (UInt16)(Data.Count + 4);

            bytes.AddRange(BitConverter.GetBytes(length).Reverse());
            bytes.AddRange(Data);
            return bytes.ToArray();
        }
    }

    public class Transport
    {
        public Transport()
        { }
    }
}
