/*
 * Holds one alternate-access element as a choice between an unnamed selection and a named form,
 * and converts it to and from BER bytes. Type records which branch is active. GetBytes dispatches
 * on Type, and Parse sets it from the first element's tag number before handing the bytes to the
 * matching private parser. Each parse step appends a path segment to the ref message, so a failure
 * reports where in the structure it happened.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Connection.Protocols.ASN_1;
using Connection.Properties;

namespace Connection.Protocols.MMS
{
    public class MmsAlternateAccessComponent
    {
        /// <summary>
        /// Selects which of the two other properties GetBytes and Parse use. After the
        /// parameterless constructor it keeps the enum's default until Parse assigns it.
        /// </summary>
        public MmsAlternateAccessParameters Type { get; set; }
        public MmsAlternateAccessSelection unnamed { get; set; }
        public MmsAlternateAccessNamed named { get; set; }

        public MmsAlternateAccessComponent()
        {
        }

        public MmsAlternateAccessComponent(MmsAlternateAccessSelection _unnamed)
        {
            Type = MmsAlternateAccessParameters.unnamed;

            unnamed = _unnamed;
        }

        public MmsAlternateAccessComponent(MmsAlternateAccessNamed _named)
        {
            Type = MmsAlternateAccessParameters.named;

            named = _named;
        }

        private List<byte> GetBytesUnnamed()
        {
            // The selection is emitted without an extra wrapper, so its own encoding supplies the
            // outer tag.
            return unnamed.GetBytes();
        }

        private List<byte> GetBytesNamed()
        {
            // The named form is wrapped in context-specific constructed tag 5. ParseNamed checks
            // exactly this class, type and tag, so encoding and parsing round-trip.
            BER berNamed = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, 5, named.GetBytes());

            return berNamed.GetBytes();
        }

        public List<byte> GetBytes()
        {
            switch (Type)
            {
                case MmsAlternateAccessParameters.unnamed:
                    return GetBytesUnnamed();

                case MmsAlternateAccessParameters.named:
                    return GetBytesNamed();

                // A Type that matches neither member produces no bytes rather than an error.
                default:
                    return new List<byte>();
            }
        }

        /// <summary>
        /// The selection parser gets the whole remaining list, not just one element's contents. No
        /// skip is done here, so advancing past the element is left to
        /// MmsAlternateAccessSelection.Parse through the ref parameter.
        /// </summary>
        private bool ParseUnnamed(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->Unnamed", message);

            unnamed = new MmsAlternateAccessSelection();

            if (!unnamed.Parse(ref message, ref data))
            {
                return false;
            }

            return true;
        }

        private bool ParseNamed(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->Named", message);

            BER berNamed = new BER(data);

            if (berNamed.InvalidStructure)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }

            // CompareIdentifier returns an empty string on a match. Otherwise it returns a
            // description, which is appended to message.
            string Compare = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, 5,
                berNamed.Identifier.Class, berNamed.Identifier.Type, berNamed.Identifier.TagNumber);

            if (Compare == string.Empty)
            {
                // Only the element's content bytes go to the named parser, leaving the outer data
                // untouched until the skip below.
                List<byte> dataNamed = berNamed.Data;

                named = new MmsAlternateAccessNamed();

                if (!named.Parse(ref message, ref dataNamed))
                {
                    return false;
                }
            }
            else
            {
                message = string.Format("{0}: {1}", message, Compare);
                return false;
            }

            // Advances the caller's list by the element's Length so the next sibling is at the
            // front.
            data = data.Skip(berNamed.Length).ToList();

            return true;
        }

        public bool Parse(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->MmsScatteredAccessDescription", message);

            BER ber = new BER(data);

            if (ber.InvalidStructure)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }

            // Only the class is checked here. The tag number then chooses the branch: named for
            // its tag, unnamed for the tags of the selection choice.
            string result = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific, ber.Identifier.Type,
                ber.Identifier.Class, ber.Identifier.Type);

            // When the identifier does not match, the method returns false with the message
            // extended.
            if (result == string.Empty)
            {
                // Only a tag number equal to the named member's numeric value selects named. Any
                // other tag falls to unnamed, so an unexpected tag is rejected by the selection
                // parser rather than here.
                Type = ber.Identifier.TagNumber == (int)MmsAlternateAccessParameters.named ? MmsAlternateAccessParameters.named : MmsAlternateAccessParameters.unnamed;

                switch (Type)
                {
                    case MmsAlternateAccessParameters.unnamed:

                        if (!ParseUnnamed(ref message, ref data))
                        {
                            return false;
                        }

                        break;

                    case MmsAlternateAccessParameters.named:

                        if (!ParseNamed(ref message, ref data))
                        {
                            return false;
                        }

                        break;
                }
            }
            else
            {
                message = string.Format("{0}: {1}", message, result);
                return false;
            }

            return true;
        }
    }
}
