/*
 * Encodes and decodes the MMS GetNameList request, which holds an object class, an object scope
 * and an optional identifier to continue after. GetBytes wraps each field in its own
 * context-specific tag (0, 1, 2) and nests all of them inside one constructed element tagged with
 * the numeric Type. Parse unwraps that outer element and then calls the three field parsers in
 * order on its content. Each field parser consumes its own element from the front of the shared
 * list. The message string is an error path, such as "...->GetNameListRequest->ObjectScope:
 * error", and each level adds to it.
 */
using Connection.Protocols.ASN_1;
using Connection.Properties;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.MMS
{
    public class GetNameListRequest : ConfirmedServiceRequest
    {
        public override ConfirmedServiceRequestType Type => ConfirmedServiceRequestType.getNameList;

        public MmsObjectClass objectClass
        { get; set; }

        public MmsObjectScope objectScope
        { get; set; }

        public MmsIdentifier continueAfter
        { get; set; }

        public GetNameListRequest() { }

        /// <summary>
        /// continueAfter stays null, so GetBytes leaves out tag 2.
        /// </summary>
        public GetNameListRequest(MmsObjectClass _objectClass, MmsObjectScope _objectScope) : this(_objectClass, _objectScope, null) { }

        public GetNameListRequest(MmsObjectClass _objectClass, MmsObjectScope _objectScope, MmsIdentifier _continueAfter)
        {
            objectClass = _objectClass;
            objectScope = _objectScope;
            continueAfter = _continueAfter;
        }

        /// <summary>
        /// Wraps the class's own tagged element in constructed tag [0], so the class value ends up
        /// nested one level deeper.
        /// </summary>
        private List<byte> ObjectClassGetBytes()
        {
            BER ber = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, 0, objectClass.GetBytes());
            return ber.GetBytes();
        }

        private List<byte> ObjectScopeGetBytes()
        {
            BER ber = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, 1, objectScope.GetBytes());
            return ber.GetBytes();
        }

        private List<byte> ContinueAfterGetBytes()
        {
            // Primitive tag [2] holds the identifier's bare UTF-8 bytes as content, with no
            // universal wrapper.
            BER ber = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, 2, continueAfter.GetBytes());
            return ber.GetBytes();
        }

        public override List<byte> GetBytes()
        {
            List<byte> bytes = new List<byte>();
            bytes.AddRange(ObjectClassGetBytes());
            bytes.AddRange(ObjectScopeGetBytes());
            // The continuation field is optional. It is written only when set, and
            // ContinueAfterParse treats an empty remainder as its absence.
            if (continueAfter != null) bytes.AddRange(ContinueAfterGetBytes());

            // The outer tag number is the numeric Type, and Parse checks this same number.
            BER ber = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, (int)Type, bytes);
            return ber.GetBytes();
        }

        public bool ObjectClassParse(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->ObjectClass", message);
            BER ber = new BER(data);
            if (ber.InvalidStructure)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }

            // Requires exactly a context-specific, constructed element with tag 0. Anything else
            // fails here, including a scope or continuation element that arrives first.
            string error = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, 0, ber.Identifier.Class, ber.Identifier.Type, ber.Identifier.TagNumber);
            if (error == string.Empty)
            {
                List<byte> apdu = ber.Data;
                objectClass = new MmsObjectClass();
                // The inner class parser receives only the content bytes of the [0] element.
                if (!objectClass.Parse(ref message, ref apdu)) return false;
            }
            else
            {
                message = string.Format("{0}: {1}", message, error);
                return false;
            }

            // Advances data past the whole [0] element, so the scope parser sees its own tag next.
            data = data.Skip(ber.Length).ToList();
            return true;
        }

        public bool ObjectScopeParse(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->ObjectScope", message);

            BER ber = new BER(data);
            if (ber.InvalidStructure)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }

            string error = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, 1, ber.Identifier.Class, ber.Identifier.Type, ber.Identifier.TagNumber);
            if (error == string.Empty)
            {
                List<byte> apdu = ber.Data;
                objectScope = new MmsObjectScope();
                if (!objectScope.Parse(ref message, ref apdu)) return false;
            }
            else
            {
                message = string.Format("{0}: {1}", message, error);
                return false;
            }

            data = data.Skip(ber.Length).ToList();
            return true;
        }

        public bool ContinueAfterParse(ref string message, ref List<byte> data)
        {
            // No bytes left after the scope means continueAfter was absent. In that case this
            // returns true without touching message or the field.
            if(data.Count <1 )
            {
                return true;
            }
            message = string.Format("{0}->ContinueAfter", message);
            BER ber = new BER(data);
            if (ber.InvalidStructure)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }

            string error = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, 2, ber.Identifier.Class, ber.Identifier.Type, ber.Identifier.TagNumber);
            if (error == string.Empty)
            {
                List<byte> apdu = ber.Data;
                continueAfter = new MmsIdentifier();
                if (!continueAfter.Parse(ref message, ref apdu)) return false;
            }
            else
            {
                message = string.Format("{0}: {1}", message, error);
                return false;
            }

            data = data.Skip(ber.Length).ToList();
            return true;
        }

        public override bool Parse(ref string message, ref List<byte> data)
        {
            string tmpMessage = string.Format("{0}->GetNameListRequest", message);
            message = tmpMessage;

            BER ber = new BER(data);
            if (ber.InvalidStructure)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }

            string error = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, (int)Type, ber.Identifier.Class, ber.Identifier.Type, ber.Identifier.TagNumber);
            if (error == string.Empty)
            {
                List<byte> apdu = ber.Data;

                // The field order is fixed: class, then scope, then the optional continuation.
                // message is reset between steps, so only the failing field's path is appended.
                if (!ObjectClassParse(ref message, ref apdu)) return false;
                message = tmpMessage;
                if (!ObjectScopeParse(ref message, ref apdu)) return false;
                message = tmpMessage;
                if (!ContinueAfterParse(ref message, ref apdu)) return false;
            }
            else
            {
                message = string.Format("{0}: {1}", message, error);
                return false;
            }

            // The caller's data is reassigned only after all three fields succeed; the sub-parsers
            // work on the separate apdu list.
            data = data.Skip(ber.Length).ToList();

            return true;
        }
    }
}
