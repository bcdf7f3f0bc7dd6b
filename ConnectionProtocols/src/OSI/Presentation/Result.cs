/*
 * Holds a presentation result value and converts it to and from a BER element with
 * context-specific class, primitive form and tag number 0. Encoding goes through GetResultBytes.
 * Decoding goes through Parse, which delegates to ParseResult and leaves the unread remainder in
 * the caller's list.
 */
using Connection.Protocols.ASN_1;
using Connection.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Connection.Protocols.OSI.Presentation
{
    public class Result
    {
        public resultValue result { get; set; }

        public Result() { }

        public Result(resultValue _result)
        {
            this.result = _result;
        }

        public List<byte> GetResultBytes()
        {
            BER Ber_result = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, 0, (long)result, 1);
            return Ber_result.GetBytes();
        }

        public List<byte> GetBytes()
        {
            List<byte> content = new List<byte>();
            content.AddRange(GetResultBytes());

            return content;
        }

        public bool ParseResult(ref string message, ref List<byte> data)
        {
            // Appends "->Result" to the caller's message as a breadcrumb, so any error text added
            // below reads as a path ending in this element.
            message = string.Format("{0}->Result", message);
            BER val = new BER(data);
            if (val.InvalidStructure)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }
            // CompareIdentifier returns an empty string when class, form and tag all match the
            // expected context-specific primitive tag 0. Otherwise it returns an error text, which
            // is appended to the message.
            string temp = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, 0, val.Identifier.Class, val.Identifier.Type, val.Identifier.TagNumber);
            if (temp == string.Empty)
            {
                result = (resultValue)val.GetValueInt();
            }
            else
            {
                message = string.Format("{0}: {1}", message, temp);
                return false;
            }
            // Drops val.Length bytes from the front, so the caller's list starts at whatever
            // followed this element.
            data = data.Skip(val.Length).ToList();
            return true;
        }

        public bool Parse(ref string message, ref List<byte> data)
        {
            if (!ParseResult(ref message, ref data))
            {
                return false;
            }
            return true;
        }


    }
}
