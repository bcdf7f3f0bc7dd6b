/*
 * Encodes and decodes the parts of an MMS service error as BER elements: the others and vmdState
 * error class choices, the ServiceError container with its tagged fields, and several additional
 * service error variants for unit control and event condition list references. Most Parse methods
 * follow one pattern. They build a BER view of the front of the list, reject an invalid structure,
 * and compare the identifier with the expected class, form and tag. They then decode the content
 * and drop the consumed bytes, so the caller's list starts at the next element. A failure returns
 * false and leaves a breadcrumb path in message, built from '->Name' segments, with the failing
 * step's reason at the end. ServiceError.Parse calls ParseParameters until the list is empty,
 * which dispatches on the outer tag to a field parser, and ParseErrorClass picks an ErrorClass
 * subclass from the inner tag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Connection.Protocols.ASN_1;
using Connection.Properties;

namespace Connection.Protocols.MMS
{
    /// <summary>
    /// The 'others' choice of an error class: an MMS integer carried in a context-specific
    /// primitive element whose tag number is the ErrorClassType.others value.
    /// </summary>
    public class OthersErrorClass : ErrorClass
    {
        public override ErrorClassType Type { get { return ErrorClassType.others; } }

        /// <summary>
        /// Null until set by the constructor or a successful Parse; GetBytes dereferences it.
        /// </summary>
        public MmsInteger Error { get; set; }

        public OthersErrorClass() { }

        public OthersErrorClass(MmsInteger error)
        {
            Error = error;
        }

        /// <summary>
        /// Wraps the integer's own encoding as the content of a context-specific primitive element
        /// tagged with Type, so Parse on the result expects that same tag.
        /// </summary>
        public override List<byte> GetBytes()
        {
            var berObj = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, (int)Type, Error.GetBytes());

            return berObj.GetBytes();
        }

        /// <summary>
        /// Reads one element from the front of data. On success, berObj.Length bytes are removed
        /// from data. On failure, data is left as it was and message ends with the reason.
        /// </summary>
        public override bool Parse(ref string message, ref List<byte> data)
        {
            // The name is appended before any check, so every failure message below carries the
            // full path.
            message = String.Format("{0}->OthersErrorClass", message);
            var berObj = new BER(data);
            if (berObj.InvalidStructure)
            {
                message = String.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }

            // Class, form and tag number are all compared, so any element not tagged with Type is
            // rejected here.
            var mismatch = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, (int)Type,
                berObj.Identifier.Class, berObj.Identifier.Type, berObj.Identifier.TagNumber);
            // CompareIdentifier reports a mismatch as text; an empty string is how a match is
            // signalled.
            if (mismatch == string.Empty)
            {
                var content = berObj.Data;
                // An empty content is rejected before MmsInteger is asked to read it.
                if (content.Count < 1)
                {
                    message = String.Format("{0}: {1}", message, "Значение не может быть меньше 1 байта");
                    return false;
                }

                // Error is replaced before its parse, so after a failed parse it holds a new
                // MmsInteger rather than the previous value.
                Error = new MmsInteger();
                if (!Error.Parse(ref message, ref content))
                    return false;
            }
            else
            {
                message = String.Format("{0}: {1}", message, mismatch);
                return false;
            }

            // Consumes exactly this element, leaving any following elements in data for the
            // caller.
            data = data.Skip(berObj.Length).ToList();

            return true;
        }
    }

    /// <summary>
    /// The vmdState choice: its content is a single enumerated byte rather than a nested integer.
    /// </summary>
    public class VmdStateErrorClass : ErrorClass
    {
        public override ErrorClassType Type { get { return ErrorClassType.vmdState; } }

        public VmdStateErrorClassParameters Error { get; set; }

        public VmdStateErrorClass() { }

        public VmdStateErrorClass(VmdStateErrorClassParameters error)
        {
            Error = error;
        }

        public override List<byte> GetBytes()
        {
            // The content is the enum value cast to one byte; for example a value of 2 gives
            // content 0x02 under the vmdState tag.
            var berObj = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, (int)Type, new List<byte>() { (byte)Error });

            return berObj.GetBytes();
        }

        public override bool Parse(ref string message, ref List<byte> data)
        {
            message = String.Format("{0}->VmdStateErrorClass", message);
            var berObj = new BER(data);
            if (berObj.InvalidStructure)
            {
                message = String.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }

            var mismatch = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, (int)Type,
                berObj.Identifier.Class, berObj.Identifier.Type, berObj.Identifier.TagNumber);
            if (mismatch == string.Empty)
            {
                // An empty content has no value byte to read.
                if (berObj.Data.Count < 1)
                {
                    message = String.Format("{0}: {1}", message, "Значение не может быть меньше 1 байта");
                    return false;
                }
                // Only values 0 to 4 pass; a first byte of 5 fails with a limit of 4 in the
                // message. Bytes after the first are not read.
                if (berObj.Data.First() > 4)
                {
                    message = String.Format("{0}: {1} {2}", message, "Значение не может быть больше", (byte)4);
                    return false;
                }

                // The checked byte is cast straight to the enum, so 0 to 4 map onto
                // VmdStateErrorClassParameters by number.
                Error = (VmdStateErrorClassParameters)berObj.Data.First();
            }
            else
            {
                message = String.Format("{0}: {1}", message, mismatch);
                return false;
            }

            data = data.Skip(berObj.Length).ToList();

            return true;
        }
    }

    /// <summary>
    /// Has no fields or behaviour beyond its default constructor.
    /// </summary>
    public class Modifier
    {
        public Modifier() { }
    }

    /// <summary>
    /// Service error container with four fields, each encoded by GetBytes under its own
    /// context-specific tag 0 to 3, in that order.
    /// </summary>
    public class ServiceError
    {
        /// <summary>
        /// Set by ParseErrorClass to the subclass picked from the inner tag number.
        /// </summary>
        public ErrorClass errorClass { get; set; }
        /// <summary>
        /// Optional; when null, GetBytes leaves this field out.
        /// </summary>
        public MmsInteger additionalCode { get; set; }
        public MmsVisibleString additionalDescription { get; set; }
        /// <summary>
        /// Always written by GetBytes, unlike the two optional fields above.
        /// </summary>
        public ServiceSpecificInfo serviceSpecificInfo { get; set; }

        /// <summary>
        /// For the two ErrorClass subclasses shown here, the inner bytes are already a tagged
        /// element, so the result nests two context-specific elements: tag 0 outside, the class's
        /// Type tag inside.
        /// </summary>
        private List<byte> GetBytesErrorClass()
        {
            var berObj = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, 0, errorClass.GetBytes());

            return berObj.GetBytes();
        }

        /// <summary>
        /// Tag 1 wraps the additional code; ParseAdditionalCode expects this same tag 1 at the
        /// start of the content it is given.
        /// </summary>
        private List<byte> GetBytesAdditionalCode()
        {
            var berObj = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, 1, additionalCode.GetBytes());

            return berObj.GetBytes();
        }

        private List<byte> GetBytesAdditionalDescription()
        {
            var berObj = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, 2, additionalDescription.GetBytes());

            return berObj.GetBytes();
        }

        private List<byte> GetBytesServiceSpecificInfo()
        {
            var berObj = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, 3, serviceSpecificInfo.GetBytes());

            return berObj.GetBytes();
        }

        /// <summary>
        /// Concatenates the fields in tag order 0, 1, 2, 3. With only an error class and a base
        /// ServiceSpecificInfo, the output is the tag 0 element followed by a tag 3 element with
        /// empty content.
        /// </summary>
        public List<byte> GetBytes()
        {
            List<byte> result = new List<byte>();
            result.AddRange(GetBytesErrorClass());
            if (additionalCode != null)
                result.AddRange(GetBytesAdditionalCode());
            if (additionalDescription != null)
                result.AddRange(GetBytesAdditionalDescription());
            result.AddRange(GetBytesServiceSpecificInfo());

            return result;
        }

        /// <summary>
        /// Decodes the error class from the content of the outer element. Class and form are
        /// compared here, but the tag number is left free so the switch can pick the subclass. The
        /// subclass then parses the same bytes and checks the tag against its own Type.
        /// </summary>
        public bool ParseErrorClass(ref string message, ref List<byte> data)
        {
            message = String.Format("{0}->ErrorClass", message);
            var berObj = new BER(data);
            if (berObj.InvalidStructure)
            {
                message = String.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }

            var mismatch = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive,
                berObj.Identifier.Class, berObj.Identifier.Type);
            if (mismatch == string.Empty)
            {
                // The chosen class parses the same element again, so each class sees a tag equal
                // to its own Type.
                var elementBytes = data;
                // elementBytes starts as the same list reference as data; whatever the subclass
                // trims from it does not shorten data, which is trimmed below by berObj.Length.
                switch ((ErrorClassType)berObj.Identifier.TagNumber)
                {
                    case ErrorClassType.vmdState: errorClass = new VmdStateErrorClass(); if (!errorClass.Parse(ref message, ref elementBytes)) return false; break;
                    case ErrorClassType.applicationReference: errorClass = new ApplicationReferenceErrorClass(); if (!errorClass.Parse(ref message, ref elementBytes)) return false; break;
                    case ErrorClassType.definition: errorClass = new DefinitionErrorClass(); if (!errorClass.Parse(ref message, ref elementBytes)) return false; break;
                    case ErrorClassType.resource: errorClass = new ResourceErrorClass(); if (!errorClass.Parse(ref message, ref elementBytes)) return false; break;
                    case ErrorClassType.service: errorClass = new ServiceErrorClass(); if (!errorClass.Parse(ref message, ref elementBytes)) return false; break;
                    case ErrorClassType.servicePreempt: errorClass = new ServicePreemptErrorClass(); if (!errorClass.Parse(ref message, ref elementBytes)) return false; break;
                    case ErrorClassType.timeResolution: errorClass = new TimeResolutionErrorClass(); if (!errorClass.Parse(ref message, ref elementBytes)) return false; break;
                    case ErrorClassType.access: errorClass = new AccessErrorClass(); if (!errorClass.Parse(ref message, ref elementBytes)) return false; break;
                    case ErrorClassType.initiate: errorClass = new InitiateErrorClass(); if (!errorClass.Parse(ref message, ref elementBytes)) return false; break;
                    case ErrorClassType.conclude: errorClass = new ConcludeErrorClass(); if (!errorClass.Parse(ref message, ref elementBytes)) return false; break;
                    case ErrorClassType.cancel: errorClass = new CancelErrorClass(); if (!errorClass.Parse(ref message, ref elementBytes)) return false; break;
                    case ErrorClassType.file: errorClass = new FileErrorClass(); if (!errorClass.Parse(ref message, ref elementBytes)) return false; break;
                    case ErrorClassType.others: errorClass = new OthersErrorClass(); if (!errorClass.Parse(ref message, ref elementBytes)) return false; break;
                    // Tag numbers with no ErrorClass subclass fail with a message naming the
                    // number.
                    default:
                        message = String.Format("{0}: ASN.1 ({1} - {2})", message, "Недопустимый TagNumber", berObj.Identifier.TagNumber);
                        return false;
                }
            }
            else
            {
                message = String.Format("{0}: {1}", message, mismatch);
                return false;
            }

            // Drops the error class element here, since the subclass's trimming applied to
            // elementBytes only.
            data = data.Skip(berObj.Length).ToList();

            return true;
        }

        /// <summary>
        /// Expects a context-specific primitive element with tag 1 at the start of data and hands
        /// its content to MmsInteger.
        /// </summary>
        public bool ParseAdditionalCode(ref string message, ref List<byte> data)
        {
            message = String.Format("{0}->AdditionalCode", message);
            var berObj = new BER(data);
            if (berObj.InvalidStructure)
            {
                message = String.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }

            var mismatch = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, 1,
                berObj.Identifier.Class, berObj.Identifier.Type, berObj.Identifier.TagNumber);
            if (mismatch == string.Empty)
            {
                var content = berObj.Data;

                additionalCode = new MmsInteger();
                if (!additionalCode.Parse(ref message, ref content))
                    return false;
            }
            else
            {
                message = String.Format("{0}: {1}", message, mismatch);
                return false;
            }

            data = data.Skip(berObj.Length).ToList();

            return true;
        }

        /// <summary>
        /// Same pattern as ParseAdditionalCode, with tag 2 and an MmsVisibleString.
        /// </summary>
        public bool ParseAdditionalDescription(ref string message, ref List<byte> data)
        {
            message = String.Format("{0}->AdditionalDescription", message);
            var berObj = new BER(data);
            if (berObj.InvalidStructure)
            {
                message = String.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }

            var mismatch = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, 2,
                berObj.Identifier.Class, berObj.Identifier.Type, berObj.Identifier.TagNumber);
            if (mismatch == string.Empty)
            {
                var content = berObj.Data;

                additionalDescription = new MmsVisibleString();
                if (!additionalDescription.Parse(ref message, ref content))
                    return false;
            }
            else
            {
                message = String.Format("{0}: {1}", message, mismatch);
                return false;
            }

            data = data.Skip(berObj.Length).ToList();

            return true;
        }

        /// <summary>
        /// Same pattern with tag 3. The base ServiceSpecificInfo created here parses without
        /// reading its content, so the tag 3 element's content is skipped as a whole.
        /// </summary>
        public bool ParseServiceSpecificInfo(ref string message, ref List<byte> data)
        {
            message = String.Format("{0}->ServiceSpecificInfo", message);
            var berObj = new BER(data);
            if (berObj.InvalidStructure)
            {
                message = String.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;

            }

            var mismatch = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, 3,
                berObj.Identifier.Class, berObj.Identifier.Type, berObj.Identifier.TagNumber);
            if (mismatch == string.Empty)
            {
                var content = berObj.Data;

                serviceSpecificInfo = new ServiceSpecificInfo();
                if (!serviceSpecificInfo.Parse(ref message, ref content))
                    return false;
            }
            else
            {
                message = String.Format("{0}: {1}", message, mismatch);
                return false;
            }

            data = data.Skip(berObj.Length).ToList();

            return true;
        }

        /// <summary>
        /// Reads one outer element and dispatches on its tag number to the matching field parser,
        /// passing only that element's content. The whole outer element is then removed from data,
        /// whatever amount of its content the field parser read.
        /// </summary>
        public bool ParseParameters(ref string message, ref List<byte> data)
        {
            var berObj = new BER(data);
            if (berObj.InvalidStructure)
            {
                message = String.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }

            var itemType = berObj.Identifier.Class;
            switch (itemType)
            {
                case Asn1BerClassOfTag.ContextSpecific:
                    var content = berObj.Data;
                    // The tag number is cast to ServiceErrorParameters; numbers with no matching
                    // case reach default and fail.
                    switch ((ServiceErrorParameters)berObj.Identifier.TagNumber)
                    {
                        case ServiceErrorParameters.errorClass: if (!ParseErrorClass(ref message, ref content)) return false; break;
                        case ServiceErrorParameters.additionalCode: if (!ParseAdditionalCode(ref message, ref content)) return false; break;
                        case ServiceErrorParameters.additionalDescription: if (!ParseAdditionalDescription(ref message, ref content)) return false; break;
                        case ServiceErrorParameters.serviceSpecificInfo: if (!ParseServiceSpecificInfo(ref message, ref content)) return false; break;
                        default:
                            message = String.Format("{0}: ASN.1 ({1} - {2})", message, "Недопустимый TagNumber", berObj.Identifier.TagNumber);
                            return false;
                    }
                    break;
                // Any class other than context-specific fails with a message naming the class.
                default:
                    message = String.Format("{0}: ASN.1 ({1} - {2})", message, "Недопустимый Class", berObj.Identifier.Class);
                    return false;
            }

            data = data.Skip(berObj.Length).ToList();

            return true;
        }

        /// <summary>
        /// Parses fields until data is empty, in whatever order and number they appear; a repeated
        /// field overwrites the earlier value. Empty input returns true with every field left null.
        /// </summary>
        public bool Parse(ref string message, ref List<byte> data)
        {
            var prefix = String.Format("{0}->ServiceError", message);
            message = prefix;
            while (data.Count > 0)
            {
                // Resets message to the ServiceError prefix on each pass, so a failure reports
                // only the path of the failing field and not those already parsed.
                message = prefix;
                if (!ParseParameters(ref message, ref data))
                    return false;
            }

            data = data.Skip(data.Count).ToList();

            return true;
        }
    }

    /// <summary>
    /// Base for service-specific information; Type and both methods are virtual, and this base
    /// encodes to no bytes.
    /// </summary>
    public class ServiceSpecificInfo
    {
        public virtual ServiceSpecificInfoType Type { get; set; }

        public ServiceSpecificInfo() { }

        public virtual List<byte> GetBytes()
        {
            return new List<byte>();
        }

        /// <summary>
        /// Appends its name and succeeds without reading or trimming data.
        /// </summary>
        public virtual bool Parse(ref string message, ref List<byte> data)
        {
            message = String.Format("{0}->ServiceSpecificInfo", message);
            return true;
        }
    }

    /// <summary>
    /// Additional service error for addECLReference whose content is an object name with no tag of
    /// its own.
    /// </summary>
    public class AddEventConditionListReferenceError : AdditionalServiceError
    {
        public override AdditionalServiceErrorType Error { get { return AdditionalServiceErrorType.addECLReference; } }
        public MmsObjectName objectName { get; set; }

        public AddEventConditionListReferenceError() { }

        public AddEventConditionListReferenceError(MmsObjectName _objectName)
        {
            objectName = _objectName;
        }

        /// <summary>
        /// Returns the object name's encoding as is, with no wrapping element.
        /// </summary>
        public override List<byte> GetBytes()
        {
            return objectName.GetBytes();
        }

        /// <summary>
        /// Reads an object name from the front of data and then clears data, so any bytes after the
        /// name are discarded.
        /// </summary>
        public override bool Parse(ref string message, ref List<byte> data)
        {
            message = String.Format("{0}->AddEventConditionListReferenceError", message);
            objectName = new MmsObjectName();
            objectName.Parse(ref message, ref data);

            data = data.Skip(data.Count).ToList();

            return true;
        }
    }

    /// <summary>
    /// Additional service error for deleteUC: the tag number of a context-specific constructed
    /// element selects SubError, and the content is an identifier.
    /// </summary>
    public class DeleteUnitControlError : AdditionalServiceError
    {
        public override AdditionalServiceErrorType Error { get { return AdditionalServiceErrorType.deleteUC; } }

        public DeleteUnitControlErrorType SubError { get; set; }
        public MmsIdentifier identifier { get; set; }

        public DeleteUnitControlError() { }

        public DeleteUnitControlError(DeleteUnitControlErrorType subError, MmsIdentifier _identifier)
        {
            SubError = subError;
            identifier = _identifier;
        }

        /// <summary>
        /// SubError becomes the tag number; for example a value of 1 gives a constructed
        /// context-specific element with tag 1 around the identifier's bytes.
        /// </summary>
        public override List<byte> GetBytes()
        {
            var berObj = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, (int)SubError, identifier.GetBytes());

            return berObj.GetBytes();
        }

        /// <summary>
        /// Compares class and form only, then reads the tag number as SubError, so the element's
        /// tag number is the sub-error itself rather than a content byte.
        /// </summary>
        public override bool Parse(ref string message, ref List<byte> data)
        {
            message = String.Format("{0}->InitiateUnitControlError", message);
            var berObj = new BER(data);
            if (berObj.InvalidStructure)
            {
                message = String.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }

            var mismatch = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed,
                berObj.Identifier.Class, berObj.Identifier.Type);
            if (mismatch == string.Empty)
            {
                // Tag numbers 0 and 1 are accepted; a tag of 2 fails with a limit of 1 in the
                // message.
                if (berObj.Identifier.TagNumber > 1)
                {
                    message = String.Format("{0}: {1} {2}", message, "Значение не может быть больше", 1);
                    return false;
                }
                SubError = (DeleteUnitControlErrorType)berObj.Identifier.TagNumber;

                var content = berObj.Data;

                identifier = new MmsIdentifier();
                if (!identifier.Parse(ref message, ref content))
                    return false;
            }
            else
            {
                message = String.Format("{0}: {1}", message, mismatch);
                return false;
            }

            data = data.Skip(berObj.Length).ToList();

            return true;
        }
    }

    /// <summary>
    /// startUC variant whose SubError is fixed to programInvocationState; its content is one state
    /// byte.
    /// </summary>
    public class ProgramInvocationStateStartUnitControlError : StartUnitControlError
    {
        public override StartUnitControlErrorType SubError { get { return StartUnitControlErrorType.programInvocationState; } }
        public ProgramInvocationState state { get; set; }

        public ProgramInvocationStateStartUnitControlError() { }

        public ProgramInvocationStateStartUnitControlError(ProgramInvocationState _state)
        {
            state = _state;
        }

        /// <summary>
        /// Encodes the state as a one-byte content inside a constructed element tagged with
        /// SubError.
        /// </summary>
        public override List<byte> GetBytes()
        {
            var berObj = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, (int)SubError, new List<byte>() { (byte)state });

            return berObj.GetBytes();
        }

        public override bool Parse(ref string message, ref List<byte> data)
        {
            message = String.Format("{0}->ProgramInvocationState", message);
            var berObj = new BER(data);
            if (berObj.InvalidStructure)
            {
                message = String.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }

            // The tag must equal the programInvocationState value exactly, since SubError here is
            // a constant.
            var mismatch = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, (int)SubError,
                berObj.Identifier.Class, berObj.Identifier.Type, berObj.Identifier.TagNumber);
            if (mismatch == string.Empty)
            {
                var content = berObj.Data;
                if (content.Count < 1)
                {
                    message = String.Format("{0}: {1}", message, "Значение не может быть меньше 1 байта");
                    return false;
                }
                // State bytes 0 to 8 are accepted and 9 or above fails; only the first byte is
                // read.
                if (content.First() > 8)
                {
                    message = String.Format("{0}: {1} {2}", message, "Значение не может быть больше", (byte)8);
                    return false;
                }

                state = (ProgramInvocationState)content.First();
            }
            else
            {
                message = String.Format("{0}: {1}", message, mismatch);
                return false;
            }

            data = data.Skip(berObj.Length).ToList();

            return true;
        }
    }

    /// <summary>
    /// startUC variant whose SubError is fixed to programInvocationName; its content is an
    /// identifier.
    /// </summary>
    public class ProgramInvocationNameStartUnitControlError : StartUnitControlError
    {
        public override StartUnitControlErrorType SubError { get { return StartUnitControlErrorType.programInvocationName; } }
        public MmsIdentifier identifier { get; set; }

        public ProgramInvocationNameStartUnitControlError() { }

        public ProgramInvocationNameStartUnitControlError(MmsIdentifier _identifier)
        {
            identifier = _identifier;
        }

        public override List<byte> GetBytes()
        {
            var berObj = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, (int)SubError, identifier.GetBytes());

            return berObj.GetBytes();
        }

        public override bool Parse(ref string message, ref List<byte> data)
        {
            message = String.Format("{0}->ProgramInvocationName", message);
            var berObj = new BER(data);
            if (berObj.InvalidStructure)
            {
                message = String.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }

            // Requires the programInvocationName tag exactly, so an element tagged as
            // programInvocationState fails here.
            var mismatch = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, (int)SubError,
                berObj.Identifier.Class, berObj.Identifier.Type, berObj.Identifier.TagNumber);
            if (mismatch == string.Empty)
            {
                var content = berObj.Data;

                identifier = new MmsIdentifier();
                if (!identifier.Parse(ref message, ref content))
                    return false;
            }
            else
            {
                message = String.Format("{0}: {1}", message, mismatch);
                return false;
            }

            data = data.Skip(berObj.Length).ToList();

            return true;
        }
    }

    /// <summary>
    /// Base for stopUC errors; SubError is virtual so a subclass can fix it, and this class adds no
    /// encoding of its own.
    /// </summary>
    public class StopUnitControlError : AdditionalServiceError
    {
        public override AdditionalServiceErrorType Error { get { return AdditionalServiceErrorType.stopUC; } }
        public virtual StopUnitControlErrorType SubError { get; set; }

        public StopUnitControlError() { }
    }

    /// <summary>
    /// Base for startUC errors; the two ProgramInvocation subclasses above override SubError with a
    /// constant and supply their own GetBytes and Parse.
    /// </summary>
    public class StartUnitControlError : AdditionalServiceError
    {
        public override AdditionalServiceErrorType Error { get { return AdditionalServiceErrorType.startUC; } }
        public virtual StartUnitControlErrorType SubError { get; set; }

        public StartUnitControlError() { }
    }

    /// <summary>
    /// Additional service error for initiateUC, laid out like DeleteUnitControlError: tag number 0
    /// or 1 as SubError around an identifier.
    /// </summary>
    public class InitiateUnitControlError : AdditionalServiceError
    {
        public override AdditionalServiceErrorType Error { get { return AdditionalServiceErrorType.initiateUC; } }

        public InitiateUnitControlErrorType SubError { get; set; }
        public MmsIdentifier identifier { get; set; }   

        public InitiateUnitControlError() { }

        public InitiateUnitControlError(InitiateUnitControlErrorType subError, MmsIdentifier _identifier)
        {
            SubError = subError;
            identifier = _identifier;
        }

        public override List<byte> GetBytes()
        {
            var berObj = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, (int)SubError, identifier.GetBytes());

            return berObj.GetBytes();
        }

        public override bool Parse(ref string message, ref List<byte> data)
        {
            message = String.Format("{0}->InitiateUnitControlError", message);
            var berObj = new BER(data);
            if (berObj.InvalidStructure)
            {
                message = String.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }

            var mismatch = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed,
                berObj.Identifier.Class, berObj.Identifier.Type);
            if (mismatch == string.Empty)
            {
                // As in DeleteUnitControlError, the tag number itself is the sub-error and may
                // only be 0 or 1.
                if (berObj.Identifier.TagNumber > 1)
                {
                    message = String.Format("{0}: {1} {2}", message, "Значение не может быть больше", 1);
                    return false;
                }
                SubError = (InitiateUnitControlErrorType)berObj.Identifier.TagNumber;

                var content = berObj.Data;

                identifier = new MmsIdentifier();
                if (!identifier.Parse(ref message, ref content))
                    return false;
            }
            else
            {
                message = String.Format("{0}: {1}", message, mismatch);
                return false;
            }

            data = data.Skip(berObj.Length).ToList();

            return true;
        }
    }

    /// <summary>
    /// Additional service error for removeECLReference: tag number 0 or 1 selects SubError, and the
    /// content is an object name.
    /// </summary>
    public class RemoveEventConditionListReferenceError : AdditionalServiceError
    {
        public override AdditionalServiceErrorType Error { get { return AdditionalServiceErrorType.removeECLReference; } }
        public RemoveEventConditionListReferenceErrorType SubError { get; set; }
        public MmsObjectName objectName { get; set; }

        public RemoveEventConditionListReferenceError() { }

        public RemoveEventConditionListReferenceError(RemoveEventConditionListReferenceErrorType subError, MmsObjectName _objectName)
        {
            SubError = subError;
            objectName = _objectName;
        }

        public override List<byte> GetBytes()
        {
            var berObj = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, (int)SubError, objectName.GetBytes());

            return berObj.GetBytes();
        }

        /// <summary>
        /// The object name is read from this element's content, and only this element is removed
        /// from data.
        /// </summary>
        public override bool Parse(ref string message, ref List<byte> data)
        {
            message = String.Format("{0}->ServiceErrorClass", message);
            var berObj = new BER(data);
            if (berObj.InvalidStructure)
            {
                message = String.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }

            var mismatch = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed,
                berObj.Identifier.Class, berObj.Identifier.Type);
            if (mismatch == string.Empty)
            {
                // Tag numbers 0 and 1 are accepted; anything higher fails with a limit of 1 in the
                // message.
                if (berObj.Identifier.TagNumber > 1)
                {
                    message = String.Format("{0}: {1} {2}", message, "Значение не может быть больше", 1);
                    return false;
                }
                SubError = (RemoveEventConditionListReferenceErrorType)berObj.Identifier.TagNumber;

                var content = berObj.Data;

                objectName = new MmsObjectName();
                if (!objectName.Parse(ref message, ref content))
                    return false;
            }
            else
            {
                message = String.Format("{0}: {1}", message, mismatch);
                return false;
            }

            data = data.Skip(berObj.Length).ToList();

            return true;
        }
    }
}
