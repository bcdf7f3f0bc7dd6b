namespace Connection.Protocols.OSI.Session {
	/// <summary>
	/// Типы PGI, PI  
	/// </summary>
	public enum SpduPiPgi {
		/// <summary>
		/// Идентификатор соединения
		/// </summary>
		PGI_ConnectionIdentifier = 0x01, 

		/// <summary>
		/// Возможности сессии - PGI PI
		/// </summary>
		PGI_NonbasicSessionCapabilities = 0x02, 

		/// <summary>
		/// Элемент запроса\подтверждения - PGI PI
		/// </summary>
		PGI_ConnectOrAcceptItem = 0x05,

		/// <summary>
		/// PI codes 0x08 to 0x0C come between the PGI codes 0x05 and 0x21.
		/// </summary>
		PI_ServiceIdentifier = 0x08,
		PI_CalledSSuserRef = 0x09,
		PI_CallingSSuserRef = 0x0A,
		PI_CommonReference = 0x0B,
		PI_AdditionalRefInfo = 0x0C,

		/// <summary>
		/// Codes 0x0D to 0x1F are contiguous PIs.
		/// </summary>
		PI_MiscellaneousSessionCapabilities = 0x0D,	
		PI_WindowSize = 0x0E,
		PI_SyncTypeItem = 0x0F,
		PI_TokenItem = 0x10,
		PI_TransportDisconnect = 0x11,
		PI_InactivityTimer = 0x12,
		PI_ProtocolOptions = 0x13,
		PI_SessionRequirements = 0x14,
		PI_TSDU_MaximumSize = 0x15,
		PI_VersionNumber = 0x16,
		PI_InitialSerialNumber = 0x17,
		PI_PrepareType = 0x18,
		PI_EnclosureItem = 0x19,
		PI_TokenSettingItem = 0x1a,
		PI_ResyncType = 0x1b,
		PI_InitiatorsReferenceNumber = 0x1c,
		PI_AcceptorsReferenceNumber = 0x1d,
		PI_ReactivationOrTransactionIndication = 0x1e,
		PI_SuspendRejectReason = 0x1f,

		/// <summary>
		/// Параметр связывания
		/// </summary>
		PGI_LinkingInformation = 0x21,


		/// <summary>
		/// 0x2B is not defined, so the numbering jumps from 0x2a to 0x2c.
		/// </summary>
		PI_ServiceInterworkingIdentifier = 0x28,
		PI_ActivityIdentifier = 0x29,
		PI_SerialNumber = 0x2a,
		PI_AcceptanceOfCDCLparameters = 0x2c,
		PI_StorageCapacityNegotiation = 0x2d,

		/// <summary>
		/// Пользовательских данных сеанса
		/// </summary>
		PI_UserData = 0x2E,

		/// <summary>
		/// 0x2F is not defined.
		/// </summary>
		PI_DocumentTypeIdentifier = 0x30,
		PI_ReflectParameterValues = 0x31,
		PI_ReasonCode = 0x32,
		PI_CallingSessionSelector = 0x33,
		PI_CalledRespondingSessionSelector = 0x34,


		/// <summary>
		/// Дополнительные характеристики Teletex - PGI PI
		/// </summary>
		PGI_NonbasicTeletexTerminalCapabilities = 0x41,
		

		/// <summary>
		/// 0x4C is not defined.
		/// </summary>
		PI_GraphicCharacterSet = 0x48,
		PI_ControlCharacterSet = 0x49,
		PI_TeletexPageFormat = 0x4a,
		PI_MiscellaneousTeletexTerminalCapabilities = 0x4b,
		PI_NumberOfDotsForCharacterBoxHeight = 0x4d,
		PI_NumberOfDotsForCharacterBoxWidth = 0x4e,

		/// <summary>
		/// Параметры пользовательских данных - PGI
		/// </summary>
		PGI_UserData = 0xC1,

		/// <summary>
		/// Расширенные данные пользователя - PGI
		/// </summary>
		PGI_ExtendedUserData = 0xC2
    }
    
}
