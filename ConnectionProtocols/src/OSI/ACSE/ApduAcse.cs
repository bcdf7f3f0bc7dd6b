/*
 * Identifies which ACSE APDU a byte list holds by reading its outer BER element. On success it
 * replaces the list with that element's contents, ready for the type-specific parser.
 */
using Connection.Protocols.ASN_1;
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace Connection.Protocols.OSI.ACSE
{
    public class ApduAcse
    {
        public static ApduAcseType GetType(ref string message, ref List<byte> data)
        {
            var berAarq = new BER(data);
            if (berAarq.InvalidStructure)
            {
                message = $"{message} ApduAcse: ASN.1 (Ошибка разбора)";
                return ApduAcseType.unknown;
            }

            // Only class and type are compared here; the tag number selects the APDU type, and
            // numbers from 5 up are rejected, so tag 3 returns (ApduAcseType)3 with data replaced
            // by the contents.
            var test = BER.CompareIdentifier(Asn1BerClassOfTag.Application, Asn1BerType.Constructed, berAarq.Identifier.Class, berAarq.Identifier.Type);
            if (test == String.Empty)
            {
                if (berAarq.Identifier.TagNumber >= 5)
                {
                    message = $"{message} ApduAcse: Тип Apdu Acse не поддерживается";
                    return ApduAcseType.unknown;
                }
            }
            else
            {
                message = $"{message} ApduAcse: {test}";
                return ApduAcseType.unknown;
            }
            data = berAarq.Data;
            return (ApduAcseType)berAarq.Identifier.TagNumber;
        }
    }
}
