/*
 * Encodes the programInvocationName variant of a stop-unit-control error. The MmsIdentifier is
 * wrapped in a constructed context-specific BER tag numbered by SubError, and Parse expects
 * exactly that tag before decoding the identifier from its contents. Unlike the untagged
 * service-specific errors, it consumes only its own element from data.
 */
using Connection.Properties;
using Connection.Protocols.ASN_1;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.MMS
{
    public class ProgramInvocationNameStopUnitControlError : StopUnitControlError
    {
        /// <summary>
        /// Fixed value, used both as the tag number written by GetBytes and as the one required by
        /// Parse.
        /// </summary>
        public override StopUnitControlErrorType SubError { get { return StopUnitControlErrorType.programInvocationName; } }

        public MmsIdentifier identifier { get; set; }

        public ProgramInvocationNameStopUnitControlError()
        {
        }

        public ProgramInvocationNameStopUnitControlError(MmsIdentifier _identifier)
        {
            identifier = _identifier;
        }

        public override List<byte> GetBytes()
        {
            // identifier must be set before encoding; the default constructor leaves it null.
            BER msg = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, (int)SubError, identifier.GetBytes());

            return msg.GetBytes();
        }

        public override bool Parse(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->ProgramInvocationName", message);

            BER msg = new BER(data);
            if (msg.InvalidStructure == true)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);

                return false;
            }

            // Class, constructed form and tag number must all match. On a mismatch, the returned
            // text is appended to message and data is left untouched.
            string strCompare = BER.CompareIdentifier(
                Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, (int)SubError,
                msg.Identifier.Class, msg.Identifier.Type, msg.Identifier.TagNumber);

            if (strCompare == string.Empty)
            {
                // Only the element's contents reach the identifier parser, so it cannot read past
                // this element.
                List<byte> innerData = msg.Data;

                identifier = new MmsIdentifier();
                if (identifier.Parse(ref message, ref innerData) == false)
                {
                    return false;
                }
            }
            else
            {
                message = string.Format("{0}: {1}", message, strCompare);

                return false;
            }

            // Removes just this element's msg.Length bytes, leaving any following bytes for the
            // caller.
            data = data.Skip(msg.Length).ToList();

            return true;
        }

    }
}
