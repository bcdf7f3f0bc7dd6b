/*
 * AES-128 encrypt and decrypt with the MD5 hash of the password as key and sixteen 0x5A bytes as
 * IV; both methods derive key, IV and mode alike, so they invert each other for an equal password
 * and count.
 */
using System;
using System.Text;
using System.Linq;
using System.Security.Cryptography;

namespace PeldeZa.Encs.Common
{
	public static class EncryptionHelper
	{
		public static Byte[] AesEncrypt(Byte[] data, Int32 count, String password)
		{
			var hash = MD5.Create();
			var keyPasswordMD5 = hash.ComputeHash(Encoding.Default.GetBytes(password));

			var initCrypt = Enumerable.Repeat((Byte)0x5A, 16).ToArray();

			var alg = Aes.Create();
			alg.KeySize = 128;
			alg.BlockSize = 128;
			alg.Padding = PaddingMode.None;
			// A count of 16 uses ECB, which ignores the IV; other counts use CBC and, because
			// padding is off, must be multiples of 16, e.g. 32.
			alg.Mode = count == 16 ? CipherMode.ECB : CipherMode.CBC;

			var enc = alg.CreateEncryptor(keyPasswordMD5, initCrypt);

			return enc.TransformFinalBlock(data, 0, count);
		}

		public static Byte[] AesDecrypt(Byte[] data, Int32 count, String password)
		{
			var hash = MD5.Create();
			var keyPasswordMD5 = hash.ComputeHash(Encoding.Default.GetBytes(password));

			var initCrypt = Enumerable.Repeat((Byte)0x5A, 16).ToArray();

			var alg = Aes.Create();
			alg.KeySize = 128;
			alg.BlockSize = 128;
			alg.Padding = PaddingMode.None;
			alg.Mode = count == 16 ? CipherMode.ECB : CipherMode.CBC;

			var enc = alg.CreateDecryptor(keyPasswordMD5, initCrypt);

			return enc.TransformFinalBlock(data, 0, count);
		}
	}
}
