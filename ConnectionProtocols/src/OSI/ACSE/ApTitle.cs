/*
 * Holds AP title bytes and converts them to and from a BER universal primitive OBJECT IDENTIFIER.
 * GetBytes wraps ApTitleData as the contents. Parse reads the first BER element of a list, checks
 * its tag, keeps its contents and advances the list past it.
 */
using Connection.Protocols.ASN_1;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Connection.Protocols.OSI.ACSE
{
    public class ApTitle
    {
        public ApTitleAeQualifierForm Form { get; set; }
        public List<byte> ApTitleData { get; set; }

        public ApTitle() 
        {
            Form = ApTitleAeQualifierForm.Form2;
        }

        public ApTitle(ApTitleAeQualifierForm form, List<byte> data)
        {
            Form = form;
            ApTitleData = data;
        }

        public List<byte> GetBytes()
        {
            var berobjID = new BER(Asn1BerClassOfTag.Universal,
                        Asn1BerType.Primitive,
                        (int)Asn1BerUniversalTag.ObjectIdentifier,
                        ApTitleData);
            return berobjID.GetBytes();
        }

        /// <summary>
        /// Extends message with the path step before parsing, so it grows even on success. On a
        /// structure error or tag mismatch, an error follows a colon, false is returned and data is
        /// not advanced.
        /// </summary>
        public bool Parse(ref string message, ref List<byte> data)
        {
            message = $"{message}->ap-title-form2";

            var berApTitle = new BER(data);
            if (berApTitle.InvalidStructure)
            {
                message = $"{message}: {Properties.Localization.Asn1ParseError}";
                return false;
            }

            var test = BER.CompareIdentifier(Asn1BerClassOfTag.Universal,
                Asn1BerType.Primitive,
                (int)Asn1BerUniversalTag.ObjectIdentifier,
                berApTitle.Identifier.Class,
                berApTitle.Identifier.Type,
                berApTitle.Identifier.TagNumber);

            // An empty comparison result means the tag matched, and only then are the contents
            // stored.
            if (test == String.Empty)
            {
                ApTitleData = berApTitle.Data;
            }
            else
            {
                message = $"{message}: {test}";
                return false;
            }

            data = data.Skip(berApTitle.Length).ToList();

            return true;
        }
    }
}
