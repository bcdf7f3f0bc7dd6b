/*
 * Carries a ProgramInvocationState as the reset service-specific error. GetBytes writes it as one
 * raw byte with no tag, and Parse reads it back from the first byte of data.
 */
using Connection.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.MMS
{
    ///ОБЩИЙ СЛУЖЕБНЫЙ ПРИМИТИВ
    ////Таблица 627 - Параметры ERROR- PDU
    public class ResetError : ServiceSpecificInfo
    {
        public override ServiceSpecificInfoType Type { get { return ServiceSpecificInfoType.reset; } }

        public ProgramInvocationState programInvocationState { get; set; }

        public ResetError()
        {

        }

        public ResetError(ProgramInvocationState state)
        {
            programInvocationState = state;
        }

        public override List<byte> GetBytes()
        {
            // The state is cast straight to a single byte; Parse accepts only 0 through 8 when
            // decoding it.
            return new List<byte>() { (byte)programInvocationState };
        }

        public override bool Parse(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->ResetError", message);

            if (data.Count < 1)
            {
                message = string.Format("{0}: {1}", message, "Значение не может быть меньше 1 байта");

                return false;
            }

            // Values 0 through 8 pass. For example, a first byte of 9 fails, and message ends with
            // the limit 8.
            if (data.First() > 8)
            {
                message = string.Format("{0}: {1} {2}", message, "Значение не может быть больше", 8);

                return false;
            }

            programInvocationState = (ProgramInvocationState)data.First();

            // Empties data after reading, so any bytes past the first are dropped.
            data = data.Skip(data.Count).ToList();

            return true;
        }
    }
}
