/*
 * Carries a ProgramInvocationState as the resume service-specific error. GetBytes emits it as a
 * single raw byte, and Parse takes it from the first byte of data.
 */
using Connection.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.MMS
{
    ///ОБЩИЙ СЛУЖЕБНЫЙ ПРИМИТИВ
    ////Таблица 621 - Параметры ERROR- PDU
    public class ResumeError : ServiceSpecificInfo
    {
        public override ServiceSpecificInfoType Type { get { return ServiceSpecificInfoType.resume; } }

        public ProgramInvocationState programInvocationState { get; set; }

        public ResumeError()
        {

        }

        public ResumeError(ProgramInvocationState state)
        {
            programInvocationState = state;
        }

        public override List<byte> GetBytes()
        {
            // Casts the state directly to one byte, with no tag or length.
            return new List<byte>() { (byte)programInvocationState };
        }

        public override bool Parse(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->ResumeError", message);

            if (data.Count < 1)
            {
                message = string.Format("{0}: {1}", message, "Значение не может быть меньше 1 байта");

                return false;
            }

            // Only 0 through 8 are accepted. For example, a first byte of 12 fails, and message
            // ends with the limit 8.
            if (data.First() > 8)
            {
                message = string.Format("{0}: {1} {2}", message, "Значение не может быть больше", 8);

                return false;
            }

            programInvocationState = (ProgramInvocationState)data.First();

            // Clears data completely, so bytes after the state byte are discarded.
            data = data.Skip(data.Count).ToList();

            return true;
        }
    }
}
