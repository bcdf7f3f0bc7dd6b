/*
 * Static helpers: a Modbus CRC-16 over the first bytes of an array, and AES-128 ECB encryption of
 * bytes under the MD5 hash of a password.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace PeldeZa.Encs.Common
{
	public static class CrcHelper
	{
		public static UInt16 ModbusCRC(byte[] bytes, Int32 length)
		{
			// Start at 0xFFFF; for each bit, shift right and XOR 0xA001 when the bit shifted out
			// was 1.
			UInt16 hcrc = 0xffff;
			for (int i = 0; i < length; i++)
			{
				hcrc = (UInt16)(hcrc ^ bytes[i]);
				for (int j = 0; j < 8; j++)
				{
					if ((hcrc & 1) == 1)
					{
						hcrc >>= 1;
						hcrc ^= 0xa001;
					}
					else
					{
						hcrc >>= 1;
					}
				}
			}
			return hcrc;
		}

		public static Byte[] Md5Crypt(Byte[] authKey, Int32 count, String password)
		{
			var md5 = MD5.Create();
			var keyPasswordMD5 = md5.ComputeHash(Encoding.Default.GetBytes(password));
			var outBuffer = new Byte[count];

			var aes = Aes.Create();
			aes.KeySize = 128;
			aes.BlockSize = 128;
			aes.Padding = PaddingMode.None;
			aes.Mode = CipherMode.ECB;

			var encryptor = aes.CreateEncryptor(keyPasswordMD5, null);

			// Padding is off, so count must be a multiple of 16.
			encryptor.TransformBlock(authKey, 0, count, outBuffer, 0);

			return outBuffer;
		}
	}
}
