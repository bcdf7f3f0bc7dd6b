/*
 * TPDU size variable parameter: one byte holding a TpduSize, which defaults to max128 when none is
 * given. GetBytesValue writes the enum as a single byte. Parse checks the code, length and range
 * before reading the value back and consuming the parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.OSI.Transport
{
    public class TPDUsize : CotpVariablePart
    {
        public override CotpVariableParameterCode ParameterCode => CotpVariableParameterCode.TPDUsize;
        public TpduSize Value { get; set; }

        public TPDUsize() : this(TpduSize.max128)
        { }

        public TPDUsize(TpduSize size)
        {
            Value = size;
        }

        public override List<byte> GetBytesValue()
        {
            return new List<byte> { (byte)Value };
        }

        /// <summary>
        /// Разбирает байты, переданные в data и формирует на их основе класс
        /// </summary>
        /// <param name="message">Описание ошибок</param>
        /// <param name="data">Байты</param>
        /// <returns> true - удалось разобрать данные, false - не удалось разобрать данные</returns>
        public override bool Parse(ref string message, ref List<byte> data)
        {
            string messageLoc = $"{message}->TPDUsize";

            // Code, length and one value byte make three bytes, the smallest valid parameter.
            if (data.Count < 3)///код + длина значения + данные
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

            // The value must be exactly one byte; any other length fails even if enough bytes
            // follow.
            if (length != 1)
            {
                message = $"{messageLoc}: длина значения большего одного байта";
                return false;
            }

            // Only codes 7 through 13 inclusive are accepted; 6 or 14 fail before the cast.
            if ((data[2] < 7) || (data[2] > 13))
            {
                message = $"{messageLoc}: значение не валидно";
                return false;
            }

            Value = (TpduSize)data[2];
            // With length fixed at 1, exactly three bytes are removed from data.
            data = data.Skip(length + 2).ToList();
            return true;
        }
    }
}
