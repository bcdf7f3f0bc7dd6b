/*
 * Builds outgoing frames and splits incoming ones. The building constructor writes the header 0x05
 * 0x64, a length byte, fixed bytes, the function code at offset 6, a command-specific body and a
 * two-byte CRC from EnkmStatic, and GetBytes returns that array. The parsing constructor and the
 * two static analyzers serve EnkmProtocol, which uses them to find a frame start, judge whether a
 * buffer holds a whole frame and decode it.
 */
using System;
using System.Linq;

namespace Connection.Protocols.EnkmProtocol
{
	public class EnkmPacket : IPacket
	{
		#region IPacket Members
		#region Constants

		private const byte HeaderByte1 = 0x05;
		private const byte HeaderByte2 = 0x64;

		#endregion

		#region Fields

		/// <summary>
		/// Only the building constructor sets this, so GetBytes on a parsed reply returns null.
		/// </summary>
		byte[] packet;

		#endregion

		#region Properties

		public bool error { get; set; }
		public byte function { get; set; }
		public byte[] data { get; set; }

		#endregion

		public EnkmPacket(byte _function, uint _serialNumber, uint _address, byte[] _data)
		{
			function = _function;
			data = _data == null ? new byte[] { } : (byte[])_data.Clone();
			// None, ReadSerialNumber, GetDiagnosticData and GetTestData get a 9-byte frame of
			// seven header bytes plus the CRC. GetLogData below needs at least one data byte,
			// because data[0] fills offset 7.
			if (function <= (byte)EnkmStatic.EnkmCommand.ReadSerialNumber || function == (byte)EnkmStatic.EnkmCommand.GetDiagnosticData ||
				function == (byte)EnkmStatic.EnkmCommand.GetTestData)
			{
				packet = new byte[9];
			}
			else
			{
				switch (function)
				{
					case (byte)EnkmStatic.EnkmCommand.WriteSettings:
						packet = new byte[17 + data.Length];
						break;
					case (byte)EnkmStatic.EnkmCommand.ReadSettings:
						packet = new byte[17];
						break;
					case (byte)EnkmStatic.EnkmCommand.WriteSerialNumber:
						packet = new byte[17];
						break;
					case (byte)EnkmStatic.EnkmCommand.GetLogData:
						packet = new byte[10];
						break;
					default:
						packet = new byte[13];
						break;
				}
			}
			packet[0] = HeaderByte1;
			packet[1] = HeaderByte2;
			packet[3] = 0x00;
			packet[4] = 0xFF; // Protocol version
			packet[5] = 0x00; // client to server
			packet[6] = function; // Function/Command code

			if (function > (byte)EnkmStatic.EnkmCommand.ReadSerialNumber && function != (byte)EnkmStatic.EnkmCommand.GetDiagnosticData &&
				function != (byte)EnkmStatic.EnkmCommand.GetLogData && function != (byte)EnkmStatic.EnkmCommand.GetTestData)
			{
				// The scrambled serial goes out low byte first, so sn = 0x12345678 puts 78 56 34
				// 12 at offsets 7 to 10. WriteSerialNumber later replaces these bytes with the raw
				// serial.
				uint sn = EnkmStatic.XOR_seriinik(_serialNumber);
				// Device external serial number //
				packet[7] = Convert.ToByte((sn) & 0xff);
				packet[8] = Convert.ToByte((sn & 0xff00) / 0x100);
				packet[9] = Convert.ToByte((sn & 0xff0000) / 0x10000);
				packet[10] = Convert.ToByte((sn & 0xff000000) / 0x1000000);
				if (function == (byte)EnkmStatic.EnkmCommand.WriteSettings || function == (byte)EnkmStatic.EnkmCommand.ReadSettings)
				{
					// Memory external address //
					packet[11] = Convert.ToByte((_address) & 0xff);
					packet[12] = Convert.ToByte((_address & 0xff00) / 0x100);
					packet[13] = Convert.ToByte((_address & 0xff0000) / 0x10000);
					packet[14] = Convert.ToByte((_address & 0xff000000) / 0x1000000);
				}
				else if (function == (byte)EnkmStatic.EnkmCommand.WriteSerialNumber)
				{
					// Device external serial number //
					packet[7] = Convert.ToByte((_serialNumber) & 0xff);
					packet[8] = Convert.ToByte((_serialNumber & 0xff00) / 0x100);
					packet[9] = Convert.ToByte((_serialNumber & 0xff0000) / 0x10000);
					packet[10] = Convert.ToByte((_serialNumber & 0xff000000) / 0x1000000);
					// Memory external address //
					packet[11] = Convert.ToByte((_address) & 0xff);
					packet[12] = Convert.ToByte((_address & 0xff00) / 0x100);
					packet[13] = Convert.ToByte((_address & 0xff0000) / 0x10000);
					packet[14] = Convert.ToByte((_address & 0xff000000) / 0x1000000);
				}
				for (int i = 0; i < (data == null ? 0 : data.Length); i++)
				{
					packet[15 + i] = data[i];
				}
			}
			if (function == (byte)EnkmStatic.EnkmCommand.GetLogData)
			{
				packet[7] = Convert.ToByte(data[0]);
			}

			// This byte must be set before the CRC, which covers it. A 9-byte frame stores 5, and
			// the byte cast limits frames to 259 bytes.
			packet[2] = (byte)(packet.Length - 4); // Packet length

			// On a little-endian host crc[1] is the CRC's high byte, so the checksum is stored
			// high byte first.
			byte[] crc = EnkmStatic.CRC(packet, 2, packet.Length - 2);
			packet[packet.Length - 2] = crc[1];
			packet[packet.Length - 1] = crc[0];
		}

		public EnkmPacket(byte[] pack)
		{
			if (pack == null)
			{
				return;
			}
			if (pack.Length < 9)
			{
				return;
			}
			// Error replies set bit 7 of byte 6, and the low seven bits are the function code.
			// Null or short input returns early, leaving data null and function 0.
			error = (pack[6] >> 7) == 1;
			function = (byte)(pack[6] & 0x7F);
			// A 12-byte frame yields 3 data bytes, offsets 7 to 9, with the two trailing CRC bytes
			// dropped.
			data = pack.Skip(7).Take(pack.Length - 9).ToArray();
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
			// Returns the first header pair at or after index. Reaching the last byte without a
			// match returns 0, so 0 also means no match, while data.Length comes back only when
			// index is already past the end.
			for (int i = index; i < data.Length; i++)
			{
				if (i + 1 >= data.Length)
				{
					return 0;
				}
				if (data[i] == HeaderByte1 && data[i + 1] == HeaderByte2)
				{
					return i;
				}
			}
			return data.Length;
		}

		public static PacketResult AnalyzePacket(byte[] data)
		{
			if (data == null)
			{
				return new PacketResult(AnalyzePacketResult.None);
			}
			if (data.Length == 0)
			{
				return new PacketResult(AnalyzePacketResult.None);
			}
			if (data.Length >= 2)
			{
				if (data[0] != HeaderByte1 && data[1] != HeaderByte2)
				{
					return new PacketResult(AnalyzePacketResult.Fail);
				}
			}
			if (data.Length < 3)
			{
				return new PacketResult(AnalyzePacketResult.Part, (byte)data.Length);
			}
			// A frame is data[2] + 4 bytes long. With data[2] = 5, a 7-byte buffer gives Part(7),
			// 9 bytes give Full(9) and 12 bytes give Over(9).
			if (data[2] + 4 > data.Length)
			{
				return new PacketResult(AnalyzePacketResult.Part, (byte)data.Length);
			}
			if (data[2] + 4 < data.Length)
			{
				return new PacketResult(AnalyzePacketResult.Over, data[2] + 4);
			}
			if (data[2] + 4 == data.Length)
			{
				return new PacketResult(AnalyzePacketResult.Full, data[2] + 4);
			}
			else
			{
				return new PacketResult(AnalyzePacketResult.Fail);
			}
		}

		public byte[] GetBytes()
		{
			return packet;
		}

		#endregion
	}
}
