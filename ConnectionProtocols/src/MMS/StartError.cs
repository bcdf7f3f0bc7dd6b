/*
 * Carries a ProgramInvocationState as the start service-specific error. GetBytes writes it as one
 * untagged byte, and Parse reads it back from the first byte of data.
 */
using Connection.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.MMS
{
    public class StartError : ServiceSpecificInfo
    {
        public override ServiceSpecificInfoType Type { get { return ServiceSpecificInfoType.start; } }

        public ProgramInvocationState programInvocationState { get; set; }

        public StartError()
        {

        }

        public StartError(ProgramInvocationState state)
        {
            programInvocationState = state;
        }

        public override List<byte> GetBytes()
        {
            // The state is cast directly to a byte; Parse accepts only 0 through 8 when reading it
            // back.
            return new List<byte>() { (byte)programInvocationState };
        }

        public override bool Parse(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->StartError", message);

            if (data.Count < 1)
            {
                message = string.Format("{0}: {1}", message, "Значение не может быть меньше 1 байта");

                return false;
            }

            // Accepts 0 through 8. For example, a first byte of 9 fails, and message ends with the
            // limit 8.
            if (data.First() > 8)
            {
                message = string.Format("{0}: {1} {2}", message, "Значение не может быть больше", 8);

                return false;
            }

            programInvocationState = (ProgramInvocationState)data.First();

            // Empties data after the state byte, discarding anything that followed.
            data = data.Skip(data.Count).ToList();

            return true;
        }
    }
}
