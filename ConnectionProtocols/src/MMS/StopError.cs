/*
 * Carries a ProgramInvocationState as the stop service-specific error. GetBytes writes it as a
 * single raw byte, and Parse reads it from the first byte of data.
 */
using Connection.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.MMS
{
    ///ОБЩИЙ СЛУЖЕБНЫЙ ПРИМИТИВ
    ////Таблица 624 - Параметры ERROR- PDU
    public class StopError : ServiceSpecificInfo
    {
        public override ServiceSpecificInfoType Type { get { return ServiceSpecificInfoType.stop; } }

        public ProgramInvocationState programInvocationState { get; set; }

        public StopError()
        {

        }

        public StopError(ProgramInvocationState state)
        {
            programInvocationState = state;
        }

        public override List<byte> GetBytes()
        {
            // Casts the state straight to one byte, with no tag or length.
            return new List<byte>() { (byte)programInvocationState };
        }

        public override bool Parse(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->StopError", message);

            if (data.Count < 1)
            {
                message = string.Format("{0}: {1}", message, "Значение не может быть меньше 1 байта");

                return false;
            }

            // Values 0 through 8 pass. For example, a first byte of 10 fails, and message ends
            // with the limit 8.
            if (data.First() > 8)
            {
                message = string.Format("{0}: {1} {2}", message, "Значение не может быть больше", 8);

                return false;
            }

            programInvocationState = (ProgramInvocationState)data.First();

            // Clears data completely, so any bytes after the state byte are dropped rather than
            // returned to the caller.
            data = data.Skip(data.Count).ToList();

            return true;
        }
    }
}
