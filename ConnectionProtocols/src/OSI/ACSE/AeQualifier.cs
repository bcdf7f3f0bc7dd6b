/*
 * Holds AE qualifier bytes and converts them to and from a BER universal primitive INTEGER.
 * GetBytes wraps AeQualifierData as the element contents. Parse reads the first BER element of a
 * list, checks its tag, keeps its contents and advances the list.
 */
using Connection.Protocols.ASN_1;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Connection.Protocols.OSI.ACSE
{
    public class AeQualifier
    {
        public ApTitleAeQualifierForm Form { get; set; }
        public List<byte> AeQualifierData { get; set; }

        public AeQualifier()
        {
            Form = ApTitleAeQualifierForm.Form2;
        }

        public AeQualifier(ApTitleAeQualifierForm form, List<byte> data)
        {
            Form = form;
            AeQualifierData = data;
        }

        public List<byte> GetBytes()
        {
            var berobjID = new BER(Asn1BerClassOfTag.Universal,
                        Asn1BerType.Primitive,
                        (int)Asn1BerUniversalTag.Integer,
                        AeQualifierData);
            return berobjID.GetBytes();
        }

        /// <summary>
        /// Appends the path step to message even on success, so message grows as nested parsers
        /// run; for example "AARE" becomes "AARE-&gt;ae-qualifier-form2". On failure an error text
        /// follows a colon and data is left unchanged.
        /// </summary>
        public bool Parse(ref string message, ref List<byte> data)
        {
            message = $"{message}->ae-qualifier-form2";

            var berApTitle = new BER(data);
            if (berApTitle.InvalidStructure)
            {
                message = $"{message}: {Properties.Localization.Asn1ParseError}";
                return false;
            }

            var test = BER.CompareIdentifier(Asn1BerClassOfTag.Universal,
                Asn1BerType.Primitive,
                (int)Asn1BerUniversalTag.Integer,
                berApTitle.Identifier.Class,
                berApTitle.Identifier.Type,
                berApTitle.Identifier.TagNumber);

            // CompareIdentifier returns an empty string on a match; any other result is the error
            // text.
            if (test == String.Empty)
            {
                AeQualifierData = berApTitle.Data;
            }
            else
            {
                message = $"{message}: {test}";
                return false;
            }

            // Drops the element's Length bytes so the caller's list starts at whatever follows.
            data = data.Skip(berApTitle.Length).ToList();

            return true;
        }

    }
}
