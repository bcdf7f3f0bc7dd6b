/*
 * Holds the contents of a context-specific constructed [0] element. GetBytes wraps encodingData in
 * that tag. Parse reads the first BER element of a list, requires that tag, stores its contents
 * and advances the list past it.
 */
using Connection.Protocols.ASN_1;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Connection;
using System.Diagnostics.Eventing.Reader;

namespace Connection.Protocols.OSI.ACSE
{
    public class Encoding
    {
        public EncodingType encoding { get; set; }
        public List<byte> encodingData { get; set; }

        public Encoding()
        {

        }

        public Encoding(EncodingType encodingType, List<byte> data)
        {
            encoding = encodingType;
            encodingData = data;
        }

        public List<byte> GetBytes()
        {
            var bereDE = new BER(Asn1BerClassOfTag.ContextSpecific,
                    Asn1BerType.Constructed,
                    0,
                    encodingData);
            
            return bereDE.GetBytes();
        }

        /// <summary>
        /// On success message keeps the appended "-&gt;Encoding" step. On a structure error or tag
        /// mismatch the reason follows a colon, false is returned and data is left as it was.
        /// </summary>
        public bool Parse(ref string message, ref List<byte> data)
        {
            message = $"{message}->Encoding";
            var beres = new BER(data);

            if (beres.InvalidStructure)
            {
                message = $"{message}: {Properties.Localization.Asn1ParseError}";
                return false;
            }

            var e = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific,
                Asn1BerType.Constructed,
                0,
                beres.Identifier.Class,
                beres.Identifier.Type,
                beres.Identifier.TagNumber);

            if (e == String.Empty)
            {
                encodingData = beres.Data;
            }
            else
            {
                message = $"{message}: {e}";
                return false;
            }

            // Advancing data here is what lets the loop in External.Parse move on to the next
            // element.
            data = data.Skip(beres.Length).ToList();
            return true;
        }
    }
}
