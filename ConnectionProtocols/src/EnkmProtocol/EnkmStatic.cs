/*
 * Supplies the checksum and serial scrambling routines used when building frames, plus the command
 * code enum. CRC and crc_ft3 both run a table-driven 16-bit CRC over crctable_ft3: each starts at
 * zero, XORs each byte with the high CRC byte and shifts, and crc_ft3 byte-swaps its result.
 * EnkmPacket calls CRC and XOR_seriinik on every frame it builds, while flash_CRC sums bytes as
 * 16-bit words and complements the total.
 */
using Connection.Properties;
using EnsCommon;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Connection.Protocols.EnkmProtocol {
    public static class EnkmStatic {

        /// <summary>
        /// Calculate CRC
        /// </summary>
        /// <param name="buffer">Buffer</param>
        /// <param name="startIndex">Start index</param>
	    /// <param name="length">Length</param>
		public static byte[] CRC(byte[] buffer, int startIndex, int length)
        {
			ushort uchCRCHi = 0;
			// A length of 0 or 1 skips the loop and returns two zero bytes. The loop runs while
			// index < length, so length acts as an end index, not a count.
			if (length > 1)
			{
				for (int index = startIndex; index < length; index++)
				{
					// Because >> binds tighter than ^, the index is the high CRC byte XOR the data
					// byte, always 0 to 255; the ushort <<= then drops the old high byte.
					byte uIndex = Convert.ToByte(uchCRCHi >> 8 ^ buffer[index]);
					uchCRCHi <<= 8;
					uchCRCHi ^= crctable_ft3[uIndex];
				}
			}
			return BitConverter.GetBytes(uchCRCHi);
		}

		public static uint XOR_seriinik(uint word)
        {
			uint krd = word;
			// These five steps reverse the bit order of word by swapping adjacent bits, then
			// pairs, nibbles, bytes and halves, so 0x00000001 becomes 0x80000000.
			krd = ((krd & 0x55555555) << 1) | ((krd & 0xAAAAAAAA) >> 1);
			krd = ((krd & 0x33333333) << 2) | ((krd & 0xCCCCCCCC) >> 2);
			krd = ((krd & 0x0F0F0F0F) << 4) | ((krd & 0xF0F0F0F0) >> 4);
			krd = ((krd & 0x00FF00FF) << 8) | ((krd & 0xFF00FF00) >> 8);
			krd = ((krd & 0x0000FFFF) << 16) | ((krd & 0xFFFF0000) >> 16);
			uint k1 = 0x479642FA;
			uint kroz = 0x0;
			// Each of the 32 rounds adds word times k1, subtracts the reversed value times the
			// complement of k1, and shifts both left. The products wrap modulo 2^32 under C#'s
			// default unchecked arithmetic, and in the last round only bit 0 of each input still
			// contributes.
			for (int par = 0; par < 32; par++)
			{
				kroz = kroz + (word * k1);
				kroz = kroz - (krd * (k1 ^ Convert.ToUInt32(0xFFFFFFFF)));
				word = word << 1;
				krd = krd << 1;
			}
			return kroz;
        }

		#region Additional checksums

		/// <summary>
		/// Function to calculate the CRC code using a lookup table
		/// </summary>
		public static ushort crc_ft3(byte[] Data, byte DataLen)
        {
			ushort uchCRCHi = 0;

			if (DataLen > 1)
			{
				// The loop skips two leading and two trailing bytes of a DataLen-byte frame.
				// Because DataLen is a byte, frames over 255 bytes cannot be passed.
				for (int i = 2; i < DataLen - 2; i++)
				{
					byte uIndex = Convert.ToByte((uchCRCHi >> 8) ^ Data[i]);
					uchCRCHi <<= 8;
					uchCRCHi ^= crctable_ft3[uIndex];
				}
			}

			// Swaps the two bytes of the result, so 0x1234 becomes 0x3412.
			return Convert.ToUInt16((((uchCRCHi >> 8) & 0xffff)) | ((uchCRCHi << 8) & 0xffff));
		}

		public static uint flash_CRC(List<byte> bin)
        {
            int[] BINARY;
			uint result = 0;
			int i = 0;
			BINARY = new int[bin.Count];
			// Pairs bytes little-endian into 16-bit words, and with an odd count the last word
			// takes bin[0] as its high byte, so {0x01, 0x02, 0x03} gives 0x0201 and 0x0103. BINARY
			// is sized to bin.Count, and its unused upper half stays zero.
			for (i = 0; i < bin.Count; i += 2)
				BINARY[i / 2] = Convert.ToByte(bin[(i + 1 == bin.Count) ? 0 : i + 1]) * 256 + Convert.ToByte(bin[i]);
			for (i = 0; i < BINARY.Length; i++)
				result = Convert.ToUInt32((result + BINARY[i]) & 0xFFFFFFFF);
			result = Convert.ToUInt32(0xFFFFFFFF ^ result);
			result = Convert.ToUInt32(result & 0xFFFFFFFF);
			return result;
		}

		private static bool compare_CRC(List<byte> crc1, List<byte> crc2)
        {
			bool is_equal = true;
			// Only the first four entries are compared, so both lists need at least four items or
			// indexing throws ArgumentOutOfRangeException.
			for (int i = 0; i < 4; i++)
			{
				if (crc1[i] != crc2[i])
					is_equal = false;
			}
			return is_equal;
		}

		/// <summary>
		/// CRC and crc_ft3 share this lookup table, indexed by the byte each loop step computes, so
		/// changing it changes both results.
		/// </summary>
		public static ushort[] crctable_ft3 = new ushort[256] {
			0x0000, 0x9EB3, 0xA3D5, 0x3D66, 0xD919, 0x47AA, 0x7ACC, 0xE47F,
			0x2C81, 0xB232, 0x8F54, 0x11E7, 0xF598, 0x6B2B, 0x564D, 0xC8FE,
			0x5902, 0xC7B1, 0xFAD7, 0x6464, 0x801B, 0x1EA8, 0x23CE, 0xBD7D,
			0x7583, 0xEB30, 0xD656, 0x48E5, 0xAC9A, 0x3229, 0x0F4F, 0x91FC,
			0xB204, 0x2CB7, 0x11D1, 0x8F62, 0x6B1D, 0xF5AE, 0xC8C8, 0x567B,
			0x9E85, 0x0036, 0x3D50, 0xA3E3, 0x479C, 0xD92F, 0xE449, 0x7AFA,
			0xEB06, 0x75B5, 0x48D3, 0xD660, 0x321F, 0xACAC, 0x91CA, 0x0F79,
			0xC787, 0x5934, 0x6452, 0xFAE1, 0x1E9E, 0x802D, 0xBD4B, 0x23F8,
			0xFABB, 0x6408, 0x596E, 0xC7DD, 0x23A2, 0xBD11, 0x8077, 0x1EC4,
			0xD63A, 0x4889, 0x75EF, 0xEB5C, 0x0F23, 0x9190, 0xACF6, 0x3245,
			0xA3B9, 0x3D0A, 0x006C, 0x9EDF, 0x7AA0, 0xE413, 0xD975, 0x47C6,
			0x8F38, 0x118B, 0x2CED, 0xB25E, 0x5621, 0xC892, 0xF5F4, 0x6B47,
			0x48BF, 0xD60C, 0xEB6A, 0x75D9, 0x91A6, 0x0F15, 0x3273, 0xACC0,
			0x643E, 0xFA8D, 0xC7EB, 0x5958, 0xBD27, 0x2394, 0x1EF2, 0x8041,
			0x11BD, 0x8F0E, 0xB268, 0x2CDB, 0xC8A4, 0x5617, 0x6B71, 0xF5C2,
			0x3D3C, 0xA38F, 0x9EE9, 0x005A, 0xE425, 0x7A96, 0x47F0, 0xD943,
			0x6BC5, 0xF576, 0xC810, 0x56A3, 0xB2DC, 0x2C6F, 0x1109, 0x8FBA,
			0x4744, 0xD9F7, 0xE491, 0x7A22, 0x9E5D, 0x00EE, 0x3D88, 0xA33B,
			0x32C7, 0xAC74, 0x9112, 0x0FA1, 0xEBDE, 0x756D, 0x480B, 0xD6B8,
			0x1E46, 0x80F5, 0xBD93, 0x2320, 0xC75F, 0x59EC, 0x648A, 0xFA39,
			0xD9C1, 0x4772, 0x7A14, 0xE4A7, 0x00D8, 0x9E6B, 0xA30D, 0x3DBE,
			0xF540, 0x6BF3, 0x5695, 0xC826, 0x2C59, 0xB2EA, 0x8F8C, 0x113F,
			0x80C3, 0x1E70, 0x2316, 0xBDA5, 0x59DA, 0xC769, 0xFA0F, 0x64BC,
			0xAC42, 0x32F1, 0x0F97, 0x9124, 0x755B, 0xEBE8, 0xD68E, 0x483D,
			0x917E, 0x0FCD, 0x32AB, 0xAC18, 0x4867, 0xD6D4, 0xEBB2, 0x7501,
			0xBDFF, 0x234C, 0x1E2A, 0x8099, 0x64E6, 0xFA55, 0xC733, 0x5980,
			0xC87C, 0x56CF, 0x6BA9, 0xF51A, 0x1165, 0x8FD6, 0xB2B0, 0x2C03,
			0xE4FD, 0x7A4E, 0x4728, 0xD99B, 0x3DE4, 0xA357, 0x9E31, 0x0082,
			0x237A, 0xBDC9, 0x80AF, 0x1E1C, 0xFA63, 0x64D0, 0x59B6, 0xC705,
			0x0FFB, 0x9148, 0xAC2E, 0x329D, 0xD6E2, 0x4851, 0x7537, 0xEB84,
			0x7A78, 0xE4CB, 0xD9AD, 0x471E, 0xA361, 0x3DD2, 0x00B4, 0x9E07,
			0x56F9, 0xC84A, 0xF52C, 0x6B9F, 0x8FE0, 0x1153, 0x2C35, 0xB286
		};
		#endregion

		/// <summary>
		/// EnkmPacket narrows these codes to the function byte at offset 6 and picks the frame size
		/// from them. All listed codes are below 0x80, which keeps them clear of the reply error
		/// flag in bit 7.
		/// </summary>
		public enum EnkmCommand : ushort {
            [LocalizableDescription("EmptyCommand", typeof(Localization))]	None = 0,
            [LocalizableDescription("IedIdentification", typeof(Localization))]	ReadSerialNumber = 0x01,
            [LocalizableDescription("CleaningFlashMemory", typeof(Localization))]	FlushMemory = 2,
            [LocalizableDescription("WriteSettings", typeof(Localization))]	WriteSettings = 3,
            [LocalizableDescription("ReadSettings", typeof(Localization))]	ReadSettings = 4,
            [LocalizableDescription("ProgrammingAndReset", typeof(Localization))]	ProgrammingReset = 5,
            [LocalizableDescription("WriteIedConfiguration", typeof(Localization))]	WriteSerialNumber = 6,
            [LocalizableDescription("StartFixedThroughMode", typeof(Localization))]	EnableThroughMode = 7,
            [LocalizableDescription("StartThroughMode", typeof(Localization))]	EnableFixedThroughMode = 8,
            [LocalizableDescription("FinishFixedThroughMode", typeof(Localization))]	DisableThroughMode = 9,
            [LocalizableDescription("ModemReboot", typeof(Localization))]	ResetModem = 10,
            [LocalizableDescription("ControllerReboot", typeof(Localization))]	ResetController = 11,
			[LocalizableDescription("WriteIedId", typeof(Localization))] SetIdDevice = 12, 
            [LocalizableDescription("WriteHardwareSettings", typeof(Localization))]SetHardwareDevice = 13, 
			[LocalizableDescription("DiagnosticCommand", typeof(Localization))]GetDiagnosticData = 0x0E,
			[LocalizableDescription("DiagnosticCommand", typeof(Localization))]GetLogData = 0x0F,
			[LocalizableDescription("ReadingTestData", typeof(Localization))]GetTestData = 0x10,


			/// <summary>
			/// EnkmPacket has no special case for Log, so it gets the default 13-byte frame with
			/// header, scrambled serial and CRC.
			/// </summary>
			[LocalizableDescription("ReadingLog", typeof(Localization))] Log = 96,
			// The names 002's EncmController uses for the same codes (frame sizes and replies as above).
			[LocalizableDescription("IedIdentification", typeof(Localization))] GetDeviceInformation = ReadSerialNumber,
			[LocalizableDescription("WriteSettings", typeof(Localization))] WriteFlashProgramFragment = WriteSettings,
			[LocalizableDescription("ReadSettings", typeof(Localization))] ReadFlashProgramFragment = ReadSettings,
			[LocalizableDescription("ProgrammingAndReset", typeof(Localization))] EraseFlashProgramFragment = ProgrammingReset,
			[LocalizableDescription("WriteIedConfiguration", typeof(Localization))] SetDeviceIdentificationNumber = WriteSerialNumber,
			[LocalizableDescription("StartFixedThroughMode", typeof(Localization))] TransitOn = EnableThroughMode,
			[LocalizableDescription("StartThroughMode", typeof(Localization))] FixedTransitOn = EnableFixedThroughMode,
			[LocalizableDescription("FinishFixedThroughMode", typeof(Localization))] TransitOff = DisableThroughMode,
			[LocalizableDescription("ModemReboot", typeof(Localization))] TransitResetGsm = ResetModem,
			[LocalizableDescription("ControllerReboot", typeof(Localization))] ResetIed = ResetController,
		}
    }
}
