/*
 * Encodes and decodes an MMS confirmed-response PDU: an invoke ID and one service response, held
 * in a context-specific constructed BER element whose tag number is (int)Type. GetBytes writes the
 * invoke ID as a universal INTEGER, adds the service's own encoding, and wraps both in that outer
 * element. Parse checks the outer identifier, then passes the element's contents to
 * ParseParameters until no bytes remain. Each ParseParameters call reads one child: a universal
 * INTEGER goes into invokeID, and a context-specific tag picks the matching response class, which
 * parses itself. Parsers take the byte list and an error path by reference, and on failure they
 * add a reason to the path and return false.
 */
using Connection.Properties;
using System.Collections.Generic;
using System.Linq;
using Connection.Protocols.ASN_1;
using System;

namespace Connection.Protocols.MMS
{
	/// <summary>
	/// invokeID and service are filled either by the two-argument constructor before encoding or by
	/// Parse while decoding.
	/// </summary>
	public class ConfirmedResponsePdu : MmsPdu
	{
		/// <summary>
		/// This value is the outer element's context-specific tag number. GetBytes writes it, and
		/// Parse requires it.
		/// </summary>
		public override MmsPduType Type { get { return MmsPduType.confirmedResponsePDU; } }
		/// <summary>
		/// Unsigned. It is written as a universal INTEGER and read back with GetValueUInt.
		/// </summary>
		public uint invokeID { get; set; }
		/// <summary>
		/// After the parameterless constructor this stays null until Parse meets a context-specific
		/// service tag. ServiceGetBytes and GetBytes call into it, so it must be set before
		/// encoding.
		/// </summary>
		public ConfirmedServiceResponse service { get; set; }

		/// <summary>
		/// Used before Parse, which sets both properties from the bytes.
		/// </summary>
		public ConfirmedResponsePdu() { }
		public ConfirmedResponsePdu(uint _invokeID,
									ConfirmedServiceResponse _service)
		{
			invokeID = _invokeID;
			service = _service;
		}
		/// <summary>
		/// Encodes only the invoke ID, as a standalone universal primitive INTEGER element.
		/// </summary>
		public List<byte> InvokeIDGetBytes()
		{
			BER BerInvokeID = new BER(Asn1BerClassOfTag.Universal, Asn1BerType.Primitive, (int)Asn1BerUniversalTag.Integer, invokeID, 1);
			return BerInvokeID.GetBytes();
		}
		/// <summary>
		/// Delegates to the response object, so the service's tag and content come from that
		/// object's own encoding.
		/// </summary>
		public List<byte> ServiceGetBytes()
		{
			return service.GetBytes();
		}
		/// <summary>
		/// The invoke ID is written before the service. Parse does not depend on this order,
		/// because ParseParameters dispatches each child by its tag, not by its position.
		/// </summary>
		public List<byte> GetBytes()
		{
			List<byte> data = new List<byte>();

			data.AddRange(InvokeIDGetBytes());
			data.AddRange(ServiceGetBytes());

			// Wraps the concatenated children in one constructed context-specific element tagged
			// (int)Type, so the returned list is the whole PDU.
			BER BerConfirmedRequestPdu = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, (int)Type, data);
			return BerConfirmedRequestPdu.GetBytes();
		}
		/// <summary>
		/// Reads one BER element from the front of data as the invoke ID. On success data loses
		/// that element's bytes. On failure data is left as it was, and message ends with the
		/// reason.
		/// </summary>
		public bool InvokeIdParse(ref string message, ref List<byte> data)
		{
			// Added before any check so every error from this method names its step. For example,
			// a path "X->ConfirmedResponsePdu" becomes "X->ConfirmedResponsePdu->InvokeID:
			// reason". The segment stays on message even when parsing succeeds.
			message = string.Format("{0}->InvokeID", message);

			// Decodes only the first element of data. The bytes after it are left for later calls.
			BER BerElement = new BER(data);

			// Stops before the identifier fields of an element that failed to decode are read.
			if (BerElement.InvalidStructure)
			{
				message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
				return false;
			}

			// Returns an empty string only when class, primitive/constructed type and tag number
			// all match a universal primitive INTEGER. Otherwise it returns a description of the
			// mismatch, which becomes the error reason.
			string errorMes = BER.CompareIdentifier(Asn1BerClassOfTag.Universal, Asn1BerType.Primitive,
				(int)Asn1BerUniversalTag.Integer, BerElement.Identifier.Class, BerElement.Identifier.Type, BerElement.Identifier.TagNumber);

			// invokeID is set only when the identifier matches. On a mismatch the previous value
			// stays.
			if (errorMes == string.Empty)
				invokeID = BerElement.GetValueUInt();
			else
			{
				message = string.Format("{0}: {1}", message, errorMes);
				return false;
			}
			// Skips BerElement.Length bytes. With 10 bytes in data and a Length of 3, the next
			// call sees the last 7.
			data = data.Skip(BerElement.Length).ToList();
			return true;
		}
		/// <summary>
		/// Reads exactly one child element from the front of data and routes it by tag class. It
		/// adds no step of its own to message; InvokeIdParse and the service parsers add theirs.
		/// Success means the child was dispatched and its parser returned true.
		/// </summary>
		public bool ParseParameters(ref string message, ref List<byte> data)
		{
			// Decoded here only to read the identifier. The chosen parser decodes the same element
			// again, which is why data is passed on unshortened.
			BER BerElement = new BER(data);

			if (BerElement.InvalidStructure)
			{
				message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
				return false;
			}

			// A class other than Universal or ContextSpecific is rejected as a parse error, so the
			// caller's loop never sees the same data again.
			switch (BerElement.Identifier.Class)
			{
				// Inside this PDU, universal-class children are accepted only as the invoke ID.
				case Asn1BerClassOfTag.Universal:

					// INTEGER is the only universal tag with a case. Any other universal tag ends
					// the parse, and the message shows the tag cast to Asn1BerUniversalTag.
					switch ((Asn1BerUniversalTag)BerElement.Identifier.TagNumber)
					{
						// On failure the message built by InvokeIdParse is returned unchanged.
						case Asn1BerUniversalTag.Integer: if (!InvokeIdParse(ref message, ref data)) return false; break;
						default: message = string.Format("{0}: ASN.1 (Недопустимый TagNumber - {1})", message, (Asn1BerUniversalTag)BerElement.Identifier.TagNumber); return false;
					}


					break;
				// The context-specific tag number is read as a ConfirmedServiceResponseType, and
				// that value selects the response class.
				case Asn1BerClassOfTag.ContextSpecific:

					// Every case follows one pattern: create the response, store it in service,
					// and let it parse the element from data. If a second service element appears
					// in the same PDU, it replaces the first in service.
					switch ((ConfirmedServiceResponseType)BerElement.Identifier.TagNumber)
					{
						case ConfirmedServiceResponseType.status:
							{
								// service is assigned before parsing, so after a failed parse it
								// still holds the partly filled object.
								service = new StatusResponse();
								// In this branch ParseParameters never shortens data itself.
								// Moving past the element is left to the response class's Parse.
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.getNameList:
							{
								service = new GetNameListResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.identify:
							{
								service = new IdentifyResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.rename:
							{
								service = new RenameResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.read:
							{
								service = new ReadResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.getVariableAccessAttributes:
							{
								service = new GetVariableAccessAttributesResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.defineNamedVariable:
							{
								service = new DefineNamedVariableResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.defineScatteredAccess:
							{
								service = new DefineScatteredAccessResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.getScatteredAccessAttributes:
							{
								service = new GetScatteredAccessAttributesResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.deleteVariableAccess:
							{
								service = new DeleteVariableAccessResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.defineNamedVariableList:
							{
								service = new DefineNamedVariableListResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.getNamedVariableListAttributes:
							{
								service = new GetNamedVariableListAttributesResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.deleteNamedVariableList:
							{
								service = new DeleteNamedVariableListResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.defineNamedType:
							{
								service = new DefineNamedTypeResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.getNamedTypeAttributes:
							{
								service = new GetNamedTypeAttributesResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.deleteNamedType:
							{
								service = new DeleteNamedTypeResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.input:
							{
								service = new InputResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.output:
							{
								service = new OutputResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.takeControl:
							{
								service = new TakeControlResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.relinquishControl:
							{
								service = new RelinquishControlResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.defineSemaphore:
							{
								service = new DefineSemaphoreResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.deleteSemaphore:
							{
								service = new DeleteSemaphoreResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.reportSemaphoreStatus:
							{
								service = new ReportSemaphoreStatusResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.reportPoolSemaphoreStatus:
							{
								service = new ReportPoolSemaphoreStatusResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.reportSemaphoreEntryStatus:
							{
								service = new ReportSemaphoreEntryStatusResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.initiateDownloadSequence:
							{
								service = new InitiateDownloadSequenceResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.downloadSegment:
							{
								service = new DownloadSegmentResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.terminateDownloadSequence:
							{
								service = new TerminateDownloadSequenceResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.initiateUploadSequence:
							{
								service = new InitiateUploadSequenceResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.uploadSegment:
							{
								service = new UploadSegmentResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.terminateUploadSequence:
							{
								service = new TerminateUploadSequenceResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.requestDomainDownload:
							{
								service = new RequestDomainDownloadResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.requestDomainUpload:
							{
								service = new RequestDomainUploadResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.loadDomainContent:
							{
								service = new LoadDomainContentResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.storeDomainContent:
							{
								service = new StoreDomainContentResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.deleteDomain:
							{
								service = new DeleteDomainResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.getDomainAttributes:
							{
								service = new GetDomainAttributesResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.createProgramInvocation:
							{
								service = new CreateProgramInvocationResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.deleteProgramInvocation:
							{
								service = new DeleteProgramInvocationResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						// Same pattern as every other case. Only the class created differs, chosen
						// by the tag number.
						case ConfirmedServiceResponseType.start:
							{
								service = new StartResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.stop:
							{
								service = new StopResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.resume:
							{
								service = new ResumeResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.reset:
							{
								service = new ResetResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.kill:
							{
								service = new KillResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.getProgramInvocationAttributes:
							{
								service = new GetProgramInvocationAttributesResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.obtainFile:
							{
								service = new ObtainFileResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.defineEventCondition:
							{
								service = new DefineEventConditionResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.deleteEventCondition:
							{
								service = new DeleteEventConditionResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.getEventConditionAttributes:
							{
								service = new GetEventConditionAttributesResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.reportEventConditionStatus:
							{
								service = new ReportEventConditionStatusResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.alterEventConditionMonitoring:
							{
								service = new AlterEventConditionMonitoringResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.triggerEvent:
							{
								service = new TriggerEventResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.defineEventAction:
							{
								service = new DefineEventActionResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.deleteEventAction:
							{
								service = new DeleteEventActionResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.getEventActionAttributes:
							{
								service = new GetEventActionAttributesResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.reportEventActionStatus:
							{
								service = new ReportEventActionStatusResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.defineEventEnrollment:
							{
								service = new DefineEventEnrollmentResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.deleteEventEnrollment:
							{
								service = new DeleteEventEnrollmentResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.alterEventEnrollment:
							{
								service = new AlterEventEnrollmentResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.reportEventEnrollmentStatus:
							{
								service = new ReportEventEnrollmentStatusResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.getEventEnrollmentAttributes:
							{
								service = new GetEventEnrollmentAttributesResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.acknowledgeEventNotification:
							{
								service = new AcknowledgeEventNotificationResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						// Same pattern. An unparsed tag number with no case here falls through to
						// the default below.
						case ConfirmedServiceResponseType.getAlarmSummary:
							{
								service = new GetAlarmSummaryResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.getAlarmEnrollmentSummary:
							{
								service = new GetAlarmEnrollmentSummaryResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.readJournal:
							{
								service = new ReadJournalResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.writeJournal:
							{
								service = new WriteJournalResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.initializeJournal:
							{
								service = new InitializeJournalResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.reportJournalStatus:
							{
								service = new ReportJournalStatusResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.createJournal:
							{
								service = new CreateJournalResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.deleteJournal:
							{
								service = new DeleteJournalResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.getCapabilityList:
							{
								service = new GetCapabilityListResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.fileOpen:
							{
								service = new FileOpenResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.fileRead:
							{
								service = new FileReadResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.fileClose:
							{
								service = new FileCloseResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.fileRename:
							{
								service = new FileRenameResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.fileDelete:
							{
								service = new FileDeleteResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.fileDirectory:
							{
								service = new FileDirectoryResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.additionalService:
							{
								service = new AdditionalServiceResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.getDataExchangeAttributes:
							{
								service = new GetDataExchangeAttributesResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.exchangeData:
							{
								service = new ExchangeDataResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.defineAccessControlList:
							{
								service = new DefineAccessControlListResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.getAccessControlListAttributes:
							{
								service = new GetAccessControlListAttributesResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.reportAccessControlledObjects:
							{
								service = new ReportAccessControlledObjectsResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.deleteAccessControlList:
							{
								service = new DeleteAccessControlListResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						case ConfirmedServiceResponseType.changeAccessControl:
							{
								service = new ChangeAccessControlResponse();
								if (!service.Parse(ref message, ref data)) return false;
								break;
							}
						// This is reached for any context-specific tag number without a case,
						// including numbers that match no member of the enum. Unlike the universal
						// branch, the number is shown as a raw integer.
						default: message = string.Format("{0}: ASN.1 ({1} - {2})", message, "Недопустимый TagNumber", BerElement.Identifier.TagNumber); return false;
					}

					break;
				default: message = string.Format("{0}: {1}", message, Localization.Asn1ParseError); return false;
			}

			// Reached only when the child was dispatched and its parser returned true.
			return true;
		}
		/// <summary>
		/// Entry point for decoding. It checks that the first element of data carries this PDU's
		/// identifier and parses every child inside it. On success it removes the whole PDU from
		/// data, so a caller can go on with whatever follows.
		/// </summary>
		public bool Parse(ref string message, ref List<byte> data)
		{
			// newMessage keeps the path up to this PDU. Each child parse restarts from this prefix
			// instead of inheriting segments added by the previous child.
			string newMessage = string.Format("{0}->ConfirmedResponsePdu", message);
			message = newMessage;

			// The first element of data must be this PDU itself.
			BER BerElement = new BER(data);

			if (BerElement.InvalidStructure)
			{
				message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
				return false;
			}

			// Expects the identifier GetBytes writes: context-specific, constructed, tag number
			// (int)Type.
			string errorMes = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed,
				(int)Type, BerElement.Identifier.Class, BerElement.Identifier.Type, BerElement.Identifier.TagNumber);
			if (errorMes == string.Empty)
			{
				// Only the element's contents are handed to ParseParameters, not its header.
				// localData goes by reference, so the child parsers replace it with the bytes they
				// leave.
				List<byte> localData = BerElement.Data;
				// Repeats until the contents are used up. Empty contents mean this call sets
				// neither invokeID nor service, yet Parse still returns true.
				while (localData.Count > 0)
				{
					// Resets the path on each pass. After a successful invoke ID parse, message
					// ends in "->InvokeID", and without this reset a later service error would be
					// reported under that segment.
					message = newMessage;
					// The first failing child ends the whole PDU parse, and data is not shortened.
					if (!ParseParameters(ref message, ref localData)) return false;
				}
			}
			else
			{
				message = string.Format("{0}: {1}", message, errorMes);
				return false;
			}

			// The whole PDU is skipped only after every child has succeeded. With a Length of 20,
			// data then starts at what was its 21st byte.
			data = data.Skip(BerElement.Length).ToList();
			return true;
		}
	}
}
