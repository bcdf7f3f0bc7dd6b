/*
 * Serializes and parses the 12-byte command header of the UDP boot protocol and the start packet.
 * BinaryWriter and BinaryReader are used, so fields are little-endian and in declaration order.
 * FillUdpBootCmd writes a header into an existing buffer, while the ToByteArray overloads return
 * new arrays. UdpBootCmd.Create appends a payload and two zero bytes that UdpTx later fills with
 * the CRC.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;

namespace UDPDeviceReset
{
    #region Расширения

    /// <summary>
    /// Методы расширения для работы с протоколом UDP
    /// </summary>
    public static class BootInterfaceEthExtensions
    {
        /// <summary>
        /// Заполнение буфера комманды протокола
        /// </summary>
        public static void FillUdpBootCmd(this byte[] tx, uint id, ushort cmd)
        {
            // A MemoryStream over an existing array cannot grow. Only the first 12 bytes are
            // overwritten, bytes after them keep their old contents, and an array shorter than 12
            // makes the write throw.
            using (var uDevice = new MemoryStream(tx))
            {
                using (var writer = new BinaryWriter(uDevice))
                {
                    writer.Write(BootDeviceEth.WorkId);
                    writer.Write(id);
                    // cmd_len is written as 0, so this only suits commands without a payload.
                    writer.Write((ushort) 0);
                    writer.Write(cmd);
                }
            }
        }

        /// <summary>
        /// Преобразование в массив байт
        /// </summary>
        public static byte[] ToByteArray(this UdpBootCmd cmd)
        {
            byte[] data;
            using (var ms = new MemoryStream())
            {
                using (var writer = new BinaryWriter(ms, Encoding.ASCII))
                {
                    writer.Write(cmd.work);
                    writer.Write(cmd.ID);
                    writer.Write(cmd.cmd_len);
                    writer.Write(cmd.cmd);
                    // ToArray is taken before disposal; the result is always 12 bytes.
                    data = ms.ToArray();
                }
            }
            return data;
        }

        /// <summary>
        /// Преобразование в команду
        /// </summary>
        public static UdpBootCmd ToUdpBootCmd(this byte[] arr)
        {
            // A short array gives an all-zero header, which UdpRx rejects because work is not
            // WorkId. Only the first 12 bytes are ever read.
            if (arr.Length < 12)
                return new UdpBootCmd();

            UdpBootCmd rxCmd;
            using (var ms = new MemoryStream(arr))
            {
                using (var reader = new BinaryReader(ms, Encoding.ASCII))
                {
                    rxCmd = new UdpBootCmd
                    {
                        work = reader.ReadUInt32(),
                        ID = reader.ReadUInt32(),
                        cmd_len = reader.ReadUInt16(),
                        cmd = reader.ReadUInt16()
                    };
                }
            }
            return rxCmd;
        }

        /// <summary>
        /// Преобразование в массив байт
        /// </summary>
        public static byte[] ToByteArray(this UdpBootStart data)
        {
            byte[] arr;
            using (var ms = new MemoryStream())
            {
                using (var writer = new BinaryWriter(ms, Encoding.ASCII))
                {
                    // The start packet puts boot first and then ID, serial and IP, an order
                    // different from the command header.
                    writer.Write(data.boot);
                    writer.Write(data.ID);
                    writer.Write(data.serial);
                    writer.Write(data.IP);
                    // Write(char[]) encodes through ASCII, so the 32 chars give 32 bytes and any
                    // non-ASCII char becomes '?'. The packet is 48 bytes in total.
                    writer.Write(data.password);
                    arr = ms.ToArray();
                }
            }
            return arr;
        }
    }

    #endregion

    /// <summary>
    /// Заголовок команды протокола
    /// </summary>
    public struct UdpBootCmd
    {
        /// <summary>
        /// Field order matches the wire order. With the default sequential layout, Marshal.SizeOf
        /// is 12, which BootDeviceEth uses as the header length.
        /// </summary>
        public uint work;
        public uint ID;
        public ushort cmd_len;
        public ushort cmd;

        /// <summary>
        /// Создание заголовка команды
        /// </summary>
        public static UdpBootCmd Create(uint id, ushort cmd, ushort cmdLen)
        {
            return new UdpBootCmd { work = BootDeviceEth.WorkId, ID = id, cmd_len = cmdLen, cmd = cmd };
        }

        /// <summary>
        /// Создание буфера команды с данными и местом под CRC
        /// </summary>
        public static byte[] Create(uint id, ushort cmd, byte[] data)
        {
            // For a 4-byte payload this gives a 12-byte header, the payload at offsets 12–15 and
            // two zero bytes at 16–17 for the CRC.
            var header = Create(id, cmd, (ushort)data.Length).ToByteArray();
            var buffer = new byte[header.Length + data.Length + 2];
            header.CopyTo(buffer, 0);
            data.CopyTo(buffer, header.Length);
            return buffer;
        }
    }
}
