/*
 * Source TSAP variable parameter of a transport PDU. Value holds the raw address bytes, which
 * GetBytesValue emits and Parse fills. Parse expects data positioned at the parameter code and
 * leaves data positioned after the parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Connection.Protocols.OSI.Transport
{
    public class SrcTSAP : CotpVariablePart
    {
        public override CotpVariableParameterCode ParameterCode => CotpVariableParameterCode.SrcTsap;

        public List<byte> Value { get; set; }

        public SrcTSAP()
        { }

        public SrcTSAP(UInt16 value)
        {
            // BitConverter yields host byte order, and reversing puts the high byte first on
            // little-endian hosts, so 0x0102 becomes 01 02.
            Value = BitConverter.GetBytes(value).Reverse().ToList();
        }

        public SrcTSAP(List<byte> value)
        {
            Value = value;
        }

        public override List<byte> GetBytesValue()
        {
            return Value;
        }

        /// <summary>
        /// Разбирает байты, переданные в data и формирует на их основе класс
        /// </summary>
        /// <param name="message">Описание ошибок</param>
        /// <param name="data">Байты</param>
        /// <returns> true - удалось разобрать данные, false - не удалось разобрать данные</returns>
        public override bool Parse(ref string message, ref List<byte> data)
        {
            string messageLoc = $"{message}->SrcTSAP";

            // At least four bytes, code, length and two more, must be present before anything is
            // read.
            if (data.Count < 4)///код + длина значения + данные
            {
                message = $"{messageLoc}: {"не полный пакет"}";
                return false;
            }

            int parameterCode = data[0];
            if ((byte)ParameterCode != parameterCode)
            {
                message = $"{messageLoc}: ошибка разбора";
                return false;
            }

            int length = data[1];
            if (data.Count < length + 2)
            {
                message = $"{messageLoc}: {"не полный пакет"}";
                return false;
            }

            // Values up to 32 bytes are accepted, and a length of 0 also passes, giving an empty
            // Value.
            if (length > 32)
            {
                message = $"{messageLoc}: длина значения больше 32 байт";
                return false;
            }

            // With length 2, Value takes bytes 2 and 3 and data keeps everything from byte 4 on.
            Value = data.Skip(2).Take(length).ToList();
            data = data.Skip(length + 2).ToList();
            return true;
        }
    }
}
