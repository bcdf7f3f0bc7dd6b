/*
 * Holds the command codes for two related device families as two ushort enums. Each member's
 * LocalizableDescription attribute names a Localization resource key for its display text. Both
 * lists share the core codes 1, 2, 4 to 12, 17, 0x30, 96 and 128. BkvCommand adds 13, 0x46 and
 * 0x47. EncsCommand adds diagnostics, NAT, firmware and access codes, plus alias names that reuse
 * existing values.
 */
using Connection.Properties;
using EnsCommon;

namespace Connection.Protocols.Encs {
    /// <summary>
    /// Command code lists for two related device families.
    /// </summary>
    public class EncsStatic {
        #region Enums

        /// <summary>
        /// Bkv Protocol Commands
        /// </summary>
        public enum BkvCommand : ushort {
            /// <summary>
            /// Zero is the default of any unset BkvCommand variable, so an uninitialised field
            /// reads as None.
            /// </summary>
            [LocalizableDescription("EmptyCommand", typeof(Localization))]	None = 0,
            [LocalizableDescription("ReadSettings", typeof(Localization))]	ReadSettings = 1,
            [LocalizableDescription("WriteSettings", typeof(Localization))]	WriteSettings = 2,
            /// <summary>
            /// Code 3 is skipped in BkvCommand, so FlushMemory keeps the same value 4 as in
            /// EncsCommand.
            /// </summary>
            [LocalizableDescription("CleaningFlashMemory", typeof(Localization))]	FlushMemory = 4,
            [LocalizableDescription("VerifySettings", typeof(Localization))]	CheckSettings = 5,
            [LocalizableDescription("ControllerReboot", typeof(Localization))]	Reset = 6,
            /// <summary>
            /// The same code 7 is described here as an IED configuration read, unlike EncsCommand's
            /// Identification text.
            /// </summary>
            [LocalizableDescription("ReadIedConfiguration", typeof(Localization))]	ReadSerialNumber = 7,
            [LocalizableDescription("WriteIedConfiguration", typeof(Localization))]	WriteSerialNumber = 8,
            [LocalizableDescription("WriteFirstEthernetMacAddress", typeof(Localization))]	WriteMacAddress = 9,
            [LocalizableDescription("ReadFirstEthernetMacAddress", typeof(Localization))]	ReadMacAddress = 10,
            [LocalizableDescription("WriteSecondEthernetMacAddress", typeof(Localization))]	WriteMacAddress2 = 11,
            [LocalizableDescription("ReadSecondEthernetMacAddress", typeof(Localization))]	ReadMacAddress2 = 12,
            /// <summary>
            /// In EncsCommand the value 13 is unused, so this code has no counterpart there.
            /// </summary>
            [LocalizableDescription("WriteProductionSettings", typeof(Localization))]	WriteProductionSettings = 13,
            /// <summary>
            /// Codes 14 to 16 have no member in this list, so a diagnostic code received here has
            /// no name.
            /// </summary>
            [LocalizableDescription("VerifyPassword", typeof(Localization))]	SendPassword = 17,
            [LocalizableDescription("Activation", typeof(Localization))] Activate = 0x30,
            /// <summary>
            /// Neither EncsCommand nor Encm3V5Command has a member at 0x46 or 0x47, so these two
            /// codes belong to this list alone.
            /// </summary>
            [LocalizableDescription("ResetGps", typeof(Localization))] ResetGps = 0x46,
            [LocalizableDescription("SetCoordinates", typeof(Localization))] SetCoordinates = 0x47,
            /// <summary>
            /// Log and Identify keep the values 96 and 128 used by the other lists, so a raw value
            /// of either maps to the same name in each of them.
            /// </summary>
            [LocalizableDescription("ReadingLog", typeof(Localization))] Log = 96,
            [LocalizableDescription("Identification", typeof(Localization))]	Identify = 128,
        }
        /// <summary>
        /// Same numbering as Encm3V5Command up to 0x30, with access control codes in the 0x50
        /// range.
        /// </summary>
        public enum EncsCommand : ushort {
            [LocalizableDescription("EmptyCommand", typeof(Localization))]	None = 0,
            [LocalizableDescription("ReadSettings", typeof(Localization))]	ReadSettings = 1,
            [LocalizableDescription("WriteSettings", typeof(Localization))]	WriteSettings = 2,
            /// <summary>
            /// Value 3 is not skipped in this enum: WriteDefaults at the end takes it.
            /// </summary>
            [LocalizableDescription("CleaningFlashMemory", typeof(Localization))]	FlushMemory = 4,
            [LocalizableDescription("VerifySettings", typeof(Localization))]	CheckSettings = 5,
            [LocalizableDescription("ControllerReboot", typeof(Localization))]	Reset = 6,
            /// <summary>
            /// ReadSerialNumber is described as identification, the same text as Identify (128).
            /// </summary>
            [LocalizableDescription("Identification", typeof(Localization))]	ReadSerialNumber = 7,
            [LocalizableDescription("WriteIedConfiguration", typeof(Localization))]	WriteSerialNumber = 8,
            [LocalizableDescription("WriteFirstEthernetMacAddress", typeof(Localization))]	WriteMacAddress = 9,
            [LocalizableDescription("ReadFirstEthernetMacAddress", typeof(Localization))]	ReadMacAddress = 10,
            [LocalizableDescription("WriteSecondEthernetMacAddress", typeof(Localization))]	WriteMacAddress2 = 11,
            [LocalizableDescription("ReadSecondEthernetMacAddress", typeof(Localization))]	ReadMacAddress2 = 12,
            /// <summary>
            /// Diagnostic below aliases this value.
            /// </summary>
            [LocalizableDescription("DiagnosticCommand", typeof(Localization))]	DiagnosticCommand = 14,
            [LocalizableDescription("VerifyPassword", typeof(Localization))]	SendPassword = 17,
            /// <summary>
            /// WriteFrequencyQuartz and the NAT codes that follow exist here and in Encm3V5Command
            /// but not in BkvCommand.
            /// </summary>
            [LocalizableDescription("WriteFrequencyQuartz", typeof(Localization))]	WriteFrequencyQuartz = 18,
            [LocalizableDescription("ReadNatEntry", typeof(Localization))]	ReadNatEntry = 24,
            [LocalizableDescription("AddNatEntry", typeof(Localization))]	AddNatEntry = 25,
            [LocalizableDescription("RemoveNatEntry", typeof(Localization))]	RemoveNatEntry = 26,
			/// <summary>
			/// The three firmware update codes are consecutive, 0x21 to 0x23.
			/// </summary>
			[LocalizableDescription("PrepareFirmwareUpdate", typeof(Localization))] PrepareUpdateFirmware = 0x21,
			[LocalizableDescription("FirmwareUpdate", typeof(Localization))] UpdateFirmware = 0x22,
			[LocalizableDescription("FinishFirmwareUpdate", typeof(Localization))]FinishUpdateFirmware = 0x23,
            [LocalizableDescription("Activation", typeof(Localization))] Activate = 0x30,
            /// <summary>
            /// 0x50 is left out here, while Encm3V5Command uses it for GetTestData, so the access
            /// codes start at 0x51.
            /// </summary>
            [LocalizableDescription("UsersAccessReset", typeof(Localization))]	UsersAccessReset = 0x51,
			/// <summary>
			/// Shares the VerifyPassword description with SendPassword (17), so the two show
			/// identical text.
			/// </summary>
			[LocalizableDescription("VerifyPassword", typeof(Localization))]CryptUnlockProgr = 0x52,
			/// <summary>
			/// The access codes run 0x51 to 0x53 with no gap.
			/// </summary>
			[LocalizableDescription("UserAccess", typeof(Localization))]UserAccess = 0x53,
			[LocalizableDescription("ReadingLog", typeof(Localization))]	Log = 96,
			[LocalizableDescription("Identification", typeof(Localization))]	Identify = 128,
            // The names the 002 controllers use. Their sequences open with the identification
            // read, whose reply goes to the serial-number handler.
            [LocalizableDescription("Identification", typeof(Localization))]	ProgrammingMode = ReadSerialNumber,
            /// <summary>
            /// Aliases hold the same value as their targets, so a switch over EncsCommand cannot
            /// have case labels for both Password and SendPassword, since duplicate case values do
            /// not compile. Casting 17 to EncsCommand likewise gives one value equal to both names.
            /// </summary>
            [LocalizableDescription("VerifyPassword", typeof(Localization))]	Password = SendPassword,
            [LocalizableDescription("DiagnosticCommand", typeof(Localization))]	Diagnostic = DiagnosticCommand,
            // Only a reply case of the controllers (confirmed like WriteSettings); no command sends it.
            [LocalizableDescription("WriteSettings", typeof(Localization))]	WriteDefaults = 3
        }
        #endregion

    }

}
