/*
 * Lists the Encs3m command codes as a ushort enum nested in Encs3mStatic, with each member tagged
 * by a LocalizableDescription key into the Localization resources. Codes 0 to 0x10 run without
 * gaps and carry the same numbers and names as EnkmStatic.EnkmCommand, while 0x21 to 0x23 match
 * Encm3V5Command.
 */
using Connection.Properties;
using EnsCommon;

namespace Connection.Protocols.Encs {
    public class Encs3mStatic {
        #region Enums

        /// <summary>
        /// Encs3m Protocol Commands
        /// </summary>
        public enum Encs3mCommand : ushort {
            [LocalizableDescription("EmptyCommand", typeof(Localization))]	None = 0,
            [LocalizableDescription("ReadIedConfiguration", typeof(Localization))]	ReadSerialNumber = 0x01,
            [LocalizableDescription("CleaningFlashMemory", typeof(Localization))]	FlushMemory = 2,
            [LocalizableDescription("WriteSettings", typeof(Localization))]	WriteSettings = 3,
            [LocalizableDescription("ReadSettings", typeof(Localization))]	ReadSettings = 4,
            [LocalizableDescription("ProgrammingAndReset", typeof(Localization))]	ProgrammingReset = 5,
            [LocalizableDescription("WriteIedConfiguration", typeof(Localization))]	WriteSerialNumber = 6,
            [LocalizableDescription("StartFixedThroughMode", typeof(Localization))]	EnableThroughMode = 7,
            [LocalizableDescription("StartThroughMode", typeof(Localization))]	EnableFixedThroughMode = 8,
            [LocalizableDescription("FinishFixedThroughMode", typeof(Localization))]	DisableThroughMode = 9,
            [LocalizableDescription("ModemReboot", typeof(Localization))]	ResetModem = 10,
            [LocalizableDescription("ControllerReboot", typeof(Localization))]	ResetController = 11,
			[LocalizableDescription("WriteIedId", typeof(Localization))] SetIdDevice = 12,
			[LocalizableDescription("WriteHardwareSettings", typeof(Localization))]SetHardwareDevice = 13,
			[LocalizableDescription("DiagnosticCommand", typeof(Localization))]GetDiagnosticData = 0x0E,
			[LocalizableDescription("ReadingLog", typeof(Localization))]GetLogData = 0x0F,
            /// <summary>
            /// GetTestData is 0x10 here but 0x50 in Encm3V5Command, and after it the codes jump to
            /// the firmware update block.
            /// </summary>
            [LocalizableDescription("ReadingTestData", typeof(Localization))]GetTestData = 0x10,
			[LocalizableDescription("PrepareFirmwareUpdate", typeof(Localization))] PrepareUpdateFirmware = 0x21,
			[LocalizableDescription("FirmwareUpdate", typeof(Localization))] UpdateFirmware = 0x22,
			[LocalizableDescription("FinishFirmwareUpdate", typeof(Localization))]FinishUpdateFirmware = 0x23,
        }
        #endregion

    }

}
