/*
 * Carries a one-byte additional-service error code as service-specific info. GetBytes writes the
 * Error enum as a single raw byte with no tag. Parse reads the code back from the first byte of
 * data and rejects values above 7.
 */
using Connection.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.MMS
{
    ///ОБЩИЙ СЛУЖЕБНЫЙ ПРИМИТИВ
    public class AdditionalServiceError : ServiceSpecificInfo
    {
        public override ServiceSpecificInfoType Type { get { return ServiceSpecificInfoType.additionalService; } }

        /// <summary>
        /// Virtual so a subclass can fix the code by overriding the getter; after that, values
        /// passed to the setter are stored but never read back.
        /// </summary>
        public virtual AdditionalServiceErrorType Error { get; set; }

        public AdditionalServiceError()
        {

        }

        public AdditionalServiceError(AdditionalServiceErrorType error)
        {
            Error = error;
        }

        public override List<byte> GetBytes()
        {
            return new List<byte>() { (byte)Error };
        }

        public override bool Parse(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->AdditionalServiceError", message);

            if (data.Count < 1)
            {
                message = string.Format("{0}: {1}", message, "Значение не может быть меньше 1 байта");

                return false;
            }

            // Accepts 0 through 7. For example, a first byte of 8 fails, and message ends with the
            // limit 7.
            if (data.First() > 7)
            {
                message = string.Format("{0}: {1} {2}", message, "Значение не может быть больше", 7);

                return false;
            }

            Error = (AdditionalServiceErrorType)data.First();

            // Empties data completely, so any bytes after the first are dropped rather than left
            // for the caller.
            data = data.Skip(data.Count).ToList();

            return true;
        }
    }
}
