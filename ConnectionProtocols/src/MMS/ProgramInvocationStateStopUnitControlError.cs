/*
 * Encodes the programInvocationState variant of a stop-unit-control error as a constructed
 * context-specific BER element tagged with SubError. Its contents are the ProgramInvocationState
 * as one raw byte. Parse checks the tag, reads the first content byte as the state and consumes
 * only this element from data.
 */
using Connection.Properties;
using Connection.Protocols.ASN_1;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.MMS
{
    public class ProgramInvocationStateStopUnitControlError : StopUnitControlError
    {
        public override StopUnitControlErrorType SubError { get { return StopUnitControlErrorType.programInvocationState; } }

        public ProgramInvocationState state { get; set; }

        public ProgramInvocationStateStopUnitControlError()
        {
        }

        public ProgramInvocationStateStopUnitControlError(ProgramInvocationState _state)
        {
            state = _state;
        }

        public override List<byte> GetBytes()
        {
            // Casts the state to a single content byte; Parse accepts only values 0 through 8 when
            // reading it back.
            BER msg = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, (int)SubError, new List<byte>() { (byte)state });

            return msg.GetBytes();
        }

        public override bool Parse(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->ProgramInvocationState", message);

            BER msg = new BER(data);
            if (msg.InvalidStructure == true)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);

                return false;
            }

            // Class, constructed form and tag number must match the SubError tag; otherwise the
            // mismatch text is appended to message and data stays as it was.
            string strCompare = BER.CompareIdentifier(
                Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, (int)SubError,
                msg.Identifier.Class, msg.Identifier.Type, msg.Identifier.TagNumber);

            if (strCompare == string.Empty)
            {
                List<byte> innerData = msg.Data;

                // An element with empty contents is rejected.
                if (innerData.Count < 1)
                {
                    message = string.Format("{0}: {1}", message, "Значение не может быть меньше 1 байта");

                    return false;
                }

                // Accepts 0 through 8. For example, contents starting with 9 fail, and message
                // ends with the limit 8. Content bytes after the first are ignored.
                if (innerData.First() > 8)
                {
                    message = string.Format("{0}: {1} {2}", message, "Значение не может быть больше", 8);

                    return false;
                }

                state = (ProgramInvocationState)innerData.First();
            }
            else
            {
                message = string.Format("{0}: {1}", message, strCompare);

                return false;
            }

            // Removes only this element's msg.Length bytes from data, so later elements remain.
            data = data.Skip(msg.Length).ToList();

            return true;
        }

    }
}
