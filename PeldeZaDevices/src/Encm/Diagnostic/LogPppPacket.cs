/*
 * Parses one logged PPP record from raw bytes into header fields and a payload, then formats it as
 * one text line. The constructor fills every field. The start constant chooses how the payload is
 * read. Time, DataString and Description are computed on each read from the stored fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Encm.Diagnostic
{
    public class LogPppPacket
    {
        public uint StartConstant
        {
            get;set;
        }
        public ushort StartIndex
        {
            get; set;
        }
        public uint Number
        {
            get; set;
        }
        public int TotalLength
        {
            get; set;
        }
        public string Time
        {
            get
            {
                // Seconds counts from the Unix epoch and MiliSeconds is added on top. For example,
                // Seconds=60 and MiliSeconds=500 give 1970-01-01 00:01:00.5, formatted in the
                // current culture.
                DateTime data = new DateTime(1970, 1, 1);
                return string.Format("{0}", data.AddSeconds(Seconds).AddMilliseconds(MiliSeconds));
            }
            
        }
        public uint Seconds
        {
            get;set;
        }
        public uint MiliSeconds
        {
            get;set;
        }
        public bool Direction
        {
            get;set;
        }
        public uint PppSessionIndex
        {
            get;set;
        }
        public uint Length
        {
            get;set;
        }
        public List <byte> Data
        {
            get;set;
        }
        public string DataString
        {
            get
            {
                string returnValue = "";
                foreach (byte byteData in Data)
                {
                    // Each byte becomes two uppercase hex digits and a space, so the bytes 0x0A
                    // and 0xFF give "0A FF ".
                    returnValue += Convert.ToString(byteData, 16).PadLeft(2, '0').ToUpper() + " ";
                }
                return returnValue;
            }
        }

        public string Description
        {
            get
            {
                string Dir = "";
                if (Direction)
                    Dir = " -> ";
                else
                    Dir = " <- ";
                return string.Format("{0} {1} {2} {3} {4} {5}",
                    Convert.ToString(Number).PadLeft(3, '0'),
                    Time,
                    Dir,
                    Convert.ToString(PppSessionIndex).PadLeft(3, '0'),
                    Convert.ToString(Length).PadLeft(3, '0'),
                    DataString);
            }
            
        }
        public LogPppPacket(List<byte> list)
        {
            Data = new List<byte>();
            // The header uses bytes 0–15 in the machine's byte order, so the list needs at least
            // 16 bytes or BitConverter throws.
            StartConstant = BitConverter.ToUInt32(list.ToArray(), 0);
            StartIndex = BitConverter.ToUInt16(list.ToArray(), 4);
            TotalLength = BitConverter.ToUInt16(list.ToArray(), 6);
            Seconds = BitConverter.ToUInt32(list.ToArray(), 8);
            MiliSeconds = BitConverter.ToUInt16(list.ToArray(), 12);
            Number = (list[14]);
            // The low six bits of byte 15 hold the session index and bit 0x40 the direction. For
            // example, 0x45 gives session 5 with direction true.
            PppSessionIndex = (uint)(list[15]&0x3F);
            Direction = Convert.ToBoolean(list[15]&0x40);
            if(StartConstant==0x55AA669A)
            {
                // The payload starts at offset 20, after the two bytes that follow this length.
                Length = BitConverter.ToUInt16(list.ToArray(), 16);
                for(int i=0;i<Length;i++)
                {
                    Data.Add(list[20 + i]);
                }
            }
            if (StartConstant == 0x55AA6699)
            {
                // This record type has no length field, so Length stays 0. Bytes are copied from
                // offset 16 until the next four bytes form either start constant or the list ends.
                for (int i = 0; 16 + i < list.Count; i++)
                {
                    if (16 + i + 4 <= list.Count)
                    {
                        uint nextValue = BitConverter.ToUInt32(list.ToArray(), 16 + i);
                        if (nextValue == 0x55AA669A || nextValue == 0x55AA6699)
                            return;
                    }
                    Data.Add(list[16 + i]);
                }
            }
        }
    }
}
