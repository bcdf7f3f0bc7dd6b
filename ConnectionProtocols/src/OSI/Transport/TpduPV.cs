/*
 * Encodes and decodes TPDU variable-part parameters as code, length and value. The base type
 * writes its ParameterCode, the value's byte count and the bytes from GetBytesValue, and its Parse
 * skips one whole parameter without keeping it. DstTSAP supplies a real code and value, and parses
 * by checking the code and copying up to 32 value bytes.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace Connection.Protocols.OSI.Transport
{
    /// <summary>
    /// Variable Part
    /// </summary>
    public class CotpVariablePart
    {
        public virtual CotpVariableParameterCode ParameterCode { get; }


        public virtual List<byte> GetBytesValue()
        {
            return new List<byte>();
        }


        /// <summary>
        /// With the base empty value this emits two bytes: the code and 0.
        /// </summary>
        public virtual List<byte> GetBytes()
        {
            var result = new List<byte>();

            var value = GetBytesValue();
            result.Add((byte)ParameterCode);
            result.Add((byte)value.Count);
            result.AddRange(value);

            return result;
        }


        public virtual bool Parse(ref string message, ref List<byte> data)
        {
            message = $"{message}->CotpVariablePart";

            if(data.Count < 3)
            {
                message = $"{message}: {"Не хватает байт в пакете"}";
                return false;
            }

            // Skips the code, the length and data[1] value bytes. For example, a code, 2, a, b,
            // next leaves data starting at next. If the length exceeds what remains, Skip simply
            // yields an empty list.
            data = data.Skip(data[1] + 2).ToList();
            return true;
        }

    }
    public class DstTSAP : CotpVariablePart
    {
        public override CotpVariableParameterCode ParameterCode
        {
            get
            {
                return CotpVariableParameterCode.DstTsap;
            }
        }
        public List<byte> Value { get; set; }
        public DstTSAP()
        { }
        /// <summary>
        /// Stores the number with the high byte first: 0x0102 gives bytes 1, 2.
        /// </summary>
        public DstTSAP(ushort value)
        {
            Value = BitConverter.GetBytes(value).Reverse().ToList();
        }
        public DstTSAP(List<byte> value)
        {
            Value = value;
        }
        public override List<byte> GetBytesValue()
        {
            return Value;
        }
        /// <summary>
        /// Requires at least a code, a length and two value bytes, a matching code, a length that
        /// fits in data, and a length of at most 32. It then copies the value and removes the code,
        /// length and value from data.
        /// </summary>
        public override bool Parse(ref string message, ref List<byte> data)
        {
            var message_tmp = $"{message}->DstTSAP";

            if (data.Count < 4)
            {
                message = $"{message_tmp}: {"не полный пакет"}";
                return false;
            }

            var code = data[0];
            if ((byte)ParameterCode != code)
            {
                message = $"{message_tmp}: {"ошибка разбора"}";
                return false;
            }

            var lenght = data[1];

            if (data.Count < lenght + 2)
            {
                message = $"{message_tmp}: {"не полный пакет"}";
                return false;
            }

            if (lenght > 32)
            {
                message = $"{message_tmp}: {"длина значения больше 32 байт"}";
                return false;
            }

            Value = data.Skip(2).Take(lenght).ToList();
            data = data.Skip(lenght + 2).ToList();
            return true;
        }
    }
}
