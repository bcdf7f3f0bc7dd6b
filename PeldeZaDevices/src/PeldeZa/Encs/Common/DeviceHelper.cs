/*
 * Provides two static helpers: a 16-bit additive checksum and the fixed list of user names.
 */
using System;
using System.Collections.Generic;

namespace PeldeZa.Encs.Common
{
    /// <summary>
    /// DeviceHelper
    /// </summary>
    public class DeviceHelper
    {
        /// <summary>
        /// CRC byte[]
        /// </summary>
        /// <param name="bytes">byte[]</param>
        /// <returns>ushort</returns>
        public static ushort CalcCRC(byte[] bytes)
        {
            // Adds up the bytes and keeps only the low 16 bits. For example, 0xFF, 0xFF and 0x02
            // sum to 512, which is returned as is, while a sum of 65536 returns 0.
            UInt32 crc = 0;
            for (int i = 0; i < bytes.Length; i++)
            {
                crc = crc + bytes[i];
            }

            return (ushort)crc;
        }

        public static List<string> GetUsersList()
        {
            // A name's position is its user number: 0 is Admin, and 1 to 9 are User-1 to User-9.
            return new List<string> { "Admin", "User-1", "User-2", "User-3", "User-4", "User-5", "User-6", "User-7", "User-8", "User-9" };
        }
    }
}
