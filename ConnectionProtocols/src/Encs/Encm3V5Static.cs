/*
 * Lists the command codes as a ushort enum nested in Encm3V5Static, with each member tagged by a
 * LocalizableDescription key into the Localization resources. There are 32 distinct codes. The
 * four trailing members are aliases that reuse existing values, so the enum has more names than
 * values.
 */
using Connection.Properties;
using EnsCommon;

namespace Connection.Protocols.Encs {
    public class Encm3V5Static {
        #region Enums

        /// <summary>
        /// Encm Protocol Commands
        /// </summary>
        public enum Encm3V5Command : ushort {
            [LocalizableDescription("EmptyCommand", typeof(Localization))]	None = 0,
            [LocalizableDescription("ReadSettings", typeof(Localization))]	ReadSettings = 1,
            [LocalizableDescription("WriteSettings", typeof(Localization))]	WriteSettings = 2,
            /// <summary>
            /// The numbering has gaps: 3, 13, 15, 16 and 19 to 23 have no member. Casting such a
            /// number to this enum gives an unnamed value rather than an error.
            /// </summary>
            [LocalizableDescription("CleaningFlashMemory", typeof(Localization))]	FlushMemory = 4,
            [LocalizableDescription("VerifySettings", typeof(Localization))]	CheckSettings = 5,
            [LocalizableDescription("ControllerReboot", typeof(Localization))]	Reset = 6,
            [LocalizableDescription("ReadIedConfiguration", typeof(Localization))]	ReadSerialNumber = 7,
            [LocalizableDescription("WriteIedConfiguration", typeof(Localization))]	WriteSerialNumber = 8,
            [LocalizableDescription("WriteFirstEthernetMacAddress", typeof(Localization))]	WriteMacAddress = 9,
            [LocalizableDescription("ReadFirstEthernetMacAddress", typeof(Localization))]	ReadMacAddress = 10,
            [LocalizableDescription("WriteSecondEthernetMacAddress", typeof(Localization))]	WriteMacAddress2 = 11,
            [LocalizableDescription("ReadSecondEthernetMacAddress", typeof(Localization))]	ReadMacAddress2 = 12,
            [LocalizableDescription("DiagnosticCommand", typeof(Localization))]	DiagnosticCommand = 14,
            [LocalizableDescription("VerifyPassword", typeof(Localization))]	SendPassword = 17,
            [LocalizableDescription("WriteFrequencyQuartz", typeof(Localization))]	WriteFrequencyQuartz = 18,
            [LocalizableDescription("ReadNatEntry", typeof(Localization))]	ReadNatEntry = 24,
            [LocalizableDescription("AddNatEntry", typeof(Localization))]	AddNatEntry = 25,
            [LocalizableDescription("RemoveNatEntry", typeof(Localization))]	RemoveNatEntry = 26,
			/// <summary>
			/// The firmware update codes 0x21 to 0x23 have the same values as in Encs3mCommand,
			/// unlike ReadSettings, which is 1 here and 4 there.
			/// </summary>
			[LocalizableDescription("PrepareFirmwareUpdate", typeof(Localization))] PrepareUpdateFirmware = 0x21,
			[LocalizableDescription("FirmwareUpdate", typeof(Localization))] UpdateFirmware = 0x22,
			[LocalizableDescription("FinishFirmwareUpdate", typeof(Localization))]FinishUpdateFirmware = 0x23,
			[LocalizableDescription("Activation", typeof(Localization))] Activate = 0x30,
            /// <summary>
            /// The GSM commands form the contiguous block 0x40 to 0x45, and GsmModemReset and
            /// GsmGetDiagnosticData below alias two of them.
            /// </summary>
            [LocalizableDescription("GsmEnableThroughModeU1", typeof(Localization))]	GsmEnableThroughModeU1 = 0x40,
            [LocalizableDescription("GsmEnableThroughModeU2", typeof(Localization))]	GsmEnableThroughModeU2 = 0x41,
            [LocalizableDescription("ModemReboot", typeof(Localization))]	GsmResetModem = 0x42,
            [LocalizableDescription("GsmGetLogData", typeof(Localization))] GsmGetLogData = 0x43,
            [LocalizableDescription("GsmGetDiagnostic", typeof(Localization))] GsmGetDiagnostic = 0x44,
            [LocalizableDescription("GsmDisableThroughMode", typeof(Localization))]	GsmDisableThroughMode = 0x45,
			[LocalizableDescription("WriteHardwareSettings", typeof(Localization))]WriteHardware= 0x4D,
			[LocalizableDescription("ReadingTestData", typeof(Localization))]GetTestData = 0x50,
            /// <summary>
            /// Log is written in decimal as 96 (0x60), and Identify is 128 (0x80), the only value
            /// here with bit 7 set.
            /// </summary>
            [LocalizableDescription("ReadingLog", typeof(Localization))]	Log = 96,
            [LocalizableDescription("Identification", typeof(Localization))]	Identify = 128,
            // The names 002's Encm3V5Controller uses for the same codes (its Encs3m twin sends
            // EncsCommand.Diagnostic and EncsCommand.Log, 14 and 96, in the same places).
            [LocalizableDescription("DiagnosticCommand", typeof(Localization))]	ReadDiagnosticData = DiagnosticCommand,
            /// <summary>
            /// An alias equals its target, so a switch over this enum cannot have case labels for
            /// both names, and ToString on either value may return either name.
            /// </summary>
            [LocalizableDescription("ReadingLog", typeof(Localization))]	ReadLog = Log,
            [LocalizableDescription("ModemReboot", typeof(Localization))]	GsmModemReset = GsmResetModem,
            [LocalizableDescription("GsmGetDiagnostic", typeof(Localization))]	GsmGetDiagnosticData = GsmGetDiagnostic,
        }


        #endregion
    }

}
