using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Encs.Diagnostic
{
    /// <summary>
    /// The GT module's journal: the read bytes cut into LogPacket records (20 bytes each, fields in
    /// LogPacket's order, little-endian); a shorter tail is not a record.
    /// </summary>
    public class EncsGtLogData
    {
        public const int PacketLength = 20;

        public ObservableCollection<LogPacket> Packets { get; } = new ObservableCollection<LogPacket>();

        public void Parse(List<byte> data)
        {
            Packets.Clear();
            var bytes = data.ToArray();
            for (int offset = 0; offset + PacketLength <= bytes.Length; offset += PacketLength)
            {
                Packets.Add(new LogPacket
                {
                    StartConstant = BitConverter.ToUInt32(bytes, offset),
                    StartIndex = BitConverter.ToUInt16(bytes, offset + 4),
                    Length = BitConverter.ToUInt16(bytes, offset + 6),
                    Seconds = BitConverter.ToUInt32(bytes, offset + 8),
                    MiliSeconds = BitConverter.ToUInt16(bytes, offset + 12),
                    count_of_transmit_packet = bytes[offset + 14],
                    PppSessionCount = bytes[offset + 15],
                    tx = bytes[offset + 16],
                    rx = bytes[offset + 17],
                    len_in_kadr = BitConverter.ToUInt16(bytes, offset + 18),
                });
            }
        }
    }
}
