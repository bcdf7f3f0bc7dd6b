/*
 * Carries an ObtainFileErrorType as the obtainFile service-specific info. GetBytes writes the enum
 * as one raw byte, and Parse reads it back from the first byte of data.
 */
using Connection.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.MMS
{
    ///ОБЩИЙ СЛУЖЕБНЫЙ ПРИМИТИВ
    public class ObtainFileError : ServiceSpecificInfo
    {
        public override ServiceSpecificInfoType Type { get { return ServiceSpecificInfoType.obtainFile; } }

        public ObtainFileErrorType Error { get; set; }

        public ObtainFileError()
        {
        }

        public ObtainFileError(ObtainFileErrorType error)
        {
            Error = error;
        }

        public override List<byte> GetBytes()
        {
            // Casts the enum straight to a byte, with no tag or length.
            return new List<byte>() { (byte)Error };
        }

        public override bool Parse(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->ObtainFileError", message);

            if (data.Count < 1)
            {
                message = string.Format("{0}: {1}", message, "Значение не может быть меньше 1 байта");

                return false;
            }

            // Accepts only 0 or 1. For example, a first byte of 3 fails, and message ends with the
            // limit 1.
            if (data.First() > 1)
            {
                message = string.Format("{0}: {1} {2}", message, "Значение не может быть больше", 1);

                return false;
            }

            Error = (ObtainFileErrorType)data.First();

            // Discards all remaining bytes, not just the one that was read.
            data = data.Skip(data.Count).ToList();

            return true;
        }
    }
}
