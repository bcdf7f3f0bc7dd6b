/*
 * Turns text typed by a user into numbers of a fixed width. Each Convert method calls one of four
 * core parsers with the target type's limits. The parser clamps a parsed number into [min, max].
 * When the text does not parse, it returns the caller's current value unchanged, so bad input
 * leaves the field as it was instead of throwing.
 */
using System;
using System.Globalization;

namespace PeldeZa.Encs.Common
{
    /// <summary>
    /// Valid Input Value
    /// </summary>
    public static class InputValueValidator
    {
        /// <summary>
        /// Accepts decimal text only. "300" with limits 0 and 255 gives 255, while "-1", "abc",
        /// null, or a number above ulong.MaxValue fail to parse and return value.
        /// </summary>
        public static ulong UnsignedDigitValid(string stringValue, ulong value, ulong min, ulong max)
        {
            ulong result;
            if (ulong.TryParse(stringValue, out result))
            {
                if (result < min)
                    result = min;
                else if (result > max)
                    result = max;
                return result;
            }

            return value;
        }

        public static ulong UnsignedHexDigitValid(string stringValue, ulong value, ulong min, ulong max)
        {
            ulong result;
            // HexNumber accepts hex digits without a prefix, which is why callers strip "0x"
            // first; "1F" gives 31.
            if (ulong.TryParse(stringValue, NumberStyles.HexNumber, new CultureInfo("en-US"), out result))
            {
                if (result < min)
                    result = min;
                else if (result > max)
                    result = max;
                return result;
            }

            return value;
        }

        /// <summary>
        /// Negative text is accepted, so with a min of 0 a typed "-5" clamps to 0.
        /// </summary>
        public static long SignedDigitValid(string stringValue, long value, long min, long max)
        {
            long result;
            if (long.TryParse(stringValue, out result))
            {
                if (result < min)
                    result = min;
                else if (result > max)
                    result = max;
                return result;
            }

            return value;
        }

        public static float FloatValid(string stringValue, float value, float min, float max)
        {
            float result;
            // No culture is passed, so the current culture decides the decimal separator.
            if (float.TryParse(stringValue, out result))
            {
                if (result < min)
                    result = min;
                else if (result > max)
                    result = max;

                return (float)result;
            }

            return value;
        }

        //8
        public static byte ConvertToByteValid(this string stringValue, byte value)
        {
            // The clamp keeps the result inside byte's range, so Convert.ToByte cannot overflow
            // here.
            return Convert.ToByte(UnsignedDigitValid(stringValue, value, byte.MinValue, byte.MaxValue));
        }

        //81
        public static byte ConvertToByteHexValid(string stringValue, byte value)
        {
            // The prefix is removed only when the text is longer than two characters and starts
            // with lowercase "0x". "0x1F" becomes "1F" and gives 31, while "0X1F" or a bare "0x"
            // fail to parse and return value.
            if (stringValue?.Length > 2)
            {
                stringValue = stringValue.Substring(0, 2) == "0x" ? stringValue.Substring(2, stringValue.Length - 2) : stringValue;
            }

            return Convert.ToByte(UnsignedHexDigitValid(stringValue, value, byte.MinValue, byte.MaxValue));
        }

        //8
        public static byte ConvertToUInt8Valid(string stringValue, byte value)
        {
            return Convert.ToByte(UnsignedDigitValid(stringValue, value, byte.MinValue, byte.MaxValue));
        }

        //8S
        public static sbyte ConvertToInt8Valid(string stringValue, sbyte value)
        {
            return Convert.ToSByte(SignedDigitValid(stringValue, value, sbyte.MinValue, sbyte.MaxValue));
        }

        //16
        public static ushort ConvertToUint16Valid(this string stringValue, ushort value)
        {
            return Convert.ToUInt16(UnsignedDigitValid(stringValue, value, ushort.MinValue, ushort.MaxValue));
        }

        //161
        public static ushort ConvertToUint16HexValid(string stringValue, ushort value)
        {
            if (stringValue?.Length > 2)
            {
                stringValue = stringValue.Substring(0, 2) == "0x" ? stringValue.Substring(2, stringValue.Length - 2) : stringValue;
            }

            return Convert.ToUInt16(UnsignedHexDigitValid(stringValue, value, ushort.MinValue, ushort.MaxValue));
        }

        //16
        public static ushort ConvertToUInt16Valid(string stringValue, ushort value)
        {
            // Uses the signed parser, so "-5" clamps to 0. ConvertToUint16Valid, by contrast,
            // returns value for the same text.
            return Convert.ToUInt16(SignedDigitValid(stringValue, value, ushort.MinValue, ushort.MaxValue));
        }

        //16S
        public static short ConvertToInt16Valid(string stringValue, short value)
        {
            return Convert.ToInt16(SignedDigitValid(stringValue, value, short.MinValue, short.MaxValue));
        }

        //32
        public static uint ConvertToUint32Valid(string stringValue, uint value)
        {
            return Convert.ToUInt32(UnsignedDigitValid(stringValue, value, uint.MinValue, uint.MaxValue));
        }

        //321
        public static uint ConvertToUint32HexValid(string stringValue, uint value)
        {
            if (stringValue?.Length > 2)
            {
                stringValue = stringValue.Substring(0, 2) == "0x" ? stringValue.Substring(2, stringValue.Length - 2) : stringValue;
            }

            return Convert.ToUInt32(UnsignedHexDigitValid(stringValue, value, uint.MinValue, uint.MaxValue));
        }

        //32
        public static int ConvertToInt32Valid(string stringValue, int value)
        {
            return Convert.ToInt32(SignedDigitValid(stringValue, value, int.MinValue, int.MaxValue));
        }

        //64
        public static ulong ConvertToUint64Valid(string stringValue, ulong value)
        {
            // With the full ulong range as limits, the clamp never changes a parsed number, so
            // only a parse failure makes a difference.
            return Convert.ToUInt64(UnsignedDigitValid(stringValue, value, ulong.MinValue, ulong.MaxValue));
        }

        //64S
        public static long ConvertToInt64Valid(string stringValue, long value)
        {
            return Convert.ToInt64(SignedDigitValid(stringValue, value, long.MinValue, long.MaxValue));
        }

        public static float ConvertToFloatValid(this string stringValue, float value)
        {
            return Convert.ToSingle(FloatValid(stringValue, value, float.MinValue, float.MaxValue));
        }
    }
}
