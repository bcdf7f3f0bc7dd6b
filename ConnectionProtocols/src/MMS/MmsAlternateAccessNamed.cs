/*
 * Holds a named alternate-access entry, a component name paired with the selection applied to it,
 * and converts it to and from BER. GetBytes writes the name as context-specific primitive [0]
 * followed by the selection's own bytes, with no outer wrapper; MmsAlternateAccessComponent adds
 * the [5] wrapper. Parse walks the content it is given element by element, sending the
 * componentName tag to ParseComponentName and every other tag to the selection parser, until the
 * list is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Connection.Protocols.ASN_1;
using Connection.Properties;

namespace Connection.Protocols.MMS
{
    public class MmsAlternateAccessNamed
    {
        public MmsIdentifier componentName { get; set; }
        public MmsAlternateAccessSelection access { get; set; }

        public MmsAlternateAccessNamed()
        {
        }

        public MmsAlternateAccessNamed(MmsIdentifier _componentName, MmsAlternateAccessSelection _access)
        {
            componentName = _componentName;

            access = _access;
        }

        public List<byte> GetBytesComponentName()
        {
            // Tag [0] primitive matches the identifier that ParseComponentName later requires.
            BER berComponentName = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, 0, componentName.GetBytes());

            return berComponentName.GetBytes();
        }

        public List<byte> GetBytesAccess()
        {
            return access.GetBytes();
        }

        public List<byte> GetBytes()
        {
            List<byte> list = new List<byte>();

            list.AddRange(GetBytesComponentName());
            list.AddRange(GetBytesAccess());

            return list;
        }

        private bool ParseComponentName(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->ComponentName", message);

            BER berComponentName = new BER(data);

            if (berComponentName.InvalidStructure)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }

            // A wrong class, type or tag number yields a non-empty description, which fails this
            // step with that text appended.
            string result = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, 0,
                berComponentName.Identifier.Class, berComponentName.Identifier.Type, berComponentName.Identifier.TagNumber);

            if (result == string.Empty)
            {
                List<byte> dataComponentName = berComponentName.Data;

                componentName = new MmsIdentifier();

                if (!componentName.Parse(ref message, ref dataComponentName))
                {
                    return false;
                }
            }
            else
            {
                message = string.Format("{0}: {1}", message, result);
                return false;
            }

            // Drops this element from the front of the caller's list so the loop in Parse sees the
            // next element.
            data = data.Skip(berComponentName.Length).ToList();

            return true;
        }

        /// <summary>
        /// Returns the selection parser's result directly. The loop in Parse ends only if that
        /// parser removes its bytes from data through the ref parameter.
        /// </summary>
        private bool ParseAccess(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->Named", message);

            access = new MmsAlternateAccessSelection();

            return access.Parse(ref message, ref data);
        }

        public bool Parse(ref string message, ref List<byte> data)
        {
            // Kept so each loop pass restarts the path from the same base, stopping segments from
            // earlier elements piling up in message.
            string messageBase = string.Format("{0}->Named", message);
            message = messageBase;

            // This structural check covers only the first element. Elements read inside the loop
            // are validated by the sub-parsers.
            BER ber = new BER(data);

            if (ber.InvalidStructure)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }

            // Elements may come in any order. A repeated element of the same kind replaces the
            // earlier value, because each helper assigns a new object.
            while (data.Count > 0)
            {
                message = messageBase;
                ber = new BER(data);
                // The raw tag number is cast to the enum, so any number other than componentName,
                // including values the enum does not define, takes the default branch.
                MmsAlternateAccessNamedParameters tag = (MmsAlternateAccessNamedParameters)ber.Identifier.TagNumber;
                switch (tag)
                {
                    case MmsAlternateAccessNamedParameters.componentName:
                        if (!ParseComponentName(ref message, ref data))
                        {
                            return false;
                        }

                        break;

                    default:
                        if (!ParseAccess(ref message, ref data))
                        {
                            return false;
                        }

                        break;
                }
            }

            return true;
        }
    }
}
