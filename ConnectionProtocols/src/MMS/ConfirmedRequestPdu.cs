/*
 * Models an MMS confirmed-request PDU and converts it between object form and BER-encoded bytes.
 * GetBytes joins the invoke ID, the modifier bytes and the service bytes, then wraps them in one
 * constructed context-specific element tagged with Type. Parse checks that same outer identifier
 * and then runs ParseParameters in a loop over its contents. ParseParameters reads the identifier
 * of the front element and hands the list to InvokeIdParse, ListOfModifiersParse or a newly
 * created service request's Parse. All parse methods share one convention: message grows as a
 * breadcrumb path, data is passed by ref and trimmed past the consumed element, and false aborts
 * the whole chain.
 */
using Connection.Protocols.ASN_1;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.MMS {
    /// <summary>
    /// Decoded values land in the three public properties, so one instance is filled in place by
    /// Parse and read by GetBytes. Nothing here resets them between parses, so parsing into a
    /// reused instance keeps any property that the new input does not contain.
    /// </summary>
    public class ConfirmedRequestPdu : MmsPdu {
        /// <summary>
        /// The enum value doubles as the context-specific tag number of the outer element. GetBytes
        /// writes (int)Type as the tag, and Parse rejects any outer element whose tag differs, so
        /// the two methods stay symmetric.
        /// </summary>
        public override MmsPduType Type { get { return MmsPduType.confirmedRequestPDU; } }
        /// <summary>
        /// Request identifier, held as UInt32. InvokeIDGetBytes encodes it as a universal primitive
        /// INTEGER, and InvokeIdParse overwrites it from ber.GetValueUInt.
        /// </summary>
        public UInt32 invokeID { get; set; }
        /// <summary>
        /// May be null: the parameterless and two-argument constructors leave it null, and
        /// ListOfModifiersGetBytes checks for null before use.
        /// </summary>
        public List<Modifier> listOfModifiers { get; set; }
        /// <summary>
        /// ParseParameters picks the concrete request type from the element's context-specific tag.
        /// It must be non-null before GetBytes, because ServiceGetBytes calls its GetBytes directly
        /// and a null reference throws NullReferenceException.
        /// </summary>
        public ConfirmedServiceRequest service { get; set; }


        /// <summary>
        /// Used before Parse: all properties start at their defaults (invokeID 0, both references
        /// null), and Parse fills them from the byte list.
        /// </summary>
        public ConfirmedRequestPdu() { }
        /// <summary>
        /// Shortcut for a request without modifiers; it chains to the three-argument constructor
        /// with null for listOfModifiers.
        /// </summary>
        public ConfirmedRequestPdu(UInt32 _invokeID, ConfirmedServiceRequest _service) : this(_invokeID, null, _service) { }
        /// <summary>
        /// Stores the given references as they are, so later changes to the passed list are visible
        /// through this PDU. No argument is checked for null here.
        /// </summary>
        public ConfirmedRequestPdu(UInt32 _invokeID, List<Modifier> _listOfModifiers, ConfirmedServiceRequest _service) {
            this.invokeID = _invokeID;
            this.listOfModifiers = _listOfModifiers;
            this.service = _service;
        }

        /// <summary>
        /// Encodes only the invoke ID as a complete universal primitive INTEGER element, which
        /// GetBytes places first in the PDU body.
        /// </summary>
        public List<byte> InvokeIDGetBytes() {
            BER _invokeID = new BER(Asn1BerClassOfTag.Universal, Asn1BerType.Primitive, (int)Asn1BerUniversalTag.Integer, invokeID, 1);
            return _invokeID.GetBytes();
        }
        public List<byte> ListOfModifiersGetBytes() {
            if (listOfModifiers == null) {
                return new List<byte>();
            } else {
                return new List<byte>();
            }
        }
        /// <summary>
        /// Delegates to the service's own encoder, so the concrete request class decides the
        /// service element's tag and contents. It throws if service is null.
        /// </summary>
        public List<byte> ServiceGetBytes() {
            return service.GetBytes(); ;
        }

        /// <summary>
        /// Builds the PDU body in a fixed order: invoke ID, then modifier bytes, then the service
        /// element. The body is then wrapped in one constructed context-specific element whose tag
        /// number is (int)Type, which is exactly the outer identifier that Parse requires.
        /// </summary>
        public List<byte> GetBytes() {
            List<byte> data = new List<byte>();
            data.AddRange(InvokeIDGetBytes());
            data.AddRange(ListOfModifiersGetBytes());
            data.AddRange(ServiceGetBytes());

            // The three parts are wrapped only after they are joined, so the outer element carries
            // all of them together as its contents.
            BER Result = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, (int)Type, data);
            return Result.GetBytes();
        }
        

        /// <summary>
        /// Checks that the front element is a universal constructed SEQUENCE and then drops it from
        /// data. It first appends "-&gt;ListOfModifiers" to message, so any error text names this
        /// step.
        /// </summary>
        public bool ListOfModifiersParse(ref string message, ref List<byte> data) {
            message = string.Format("{0}->ListOfModifiers", message);
            BER ber = new BER(data);
            // InvalidStructure means the bytes at the front could not be read as a BER element.
            // The method returns before touching data, so the caller's list is left unchanged.
            if (ber.InvalidStructure) {
                message = string.Format("{0}: {1}", message, Properties.Localization.Asn1ParseError);
                return false;
            }
            // The comparison counts as a match only when CompareIdentifier returns an empty
            // string. Any other result is used as the error text appended to message.
            string result = BER.CompareIdentifier(
                Asn1BerClassOfTag.Universal, Asn1BerType.Constructed, (int)Asn1BerUniversalTag.SequenceAndSequenceOf,
                ber.Identifier.Class, ber.Identifier.Type, ber.Identifier.TagNumber
            );
            // A non-empty result here means that, although ParseParameters saw the SEQUENCE tag
            // number, the class or the constructed form does not match. Such an element is
            // rejected without being consumed.
            if (result != string.Empty) {
                message = string.Format("{0}: {1}", message, result);
                return false;
            }

            // Skips ber.Length bytes so that the next element moves to the front of data. For
            // example, if data holds 8 bytes and ber.Length is 5, data keeps the last 3.
            data = data.Skip(ber.Length).ToList();
            return true;
        }
        /// <summary>
        /// Reads the invoke ID from the front element into invokeID. ParseParameters checked only
        /// the class and tag number, but this method also requires the primitive form, so a
        /// constructed INTEGER is rejected here with the CompareIdentifier text.
        /// </summary>
        public bool InvokeIdParse(ref string message, ref List<byte> data) {
            // The breadcrumb is extended before any check. A failure therefore reads, for example,
            // "MMS->ConfirmedRequestPdu->InvokeID: " followed by the reason.
            message = string.Format("{0}->InvokeID", message);
            BER ber = new BER(data);
            if (ber.InvalidStructure) {
                message = string.Format("{0}: {1}", message, Properties.Localization.Asn1ParseError);
                return false;
            }
            string result = BER.CompareIdentifier(
                Asn1BerClassOfTag.Universal, Asn1BerType.Primitive, (int)Asn1BerUniversalTag.Integer,
                ber.Identifier.Class, ber.Identifier.Type, ber.Identifier.TagNumber
            );
            // invokeID is assigned only after the identifier matches, so a mismatch leaves the
            // previous value in place.
            if (result == string.Empty) {
                invokeID = ber.GetValueUInt();
            } else {
                message = string.Format("{0}: {1}", message, result);
                return false;
            }
            // Removes the consumed INTEGER element so that the caller's loop continues with
            // whatever follows it.
            data = data.Skip(ber.Length).ToList();
            return true;
        }
        /// <summary>
        /// Decodes one element from the front of the PDU body. It builds a BER only to look at the
        /// identifier; consuming the bytes is left to the chosen sub-parser, which reassigns data
        /// to what follows. It adds nothing to message itself, so the breadcrumb comes from the
        /// sub-parser. Elements are accepted in any order, and repeats are allowed: a second
        /// INTEGER overwrites invokeID, and a second service element replaces service.
        /// </summary>
        public bool ParseParameters(ref string message, ref List<byte> data) {
            BER ber = new BER(data);
            // The sub-parser decodes the same front element again, so a structure failure is
            // caught here first and reported with the breadcrumb as it stood on entry.
            if (ber.InvalidStructure) {
                message = string.Format("{0}: {1}", message, Properties.Localization.Asn1ParseError);
                return false;
            }

            // Dispatch has two levels. The tag class picks between the universal fields and the
            // service choice, then the tag number picks the exact field or request type.
            switch (ber.Identifier.Class) {
                case Asn1BerClassOfTag.Universal:
                    // Only the tag number is checked here; InvokeIdParse and ListOfModifiersParse
                    // verify the full identifier, including the primitive or constructed bit.
                    switch ((Asn1BerUniversalTag)ber.Identifier.TagNumber) {
                        case Asn1BerUniversalTag.Integer:
                            if (!InvokeIdParse(ref message, ref data)) return false;
                            break;
                        case Asn1BerUniversalTag.SequenceAndSequenceOf:
                            if (!ListOfModifiersParse(ref message, ref data)) return false;
                            break;
                        default:
                            // Other universal tags are reported by their Asn1BerUniversalTag name,
                            // or by the plain number when the enum has no name for the value, and
                            // the parse stops.
                            message = string.Format("{0}: ASN.1 (Недопустимый TagNumber - {1})", message, (Asn1BerUniversalTag)ber.Identifier.TagNumber);
                            return false;
                    }
                    break;
                case Asn1BerClassOfTag.ContextSpecific:
                    // The tag number is cast to ConfirmedServiceRequestType, so the enum's numeric
                    // values must equal the service tags. Each case creates the matching request
                    // object, stores it in service before parsing, and lets that object's Parse
                    // consume the element. On failure, the partly filled object stays in service.
                    switch ((ConfirmedServiceRequestType)ber.Identifier.TagNumber) {
                        case ConfirmedServiceRequestType.status:
                            // Every case below repeats the same three steps. A further service is
                            // supported by adding one more case with its own request class.
                            service = new StatusRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.getNameList:
                            service = new GetNameListRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.identify:
                            service = new IdentifyRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.rename:
                            service = new RenameRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.read:
                            service = new ReadRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.write:
                            service = new WriteRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.getVariableAccessAttributes:
                            service = new GetVariableAccessAttributesRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.defineNamedVariable:
                            service = new DefineNamedVariableRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.defineScatteredAcce:
                            service = new DefineScatteredAcceRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.getScatteredAccessAttributes:
                            service = new GetScatteredAccessAttributesRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.deleteVariableAccess:
                            service = new DeleteVariableAccessRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.defineNamedVariableList:
                            service = new DefineNamedVariableListRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.getNamedVariableListAttributes:
                            service = new GetNamedVariableListAttributesRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.deleteNamedVariableList:
                            service = new DeleteNamedVariableListRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.defineNamedType:
                            service = new DefineNamedTypeRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.getNamedTypeAttributes:
                            service = new GetNamedTypeAttributesRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.deleteNamedType:
                            service = new DeleteNamedTypeRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.input:
                            service = new InputRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.output:
                            service = new OutputRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.takeControl:
                            service = new TakeControlRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.relinquishControl:
                            service = new RelinquishControlRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.defineSemaphore:
                            service = new DefineSemaphoreRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.deleteSemaphore:
                            service = new DeleteSemaphoreRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.reportSemaphoreStatus:
                            service = new ReportSemaphoreStatusRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.reportPoolSemaphoreStatus:
                            service = new ReportPoolSemaphoreStatusRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.reportSemaphoreEntryStatus:
                            service = new ReportSemaphoreEntryStatusRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.initiateDownloadSequence:
                            service = new InitiateDownloadSequenceRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.downloadSegment:
                            service = new DownloadSegmentRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.terminateDownloadSequence:
                            service = new TerminateDownloadSequenceRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.initiateUploadSequence:
                            service = new InitiateUploadSequenceRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.uploadSegment:
                            service = new UploadSegmentRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.terminateUploadSequence:
                            service = new TerminateUploadSequenceRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.requestDomainDownload:
                            service = new RequestDomainDownloadRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.requestDomainUpload:
                            service = new RequestDomainUploadRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.loadDomainContent:
                            service = new LoadDomainContentRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.storeDomainContent:
                            service = new StoreDomainContentRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.deleteDomain:
                            service = new DeleteDomainRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.getDomainAttributes:
                            service = new GetDomainAttributesRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.createProgramInvocation:
                            service = new CreateProgramInvocationRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.deleteProgramInvocation:
                            service = new DeleteProgramInvocationRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.start:
                            service = new StartRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.stop:
                            service = new StopRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.resume:
                            service = new ResumeRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.reset:
                            service = new ResetRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.kill:
                            service = new KillRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.getProgramInvocationAttributes:
                            service = new GetProgramInvocationAttributesRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.obtainFile:
                            service = new ObtainFileRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.defineEventCondition:
                            service = new DefineEventConditionRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.deleteEventCondition:
                            service = new DeleteEventConditionRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.getEventConditionAttributes:
                            service = new GetEventConditionAttributesRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.reportEventConditionStatus:
                            service = new ReportEventConditionStatusRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.alterEventConditionMonitoring:
                            service = new AlterEventConditionMonitoringRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.triggerEvent:
                            service = new TriggerEventRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.defineEventAction:
                            service = new DefineEventActionRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.deleteEventAction:
                            service = new DeleteEventActionRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.getEventActionAttributes:
                            service = new GetEventActionAttributesRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.reportEventActionStatus:
                            service = new ReportEventActionStatusRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.defineEventEnrollment:
                            service = new DefineEventEnrollmentRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.deleteEventEnrollment:
                            service = new DeleteEventEnrollmentRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.alterEventEnrollment:
                            service = new AlterEventEnrollmentRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.reportEventEnrollmentStatus:
                            service = new ReportEventEnrollmentStatusRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.getEventEnrollmentAttributes:
                            service = new GetEventEnrollmentAttributesRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.acknowledgeEventNotification:
                            service = new AcknowledgeEventNotificationRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.getAlarmSummary:
                            service = new GetAlarmSummaryRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.getAlarmEnrollmentSummary:
                            service = new GetAlarmEnrollmentSummaryRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.readJournal:
                            service = new ReadJournalRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.writeJournal:
                            service = new WriteJournalRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.initializeJournal:
                            service = new InitializeJournalRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.reportJournalStatus:
                            service = new ReportJournalStatusRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.createJournal:
                            service = new CreateJournalRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.deleteJournal:
                            service = new DeleteJournalRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.getCapabilityList:
                            service = new GetCapabilityListRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.fileOpen:
                            service = new FileOpenRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.fileRead:
                            service = new FileReadRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.fileClose:
                            service = new FileCloseRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.fileRename:
                            service = new FileRenameRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.fileDelete:
                            service = new FileDeleteRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.fileDirectory:
                            service = new FileDirectoryRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.additionalService:
                            service = new AdditionalServiceRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.getDataExchangeAttributes:
                            service = new GetDataExchangeAttributesRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.exchangeData:
                            service = new ExchangeDataRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.defineAccessControlList:
                            service = new DefineAccessControlListRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.getAccessControlListAttributes:
                            service = new GetAccessControlListAttributesRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.reportAccessControlledObjects:
                            service = new ReportAccessControlledObjectsRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.deleteAccessControlList:
                            service = new DeleteAccessControlListRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        case ConfirmedServiceRequestType.changeAccessControl:
                            service = new ChangeAccessControlRequest();
                            if (!service.Parse(ref message, ref data)) return false;
                            break;
                        // Tag numbers without a case here, including values not defined in
                        // ConfirmedServiceRequestType, are rejected with the raw number in the
                        // message.
                        default:
                            message = string.Format("{0}: ASN.1 ({1} - {2})", message, "Недопустимый TagNumber", ber.Identifier.TagNumber);
                            return false;
                    }
                    break;
                // Any class other than universal or context-specific ends the parse with a message
                // that names the class found.
                default:
                    message = string.Format("{0}: ASN.1 ({1} - {2})", message, "Недопустимый Class", ber.Identifier.Class);
                    return false;
            }
            // Success means the chosen sub-parser returned true. The loop in Parse relies on that
            // sub-parser having shortened data.
            return true;
        }
        /// <summary>
        /// Entry point for decoding. It appends "-&gt;ConfirmedRequestPdu" to message and requires
        /// the front element to be constructed and context-specific with tag (int)Type. It then
        /// decodes that element's contents and finally removes the whole PDU from data. For
        /// example, starting from message "MMS", a bad invoke ID yields
        /// "MMS-&gt;ConfirmedRequestPdu-&gt;InvokeID: " followed by the mismatch text.
        /// </summary>
        public bool Parse(ref string message, ref List<byte> data) {
            message = string.Format("{0}->ConfirmedRequestPdu", message);
            BER ber = new BER(data);
            if (ber.InvalidStructure) {
                message = string.Format("{0}: {1}", message, Properties.Localization.Asn1ParseError);
                return false;
            }
            // On any false return the caller's data is untouched, because nested parsing works on
            // the local _data and data is reassigned only at the end. Message, however, already
            // carries the appended path.
            string result = BER.CompareIdentifier(
                Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, (int)Type,
                ber.Identifier.Class, ber.Identifier.Type, ber.Identifier.TagNumber
            );
            if (result == string.Empty) {
                // ber.Data holds the contents of the outer element. _data is a separate variable,
                // so ParseParameters can rebind it by ref as each inner element is consumed,
                // without changing the caller's list.
                List<byte> _data = ber.Data;
                // Loops until every byte of the contents is consumed, and each pass relies on
                // ParseParameters shortening _data. The first failure returns false at once,
                // leaving any properties already set by earlier passes in place.
                while (_data.Count > 0) {
                    if (!ParseParameters(ref message, ref _data)) return false;
                }
            } else {
                message = string.Format("{0}: {1}", message, result);
                return false;
            }
            // Only the outer element is dropped, so bytes after this PDU stay in data for the code
            // that called Parse.
            data = data.Skip(ber.Length).ToList();
            return true;
        }
    }
}
