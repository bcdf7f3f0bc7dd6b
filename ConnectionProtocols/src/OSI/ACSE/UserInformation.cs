/*
 * Encodes and decodes user information as a run of universal constructed EXTERNAL elements, each
 * holding one External's GetBytes output. GetBytes emits one such element per item with no outer
 * wrapper; ApduAarq supplies that wrapper as tag [30]. Parse reads a single EXTERNAL element and
 * hands its contents to External.Parse.
 */
using Connection.Protocols.ASN_1;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Connection.Protocols.OSI.ACSE
{
    public class UserInformation
    {
        public List<External> externals { get; set; }

        public UserInformation() 
        {
            
        }

        public UserInformation(List<External> _externals) 
        {
            this.externals = _externals;
        }

        /// <summary>
        /// Requires externals to be non-null, and an empty list produces no bytes.
        /// </summary>
        public List<byte> GetBytes()
        {
            var berInformation = new List<byte>();

            foreach (var external in externals)
            {
                var beruInformation = new BER(Asn1BerClassOfTag.Universal,
                                            Asn1BerType.Constructed,
                                            (int)Asn1BerUniversalTag.External, //userinformation
                                            external.GetBytes());
                berInformation.AddRange(beruInformation.GetBytes());
            }
            return berInformation;
        }

        public bool Parse(ref string message, ref List<byte> data)
        {
            var go_up = $"{message}->Association-information";

            var berInformation = new BER(data);

            if (berInformation.InvalidStructure)
            {
                message = $"{message}: {Properties.Localization.Asn1ParseError}";
                return false;
            }

            var e = BER.CompareIdentifier(Asn1BerClassOfTag.Universal,
                Asn1BerType.Constructed,
                (int)Asn1BerUniversalTag.External,
                berInformation.Identifier.Class,
                berInformation.Identifier.Type,
                berInformation.Identifier.TagNumber);

            // Only the first element of data is examined and it must be a universal constructed
            // EXTERNAL; any later elements remain in data for the caller.
            if (e == String.Empty)
            {
                var dAssociationInformation = berInformation.Data;
                this.externals = new List<External>();
                // External.Parse keeps consuming until its list is empty, so non-empty contents
                // yield exactly one External on success. Empty contents leave externals as an
                // empty list.
                while (dAssociationInformation.Count > 0)
                {
                    message = go_up;
                    var external = new External();

                    if (!external.Parse(ref message, ref dAssociationInformation))
                    {
                        return false;
                    }

                    externals.Add(external);
                }
            }
            else
            {
                message = $"{message}: {e}";
                return false;
            }
            data = data.Skip(berInformation.Length).ToList();
            return true;
        }
    }
}
