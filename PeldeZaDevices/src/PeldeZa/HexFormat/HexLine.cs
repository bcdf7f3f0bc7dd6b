using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PeldeZa.HexFormat
{
    public class HexLine
    {
       
        /// <summary>
        /// Null Data counts as zero bytes, so a record built with the parameterless constructor
        /// still serializes without copying any data.
        /// </summary>
        public Byte ByteCount { get { return (byte)(Data != null ? Data.Length : 0); }}
        public UInt16 Address { get; set; }
        public RecordType Type { get; set; }
        public Byte[] Data { get; set; }      
        public void SetData(byte[] source, int startIndex, int length)
        {
            Data = new byte[length];
            Array.Copy(source, startIndex, Data, 0, length);
        }
        /// <summary>
        /// Sums the bytes modulo 256, then negates the sum as two's complement, so all record bytes
        /// plus the checksum add to zero modulo 256; for example, bytes 03 01 00 sum to 0x04,
        /// giving 0xFC.
        /// </summary>
        public static Byte GetCheckSum(Byte[] bytes, Int32 startIndex, Int32 count)
        {
            Byte cs = 0;
            for (int i = startIndex; i < startIndex + count; ++i)
                cs = (byte)(((cs + bytes[i]) & 0xFF));
            cs = (byte)((~cs + 1));
            return cs;
        }
        
        public byte[] GetBytes()
        {
            // Five bytes surround the data: one count byte, two address bytes, one type byte and
            // one trailing checksum byte.
            Byte[] bytes = new byte[ByteCount + 5];
            int j = 0;
            bytes[j++] = ByteCount;
            Byte[] arr = BitConverter.GetBytes(Address);
            // The address goes high byte first, so BitConverter's little-endian output is reversed
            // on such hosts.
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(arr);
            }
            arr.CopyTo(bytes, j);
            j += arr.Length;
            bytes[j++] = (byte)Type;
            if (ByteCount > 0)
            {
                Data.CopyTo(bytes, j);
                j += ByteCount;
            }
            // The checksum covers every byte written before it.
            bytes[j++] = HexLine.GetCheckSum(bytes, 0, j);
            return bytes;
        }
        public override string ToString()
        {
            Byte[] bytes = GetBytes();
            StringBuilder sb = new StringBuilder();
            sb.Append(':');
            foreach (Byte b in bytes)
            {
                // Each byte becomes two uppercase hex digits after the leading colon.
                sb.AppendFormat("{0:X2}", b);
            }
            return sb.ToString();
        }
        public HexLine()
        {

        }
        public HexLine(ushort address, RecordType command)
        {
            this.Address = address;
            this.Type = command;
            this.Data = new Byte[0];

        }
        /// <summary>
        /// The caller's array is stored as given, whereas SetData copies into a new array.
        /// </summary>
        public HexLine(ushort address, RecordType command,Byte[] data)
        {
            this.Address = address;
            this.Type = command;
            this.Data = data;
        }

        
       
    }
}
