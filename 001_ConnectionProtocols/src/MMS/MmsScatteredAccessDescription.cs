using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Connection.Protocols.ASN_1;
using Connection.Properties;

namespace Connection.Protocols.MMS
{
    /// <summary>
    /// A list of scattered-access components. On the wire, each component is wrapped in its own
    /// context-specific primitive [1] element.
    /// </summary>
    public class MmsScatteredAccessDescription
    {
        public List<MmsScatteredAccessDescriptionComponent> components { get; set; }

        public MmsScatteredAccessDescription()
        {
        }

        public MmsScatteredAccessDescription(List<MmsScatteredAccessDescriptionComponent> _components)
        {
            components = _components;
        }

        public List<byte> GetBytes()
        {
            List<byte> list = new List<byte>();

            // An empty components list encodes to zero bytes.
            foreach(MmsScatteredAccessDescriptionComponent component in components)
            {
                BER ber_component = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, 1, component.GetBytes());

                list.AddRange(ber_component.GetBytes());
            }

            return list;
        }

        /// <summary>
        /// This reads a single [1] element and parses components from its contents until none
        /// remain, so every component in the list comes from that one element. Zero content bytes
        /// yields an empty list, not null.
        /// </summary>
        public bool Parse(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->ScatteredAccessDescription", message);

            BER ber = new BER(data);

            if (ber.InvalidStructure)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }

            string Compare = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, 1,
                ber.Identifier.Class, ber.Identifier.Type, ber.Identifier.TagNumber);

            if (Compare == string.Empty)
            {
                List<byte> dataComponents = ber.Data;

                components = new List<MmsScatteredAccessDescriptionComponent>();

                while (dataComponents.Count > 0)
                {
                    MmsScatteredAccessDescriptionComponent component = new MmsScatteredAccessDescriptionComponent();
                    if (!component.Parse(ref message, ref dataComponents))
                    {
                        return false;
                    }

                    components.Add(component);
                }
            }
            else
            {
                message = string.Format("{0}: {1}", message, Compare);
                return false;
            }

            // The outer buffer advances past the whole [1] element only after all of its contents
            // have parsed.
            data = data.Skip(ber.Length).ToList();

            return true;
        }
    }
}
