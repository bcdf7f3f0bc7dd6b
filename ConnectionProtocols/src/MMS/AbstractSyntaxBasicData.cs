/*
 * Enumerates MMS building blocks: data and type-description kinds, object names and addresses,
 * variable and alternate-access forms, access results, error classes and their codes, PDU kinds,
 * and the parameter slots of several requests and responses. Values come from member position
 * unless pinned, so moving or inserting a member renumbers every later one. The few explicit
 * assignments leave gaps or start at 1, and several enums reuse the same member names with
 * different numbers.
 */
using Connection.Protocols;

namespace Connection.Protocols.MMS
{
	/// <summary>
	/// octetString is pinned to 9, so 8 is never used and every later member sits one above its
	/// position: visibleString is 10, booleanArray 14 and utcTime 17.
	/// </summary>
	public enum MmsDataType: int            //Data
	{
		unDefinition,
		array, 
		structure,
		boolean,
		bitString,
		integer,
		unsigned,
		floatingPoint,
		octetString = 9,
		visibleString,
		generalizedTime,
		binaryTime,
		bcd,
		booleanArray,
		objId,
		mMSString,
		utcTime
	}
	
	public enum MmsObjectNameType
    {
		vmdSpecific,
		domainSpecific,
		aaSpecific
    }
	
	public enum MmsAddressType
    {
		numericAddress,
		symbolicAddress,
		unconstrainedAddress
	}
	
	public enum MmsVariableSpecificationType
    {
		name,             //ObjectName
		address,          //Address
        variableDescription,
        scatteredAccessDescription,
        /// <summary>
        /// The explicit 4 equals the member's position, so the values stay 0 to 4 in order.
        /// </summary>
        invalidated = 4
	}
	
    public enum MmsAlternateAccessSelectionType
    {
        selectAlternateAccess,
        selectAccess
    }
	
	/// <summary>
	/// Only 0 and 5 are used; named is pinned to 5 and nothing takes 1 to 4.
	/// </summary>
	public enum MmsAlternateAccessParameters
	{
		unnamed,
		named = 5
	}
	
	public enum MmsAlternateAccessNamedParameters
	{
		componentName,
		access
	}
	
	/// <summary>
	/// Numbering starts at 1, so each value is one higher than the same name in
	/// MmsAlternateAccessSelectionSelectAlternateAccessAccessSelectionType, for example index is 2
	/// here and 1 there; convert by name, not by casting the number.
	/// </summary>
	public enum MmsAlternateAccessSelectionSelectAccessType
    {
		component = 1,	  //Identifier
		index,			  //Unsigned32
		indexRange,		  //IndexRange    [0]   IMPLICIT SEQUENCE
		allElements
	}
	
	public enum MmsAlternateAccessSelectionSelectAccessTypeIndexRange
    {
		lowIndex,         //Unsigned32
		numberOfElements  //Unsigned32							
	}
	
	public enum MmsAlternateAccessSelectionSelectAlternateAccessAccessSelectionType
    {
		component,		  //Identifier
		index,			  //Unsigned32
		indexRange,		  //IndexRange    [0]   IMPLICIT SEQUENCE
		allElements
	}
	
	public enum MmsScatteredAccessDescriptionParameters
	{
		componentName,
		variableSpecification,
		alternateAccess
	}
	
	public enum ReadRequestParameters
	{
		specificationWithResult,	//[0] IMPLICIT BOOLEAN (FALSE)
		variableAccessSpecification	//MMS.VariableAccessSpecification 	
	}
		
		
	public enum ReadResponseParameters
	{
		variableAccessSpecification,	// VariableAccessSpecification OPTIONAL,
		listOfAccessResult				//SEQUENCE OF AccessResult 
	}
		
	public enum MmsAccessResultType
    {
		failure,		//DataAccessError,
		success			//Data 
	}
	
	/// <summary>
	/// other is 0 here and in each ErrorClassParameters enum below, with the specific codes
	/// numbered from 1 upward.
	/// </summary>
	public enum AccessErrorClassParameters
	{
		other,
		objectAccessUnsupported,
		objectNonExistent,
		objectAccessDenied,
		objectInvalidated
	}
	
	public enum InitiateErrorClassParameters
	{
		other,
		/// <summary>
		/// reserved1 and reserved2 hold positions 1 and 2, which keeps the later codes at 3 through
		/// 7.
		/// </summary>
		reserved1,
		reserved2,
		maxServicesOutstandingCallingInsufficient,
		maxServicesOutstandingCalledInsufficient,
		serviceCbbInsufficient,
		parameterCbbInsufficient, 
		nestingLevelInsufficient
	}
	
	public enum ApplicationReferenceErrorClassParameters
	{
		other,
		applicationUnreachable,
		connectionLost,
		applicationReferenceInvalid,
		contextUnsupported
	}
	
	public enum CancelErrorClassParameters
	{
		other,
		invokeIdUnknown,
		cancelNotPossible
	}
	
	public enum ConcludeErrorClassParameters
	{
		other,
		furtherCommunicationRequired
	}
	
	public enum DefinitionErrorClassParameters
	{
		other,
		objectUndefined,
		invalidAddress,
		typeUnsupported,
		typeInconsistent, 
		objectExists,
		objectAttributeInconsistent
	}
	
	public enum FileErrorClassParameters
	{
		other,
		filenameAmbiguous,
		fileBusy,
		filenameSyntaxError,
		contentTypeInvalid,
		positionInvalid,
		fileAccessDenied,
		fileNonExistent,
		duplicateFilename,
		insufficientSpaceInFilestore
	}
		
	public enum ResourceErrorClassParameters
	{
		other, 
		memoryUnavailable, 
		processorResourceUnavailable, 
		massStorageUnavailable, 
		capabilityUnavailable, 
		capabilityUnknown
	}
	
	public enum ServiceErrorClassParameters
	{
		other, 
		primitivesOutOfSequence, 
		objectStateConflict, 
		/// <summary>
		/// reserved keeps continuationInvalid at 4 and objectConstraintCconflict at 5.
		/// </summary>
		reserved, 
		continuationInvalid, 
		objectConstraintCconflict
	}
		
	public enum ServiceErrorParameters
	{
		errorClass,
		additionalCode,
		additionalDescription,
		serviceSpecificInfo
	}
		
	public enum ServicePreemptErrorClassParameters
	{
		other, 
		timeout, 
		deadlock, 
		cancel
	}
		
	public enum ServiceSpecificInfoType
	{
		obtainFile,
		start,
		stop,
		resume,
		reset,
		deleteVariableAccess,
		deleteNamedVariableList,
		deleteNamedType,
		defineEventEnrollmentError,
		fileRename,
		additionalService,
		changeAccessControl	
	}

	/// <summary>
	/// Same members and values as FileRenameErrorType.
	/// </summary>
	public enum ObtainFileErrorType
	{
		sourceFile,
		destinationFile
	}

	public enum AdditionalServiceErrorType
	{
		defineEcl,
		addECLReference,
		removeECLReference,
		initiateUC,
		startUC,
		stopUC,
		deleteUC,
		loadUCFromFile
	}
		
	public enum ProgramInvocationState
	{
		nonExistent,
		unrunnable,
		idle,
		running,
		stopped, 
		starting,
		stopping, 
		resuming, 
		resetting
	}
		
	public enum ConfirmedErrorPduParameters
	{
		invokeID,
		modifierPosition,
		serviceError
	}
		
	public enum FileRenameErrorType
	{
		sourceFile,
		destinationFile
	}
		
	/// <summary>
	/// Options 0 to 7 follow position, ceiOption is pinned to 10 so 8 and 9 stay unnamed, and the
	/// rest run up to charOption at 17; LENGTH is therefore 18, although only 16 options are named.
	/// </summary>
	public enum ParameterSupportOptions
    {
		str1Option,     
		str2Option,    
		vnamOption,    
		valtOption,   
		vadrOption,      
		vscaOption,    
		tpyOption,
		vlisOption,    
		ceiOption = 10,
		acoOption, 
		semOption, 
		csrOption,
		csncOption, 
		csplcOption, 
		cspiOption,
		charOption,
		LENGTH
	}

	public enum DeleteUnitControlErrorType
	{
		domain,
		programInvocation		
	}
		
	public enum InitiateUnitControlErrorType
	{
		domain,
		programInvocation 
	}
		
	public enum RemoveEventConditionListReferenceErrorType
	{
		eventCondition,    
		eventConditionList
	}
		
	/// <summary>
	/// Apart from vmdState, timeResolution and others, each class here has a matching
	/// ErrorClassParameters enum in this namespace, such as access with AccessErrorClassParameters.
	/// </summary>
	public enum ErrorClassType
	{
		vmdState,
		applicationReference,
		definition,
		resource,
		service,
		servicePreempt,
		timeResolution,
		access,
		initiate,
		conclude,
		cancel,
		file,
		others
	}
	
	/// <summary>
	/// Each member's position equals the bracketed tag in its trailing comment, from
	/// confirmedRequestPDU at 0 to concludeErrorPDU at 13; unknown follows at 14 and has no tag.
	/// </summary>
	public enum MmsPduType
	{
		confirmedRequestPDU,	//[0] IMPLICIT ConfirmedServiceRequest,
		confirmedResponsePDU,	//[1] IMPLICIT ConfirmedServiceResponse,
		confirmedErrorPDU,		//[2] IMPLICIT ConfirmedErrorPDU,
		unconfirmedPDU,			//[3] IMPLICIT UnconfirmedPDU,
		rejectPDU,				//[4] IMPLICIT RejectPDU,
		cancelRequestPDU,		//[5] IMPLICIT Unsigned32,
		cancelResponsePDU,		//[6] IMPLICIT Unsigned32
		cancelErrorPDU,			//[7] IMPLICIT CancelErrorPDU

		initiateRequestPDU,		//[8] IMPLICIT InitiateRequestPDU,
		initiateResponsePDU,	//[9] IMPLICIT InitiateResponsePDU,
		initiateErrorPDU,		//[10] IMPLICIT InitiateErrorPDU,
		concludeRequestPDU,		//[11] IMPLICIT ConcludeRequestPDU,
		concludeResponsePDU,	//[12] IMPLICIT ConcludeResponsePDU,
		concludeErrorPDU,		//[13] IMPLICIT ConcludeErrorPDU

		unknown
	}

	public enum InitiateRequestPduParameters
	{
		localDetailCalling,
		proposedMaxServOutstandingCalling, 
		proposedMaxServOutstandingCalled, 
		proposedDataStructureNestingLevel,
		initRequestDetail
	}

    public enum MmsTypeSpecificationType
    {
        typeName,
        typeDescription
    }
    
    /// <summary>
    /// Agrees with MmsDataType number for number on the names both share, but has no booleanArray:
    /// objId is pinned to 15 so 14 stays unused, and octetString at 9 skips 8.
    /// </summary>
    public enum MmsTypeDescriptionType
    {
        unDefinition,
        array,
        structure,
        boolean,
        bitString,
        integer,
        unsigned,
        floatingPoint,
        octetString = 9,
        visibleString,
        generalizedTime,
        binaryTime,
        bcd,
		objId = 15,
		mMSString,
		utcTime
    }

    public enum MmsTypeDescriptionArrayParameters
    {
        packed,
        numberOfElements,
        elementType
    }

    public enum MmsTypeDescriptionStructureParameters
    {
        packed,
        components
    }

    public enum MmsTypeDescriptionStructureComponentsParameters
    {
        componentName,
        componentType
    }
	
	public enum MmsVariableAccessSpecificationType
    {
		listOfVariable,		// SEQUENCE OF VariableSpecification, 
		variableListName	//ObjectName
 	}


	public enum GetVariableAccessAttributesRequestParameters
    {
		name,		//[0] IMPLICIT ObjectName,
		address		//[1] IMPLICIT Address
	}

	/// <summary>
	/// Positions 0 to 4 equal the bracketed tags in the trailing comments, as they do in
	/// GetVariableAccessAttributesRequestParameters and both GetNameList enums.
	/// </summary>
	public enum GetVariableAccessAttributesResponseParameters
    {
		mmsDeletable,		//[0] IMPLICIT BOOLEAN,
		address,			//[1] Address OPTIONAL,
		typeDescription,	//[2] TypeDescription,
		accessControlList,	//[3]IMPLICIT AccessControlList OPTIONAL,
		meaning				//[4] IMPLICIT VisibleString OPTIONAL
	}

	public enum GetNameListRequestParameters
	{
		objectClass,	//[0] MMS.ObjectClass,
		objectScope,	//[1] MMS.ObjectScope,
		continueAfter	//[2] MMS.Identifier OPTIONAL
	}

	public enum GetNameListResponseParameters
	{
		listOfIdentifier,	//[0] IMPLICIT SEQUENCE OF Identifier,
		moreFollows		//[1] IMPLICIT BOOLEAN DEFAULT TRUE
	}
	
	/// <summary>
	/// last equals the count of real members before it (2 here, also 2 in CsObjectClassType and 3
	/// in ObjectScopeType), so it can serve as an exclusive upper bound.
	/// </summary>
	public enum ObjectClassType
    {
        basic,
        cs,
        last		 
    }
	
	public enum CsObjectClassType
    {
        eventConditionList,
        unitControl,
        last		 
    }

	public enum ObjectScopeType
    {
		vmdSpecific,
		domainSpecific,
		aaSpecific,
        last		 
    }

    public enum MmsTypeEnum
    {
        mms,            //Abstract Syntax Name:{iso (1) standard (0) intermediate-system (9506) part (1) mms-abstract-syntax-version1 (1)} 
        iec61850ed1,	//iec61850-8-1(1) mms-Abstract-Syntax-Version1-Extension (2)IEC 9506 standard
        iec61850ed2		//iec61850-8-2(1) mms-Abstract-Syntax-Version1-Extension (2) IEC 9506 standard Edition 2.3
    }
    
    
	
}
