/*
 * Holds a list of scattered-access components and converts it to and from BER. GetBytes wraps each
 * component separately in context-specific primitive [1] and concatenates the results. Parse reads
 * one [1] element, turns its contents into components, and then recurses while the following
 * element is also [1], appending each nested result's components. Parsing any element that is not
 * [1] is left to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Connection.Protocols.ASN_1;
using Connection.Properties;

namespace Connection.Protocols.MMS
{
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

            // components must be set before GetBytes is called; a foreach over a null list throws.
            // For components A and B the output is [1]{A} followed by [1]{B}.
            foreach(MmsScatteredAccessDescriptionComponent component in components)
            {
                // Each component's own bytes are wrapped using the same class, primitive flag and
                // tag number that Parse compares against.
                BER ber_component = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, 1, component.GetBytes());

                list.AddRange(ber_component.GetBytes());
            }

            return list;
        }

        /// <summary>
        /// This reads consecutive [1] elements and parses components from each element's contents
        /// until none remain, so the list holds the components of all those elements. Zero content
        /// bytes yields an empty list, not null.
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

                // The component parser keeps reading until its list is empty, so on success one
                // pass consumes the whole content and each [1] element yields one component.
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

            // Advances past the [1] element just read before looking at what follows.
            data = data.Skip(ber.Length).ToList();

            if (data.Count > 0)
            {
                BER next = new BER(data);

                // An invalid or non-[1] next element stops the gathering. Those bytes stay at the
                // front of data, and the method still returns true.
                if (!next.InvalidStructure && BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, 1,
                    next.Identifier.Class, next.Identifier.Type, next.Identifier.TagNumber) == string.Empty)
                {
                    // Tracing [1]{A}[1]{B}: the outer call holds [A], this nested call returns
                    // [B], and the append gives [A, B]. Each consecutive element adds one level of
                    // recursion.
                    MmsScatteredAccessDescription rest = new MmsScatteredAccessDescription();
                    if (!rest.Parse(ref message, ref data))
                    {
                        return false;
                    }

                    components.AddRange(rest.components);
                }
            }

            return true;
        }
    }
}
