/*
 * Represents one scattered-access component: an optional component name, a variable specification
 * and an optional alternate access. GetBytes writes them in that order as context-specific [0]
 * primitive, [1] constructed and [2] constructed, and leaves out optional parts that are null.
 * Parse walks the content element by element and dispatches on each tag number to a private
 * parser. That parser checks the full identifier, parses the content with the child type, and
 * moves data past the element. The convenience constructors chain into the three-argument one,
 * passing null for omitted optional parts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Connection.Protocols.ASN_1;
using Connection.Properties;

namespace Connection.Protocols.MMS
{
    public class MmsScatteredAccessDescriptionComponent
    {
        /// <summary>
        /// Optional. When null, GetBytesComponentName emits nothing and no [0] element appears.
        /// </summary>
        public MmsIdentifier componentName { get; set; }
        /// <summary>
        /// GetBytesVariableSpecification dereferences this without a null check, so it must be set
        /// before GetBytes is called.
        /// </summary>
        public MmsVariableSpecification variableSpecification { get; set; }
        /// <summary>
        /// Optional. When null, no [2] element is written.
        /// </summary>
        public MmsAlternateAccess alternateAccess { get; set; }

        public MmsScatteredAccessDescriptionComponent()
        {
        }

        public MmsScatteredAccessDescriptionComponent(MmsVariableSpecification _variableSpecification) :
            this(null, _variableSpecification, null)
        {
        }

        public MmsScatteredAccessDescriptionComponent(MmsIdentifier _componentName, MmsVariableSpecification _variableSpecification) :
            this(_componentName, _variableSpecification, null)
        {
        }

        public MmsScatteredAccessDescriptionComponent(MmsVariableSpecification _variableSpecification, MmsAlternateAccess _alternateAccess) :
            this(null, _variableSpecification, _alternateAccess)
        {
        }

        /// <summary>
        /// Every other constructor routes here, so null in either optional argument means that part
        /// is left out of the encoding.
        /// </summary>
        public MmsScatteredAccessDescriptionComponent(MmsIdentifier _componentName, MmsVariableSpecification _variableSpecification, MmsAlternateAccess _alternateAccess)
        {
            componentName = _componentName;

            variableSpecification = _variableSpecification;

            alternateAccess = _alternateAccess;
        }

        private List<byte> GetBytesComponentName()
        {
            if (componentName == null)
            {
                return new List<byte>();
            }

            BER berComponentName = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, 0, componentName.GetBytes());

            return berComponentName.GetBytes();
        }

        // Obligatorio
        private List<byte> GetBytesVariableSpecification()
        {
            // The specification's bytes are wrapped in [1] constructed, the identifier
            // ParseVariableSpecification requires on input.
            BER berVariableSpecification = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, 1, variableSpecification.GetBytes());

            return berVariableSpecification.GetBytes();
        }

        private List<byte> GetBytesAlternateAccess()
        {
            if (alternateAccess == null)
            {
                return new List<byte>();
            }

            // The alternate access is wrapped in [2] constructed. Its own GetBytes supplies the
            // inner content that ParseAlternateAccess later hands to MmsAlternateAccess.Parse.
            BER berAlternateAccess = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, 2, alternateAccess.GetBytes());

            return berAlternateAccess.GetBytes();
        }

        public List<byte> GetBytes()
        {
            // The order is fixed as name, then specification, then alternate access, although
            // Parse accepts the elements in any order.
            List<byte> list = new List<byte>();

            list.AddRange(GetBytesComponentName());
            list.AddRange(GetBytesVariableSpecification());
            list.AddRange(GetBytesAlternateAccess());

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

            // The dispatch in Parse looked only at the tag number, so the class and primitive flag
            // are checked here. For example, a [0] constructed element fails at this point with
            // the comparison text appended.
            string Compare = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, 0,
                berComponentName.Identifier.Class, berComponentName.Identifier.Type, berComponentName.Identifier.TagNumber);

            if (Compare == string.Empty)
            {
                // The identifier parser gets only the content bytes of the [0] element, not its
                // header.
                List<byte> dataComponentName = berComponentName.Data;

                componentName = new MmsIdentifier();

                if (!componentName.Parse(ref message, ref dataComponentName))
                {
                    return false;
                }
            }
            else
            {
                message = string.Format("{0}: {1}", message, Compare);
                return false;
            }

            // Removes the whole [0] element so the next pass of the loop in Parse reads the
            // following element.
            data = data.Skip(berComponentName.Length).ToList();

            return true;
        }

        private bool ParseVariableSpecification(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->VariableSpecification", message);

            BER ber = new BER(data);

            if (ber.InvalidStructure)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }

            // A [1] element that is not constructed is rejected here, even though the tag number
            // already routed it to this method.
            string Compare = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, 1,
                ber.Identifier.Class, ber.Identifier.Type, ber.Identifier.TagNumber);

            if (Compare == string.Empty)
            {
                List<byte> dataVariableSpec = ber.Data;

                variableSpecification = new MmsVariableSpecification();

                if (!variableSpecification.Parse(ref message, ref dataVariableSpec))
                {
                    return false;
                }
            }
            else
            {
                message = string.Format("{0}: {1}", message, Compare);
                return false;
            }

            // Moves past the specification element so its bytes are not read again on the next
            // loop pass.
            data = data.Skip(ber.Length).ToList();

            return true;
        }

        private bool ParseAlternateAccess(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->AlternateAccess", message);

            BER ber = new BER(data);

            if (ber.InvalidStructure)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }

            // The [2] tag must also be constructed. Any other class or type fails with the
            // comparison text.
            string Compare = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, 2,
                ber.Identifier.Class, ber.Identifier.Type, ber.Identifier.TagNumber);

            if (Compare == string.Empty)
            {
                List<byte> dataAA = ber.Data;

                alternateAccess = new MmsAlternateAccess();

                if (!alternateAccess.Parse(ref message, ref dataAA))
                {
                    return false;
                }
            }
            else
            {
                message = string.Format("{0}: {1}", message, Compare);
                return false;
            }

            // Moves past the alternate-access element, matching the other two helpers, so the loop
            // in Parse always makes progress on success.
            data = data.Skip(ber.Length).ToList();

            return true;
        }

        /// <summary>
        /// The variable specification is not required to be present. If it is absent, the property
        /// keeps its prior value, which is null after the parameterless constructor. A repeated tag
        /// replaces the earlier value.
        /// </summary>
        public bool Parse(ref string message, ref List<byte> data)
        {
            string messageBase = string.Format("{0}->MmsScatteredAccessDescription", message);
            message = messageBase;

            // Only the first element's structure is checked up front. Each helper checks its own
            // element again.
            BER ber = new BER(data);

            if (ber.InvalidStructure)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }

            while (data.Count > 0)
            {
                // Restores the base path before each element, so a failure message names only the
                // element that failed, not the ones that came before it.
                message = messageBase;
                ber = new BER(data);
                MmsScatteredAccessDescriptionParameters tag = (MmsScatteredAccessDescriptionParameters)ber.Identifier.TagNumber;

                switch (tag)
                {
                    case MmsScatteredAccessDescriptionParameters.componentName:
                        if (!ParseComponentName(ref message, ref data))
                        {
                            return false;
                        }

                        break;

                    case MmsScatteredAccessDescriptionParameters.variableSpecification:
                        if (!ParseVariableSpecification(ref message, ref data))
                        {
                            return false;
                        }

                        break;

                    case MmsScatteredAccessDescriptionParameters.alternateAccess:
                        if (!ParseAlternateAccess(ref message, ref data))
                        {
                            return false;
                        }

                        break;

                    // An unknown tag number stops the parse with the generic ASN.1 error, and its
                    // bytes are left unconsumed in data.
                    default:
                        message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                        return false;
                }
            }

            return true;
        }
    }
}
