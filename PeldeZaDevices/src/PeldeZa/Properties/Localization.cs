using System.Globalization;
using System.Resources;

namespace PeldeZa.Properties
{
    /// <summary>
    /// The rest of the string resources: the ResourceManager over Localization.resx (embedded as
    /// PeldeZa.Properties.Localization.resources), the culture, and the keys the Designer part does
    /// not hold. Keys and resx are generated from every Localization.X that the 002 sources use.
    /// </summary>
    internal partial class Localization
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("PeldeZa.Properties.Localization", typeof(Localization).Assembly);
                return resourceMan;
            }
        }

        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        public static string A1800SynchModeFullDescription => ResourceManager.GetString("A1800SynchModeFullDescription", resourceCulture);

        public static string ABangle => ResourceManager.GetString("ABangle", resourceCulture);

        public static string AbsoluteSporadicAlgorithm => ResourceManager.GetString("AbsoluteSporadicAlgorithm", resourceCulture);

        public static string Acknowledge => ResourceManager.GetString("Acknowledge", resourceCulture);

        public static string Acknowledgment => ResourceManager.GetString("Acknowledgment", resourceCulture);

        public static string ActivateConnectionControlByPing => ResourceManager.GetString("ActivateConnectionControlByPing", resourceCulture);

        public static string ActivateSettingsGroup1 => ResourceManager.GetString("ActivateSettingsGroup1", resourceCulture);

        public static string ActivateSettingsGroup2 => ResourceManager.GetString("ActivateSettingsGroup2", resourceCulture);

        public static string Activation => ResourceManager.GetString("Activation", resourceCulture);

        public static string ActiveEnergyExport => ResourceManager.GetString("ActiveEnergyExport", resourceCulture);

        public static string ActiveEnergyExportAbbreviation => ResourceManager.GetString("ActiveEnergyExportAbbreviation", resourceCulture);

        public static string ActiveEnergyExportWithUnitKVarH => ResourceManager.GetString("ActiveEnergyExportWithUnitKVarH", resourceCulture);

        public static string ActiveEnergyExportWithUnitVarH => ResourceManager.GetString("ActiveEnergyExportWithUnitVarH", resourceCulture);

        public static string ActiveEnergyImport => ResourceManager.GetString("ActiveEnergyImport", resourceCulture);

        public static string ActiveEnergyImportAbbreviation => ResourceManager.GetString("ActiveEnergyImportAbbreviation", resourceCulture);

        public static string ActiveEnergyImportWithUnitKVarH => ResourceManager.GetString("ActiveEnergyImportWithUnitKVarH", resourceCulture);

        public static string ActiveEnergyImportWithUnitVarH => ResourceManager.GetString("ActiveEnergyImportWithUnitVarH", resourceCulture);

        public static string ActiveEnergyWithUnitKWH => ResourceManager.GetString("ActiveEnergyWithUnitKWH", resourceCulture);

        public static string ActiveEnergyWithUnitVarH => ResourceManager.GetString("ActiveEnergyWithUnitVarH", resourceCulture);

        public static string ActivePower => ResourceManager.GetString("ActivePower", resourceCulture);

        public static string ActivePowerAbbreviation => ResourceManager.GetString("ActivePowerAbbreviation", resourceCulture);

        public static string ActivePowerPhaseA => ResourceManager.GetString("ActivePowerPhaseA", resourceCulture);

        public static string ActivePowerPhaseAWithUnitW => ResourceManager.GetString("ActivePowerPhaseAWithUnitW", resourceCulture);

        public static string ActivePowerPhaseB => ResourceManager.GetString("ActivePowerPhaseB", resourceCulture);

        public static string ActivePowerPhaseBWithUnitW => ResourceManager.GetString("ActivePowerPhaseBWithUnitW", resourceCulture);

        public static string ActivePowerPhaseC => ResourceManager.GetString("ActivePowerPhaseC", resourceCulture);

        public static string ActivePowerPhaseCWithUnitW => ResourceManager.GetString("ActivePowerPhaseCWithUnitW", resourceCulture);

        public static string ActivePowerTotal => ResourceManager.GetString("ActivePowerTotal", resourceCulture);

        public static string ActivePowerTotalWithUnitW => ResourceManager.GetString("ActivePowerTotalWithUnitW", resourceCulture);

        public static string ActivePowerWithUnitKW => ResourceManager.GetString("ActivePowerWithUnitKW", resourceCulture);

        public static string ActivePowerWithUnitW => ResourceManager.GetString("ActivePowerWithUnitW", resourceCulture);

        public static string Add => ResourceManager.GetString("Add", resourceCulture);

        public static string AddIoError => ResourceManager.GetString("AddIoError", resourceCulture);

        public static string AddNewStateOfTheSocketCondition => ResourceManager.GetString("AddNewStateOfTheSocketCondition", resourceCulture);

        public static string Address => ResourceManager.GetString("Address", resourceCulture);

        public static string AddressingOrder => ResourceManager.GetString("AddressingOrder", resourceCulture);

        public static string AddressingTable => ResourceManager.GetString("AddressingTable", resourceCulture);

        public static string AdvanceIrigAFromPpsSignalComingFromTheGlonassOrGpsWithUnitNs => ResourceManager.GetString("AdvanceIrigAFromPpsSignalComingFromTheGlonassOrGpsWithUnitNs", resourceCulture);

        public static string Aet => ResourceManager.GetString("Aet", resourceCulture);

        public static string AiMappingSettings => ResourceManager.GetString("AiMappingSettings", resourceCulture);

        public static string All => ResourceManager.GetString("All", resourceCulture);

        public static string AllParameters => ResourceManager.GetString("AllParameters", resourceCulture);

        public static string AllowTestMode => ResourceManager.GetString("AllowTestMode", resourceCulture);

        public static string AnalogInput => ResourceManager.GetString("AnalogInput", resourceCulture);

        public static string Angle => ResourceManager.GetString("Angle", resourceCulture);

        public static string Answer => ResourceManager.GetString("Answer", resourceCulture);

        public static string AnswerForGoToTheRingWaitingMode => ResourceManager.GetString("AnswerForGoToTheRingWaitingMode", resourceCulture);

        public static string AnswerTheChannelsInSlaveMode => ResourceManager.GetString("AnswerTheChannelsInSlaveMode", resourceCulture);

        public static string AnswerWaitTimeWithUnitSec => ResourceManager.GetString("AnswerWaitTimeWithUnitSec", resourceCulture);

        public static string Answers => ResourceManager.GetString("Answers", resourceCulture);

        public static string AntennaPowerGlonassGps => ResourceManager.GetString("AntennaPowerGlonassGps", resourceCulture);

        public static string Aperture => ResourceManager.GetString("Aperture", resourceCulture);

        public static string ApparentPower => ResourceManager.GetString("ApparentPower", resourceCulture);

        public static string ApparentPowerPhaseA => ResourceManager.GetString("ApparentPowerPhaseA", resourceCulture);

        public static string ApparentPowerPhaseAWithUnitVa => ResourceManager.GetString("ApparentPowerPhaseAWithUnitVa", resourceCulture);

        public static string ApparentPowerPhaseB => ResourceManager.GetString("ApparentPowerPhaseB", resourceCulture);

        public static string ApparentPowerPhaseBWithUnitVa => ResourceManager.GetString("ApparentPowerPhaseBWithUnitVa", resourceCulture);

        public static string ApparentPowerPhaseC => ResourceManager.GetString("ApparentPowerPhaseC", resourceCulture);

        public static string ApparentPowerPhaseCWithUnitVa => ResourceManager.GetString("ApparentPowerPhaseCWithUnitVa", resourceCulture);

        public static string ApparentPowerTotal => ResourceManager.GetString("ApparentPowerTotal", resourceCulture);

        public static string ApparentPowerTotalWithUnitVa => ResourceManager.GetString("ApparentPowerTotalWithUnitVa", resourceCulture);

        public static string ApparentPowerWithUnitKVa => ResourceManager.GetString("ApparentPowerWithUnitKVa", resourceCulture);

        public static string ApparentPowerWithUnitVa => ResourceManager.GetString("ApparentPowerWithUnitVa", resourceCulture);

        public static string ArchivingTi => ResourceManager.GetString("ArchivingTi", resourceCulture);

        public static string AsciiEncodingPassword => ResourceManager.GetString("AsciiEncodingPassword", resourceCulture);

        public static string AsduAddress => ResourceManager.GetString("AsduAddress", resourceCulture);

        public static string AtOneAddress => ResourceManager.GetString("AtOneAddress", resourceCulture);

        public static string AtTwoAddress => ResourceManager.GetString("AtTwoAddress", resourceCulture);

        public static string AtsReady => ResourceManager.GetString("AtsReady", resourceCulture);

        public static string AtsStart => ResourceManager.GetString("AtsStart", resourceCulture);

        public static string Attention => ResourceManager.GetString("Attention", resourceCulture);

        public static string AutoDO => ResourceManager.GetString("AutoDO", resourceCulture);

        public static string AutoDoCount_Short => ResourceManager.GetString("AutoDoCount_Short", resourceCulture);

        public static string AutomaticReclosing => ResourceManager.GetString("AutomaticReclosing", resourceCulture);

        public static string BCangle => ResourceManager.GetString("BCangle", resourceCulture);

        public static string BMRZ => ResourceManager.GetString("BMRZ", resourceCulture);

        public static string BackgroundQualityPropertyFullDescription => ResourceManager.GetString("BackgroundQualityPropertyFullDescription", resourceCulture);

        public static string BackgroundScan => ResourceManager.GetString("BackgroundScan", resourceCulture);

        public static string BackgroundScanFrameType => ResourceManager.GetString("BackgroundScanFrameType", resourceCulture);

        public static string BaseSim => ResourceManager.GetString("BaseSim", resourceCulture);

        public static string BasicSettings => ResourceManager.GetString("BasicSettings", resourceCulture);

        public static string Baudrate => ResourceManager.GetString("Baudrate", resourceCulture);

        public static string BaudrateWithUnitBod => ResourceManager.GetString("BaudrateWithUnitBod", resourceCulture);

        public static string BlockDataStructure => ResourceManager.GetString("BlockDataStructure", resourceCulture);

        public static string Blocking => ResourceManager.GetString("Blocking", resourceCulture);

        public static string BlockingAutomaticReclosing => ResourceManager.GetString("BlockingAutomaticReclosing", resourceCulture);

        public static string BlockingProtection => ResourceManager.GetString("BlockingProtection", resourceCulture);

        public static string BoundDifferenceIsTooSmall => ResourceManager.GetString("BoundDifferenceIsTooSmall", resourceCulture);

        public static string Bounds => ResourceManager.GetString("Bounds", resourceCulture);

        public static string BroadcastSynchronization => ResourceManager.GetString("BroadcastSynchronization", resourceCulture);

        public static string BusCbClosingByAts => ResourceManager.GetString("BusCbClosingByAts", resourceCulture);

        public static string BusCbOpeningByArcProtection => ResourceManager.GetString("BusCbOpeningByArcProtection", resourceCulture);

        public static string BusCbOpeningByAts => ResourceManager.GetString("BusCbOpeningByAts", resourceCulture);

        public static string BusCbOpeningByCircuitBreakerFailureProtection => ResourceManager.GetString("BusCbOpeningByCircuitBreakerFailureProtection", resourceCulture);

        public static string BusVoltage => ResourceManager.GetString("BusVoltage", resourceCulture);

        public static string BuuCheaz => ResourceManager.GetString("BuuCheaz", resourceCulture);

        public static string ByteOrderFloatInt32 => ResourceManager.GetString("ByteOrderFloatInt32", resourceCulture);

        public static string Bzp01 => ResourceManager.GetString("Bzp01", resourceCulture);

        public static string Bzp02_03 => ResourceManager.GetString("Bzp02_03", resourceCulture);

        public static string BzpError => ResourceManager.GetString("BzpError", resourceCulture);

        public static string BzpIedBlocking => ResourceManager.GetString("BzpIedBlocking", resourceCulture);

        public static string BzpIedCall => ResourceManager.GetString("BzpIedCall", resourceCulture);

        public static string BzpIedClose => ResourceManager.GetString("BzpIedClose", resourceCulture);

        public static string BzpIedFailure => ResourceManager.GetString("BzpIedFailure", resourceCulture);

        public static string BzpIedOperTime => ResourceManager.GetString("BzpIedOperTime", resourceCulture);

        public static string BzpIedReady => ResourceManager.GetString("BzpIedReady", resourceCulture);

        public static string BzpIedResetTime => ResourceManager.GetString("BzpIedResetTime", resourceCulture);

        public static string CAangle => ResourceManager.GetString("CAangle", resourceCulture);

        public static string CE850M_Device => ResourceManager.GetString("CE850M_Device", resourceCulture);

        public static string CbOpeningByCircuitBreakerFailureProtection => ResourceManager.GetString("CbOpeningByCircuitBreakerFailureProtection", resourceCulture);

        public static string CbSolenoidFailure => ResourceManager.GetString("CbSolenoidFailure", resourceCulture);

        public static string Ce6850mNote => ResourceManager.GetString("Ce6850mNote", resourceCulture);

        public static string ChangeTapPositionHigher => ResourceManager.GetString("ChangeTapPositionHigher", resourceCulture);

        public static string ChangeTapPositionLower => ResourceManager.GetString("ChangeTapPositionLower", resourceCulture);

        public static string Channel => ResourceManager.GetString("Channel", resourceCulture);

        public static string Channels => ResourceManager.GetString("Channels", resourceCulture);

        public static string CheckPasswordError => ResourceManager.GetString("CheckPasswordError", resourceCulture);

        public static string CheckSettingsError => ResourceManager.GetString("CheckSettingsError", resourceCulture);

        public static string CircuitBreakerFailure => ResourceManager.GetString("CircuitBreakerFailure", resourceCulture);

        public static string CircuitBreakerFailureProtection => ResourceManager.GetString("CircuitBreakerFailureProtection", resourceCulture);

        public static string CircuitBreakerFailureProtectionStart => ResourceManager.GetString("CircuitBreakerFailureProtectionStart", resourceCulture);

        public static string CleaningFlashMemoryError => ResourceManager.GetString("CleaningFlashMemoryError", resourceCulture);

        public static string CleaningFlashMemorySuccess => ResourceManager.GetString("CleaningFlashMemorySuccess", resourceCulture);

        public static string Clear => ResourceManager.GetString("Clear", resourceCulture);

        public static string ClientsForWhichRemoteConfigurationIsAllowed => ResourceManager.GetString("ClientsForWhichRemoteConfigurationIsAllowed", resourceCulture);

        public static string Close => ResourceManager.GetString("Close", resourceCulture);

        public static string ClosingByAts => ResourceManager.GetString("ClosingByAts", resourceCulture);

        public static string Coeff => ResourceManager.GetString("Coeff", resourceCulture);

        public static string Coefficient => ResourceManager.GetString("Coefficient", resourceCulture);

        public static string CoefficientType => ResourceManager.GetString("CoefficientType", resourceCulture);

        public static string Command => ResourceManager.GetString("Command", resourceCulture);

        public static string Command100 => ResourceManager.GetString("Command100", resourceCulture);

        public static string Command100FrameType => ResourceManager.GetString("Command100FrameType", resourceCulture);

        public static string Command101 => ResourceManager.GetString("Command101", resourceCulture);

        public static string Command101FrameType => ResourceManager.GetString("Command101FrameType", resourceCulture);

        public static string CommandNotSupported => ResourceManager.GetString("CommandNotSupported", resourceCulture);

        public static string CommandType => ResourceManager.GetString("CommandType", resourceCulture);

        public static string Commands => ResourceManager.GetString("Commands", resourceCulture);

        public static string CommercialAccounting => ResourceManager.GetString("CommercialAccounting", resourceCulture);

        public static string CommunicationError => ResourceManager.GetString("CommunicationError", resourceCulture);

        public static string Condition => ResourceManager.GetString("Condition", resourceCulture);

        public static string ConfigurationFileIec61850 => ResourceManager.GetString("ConfigurationFileIec61850", resourceCulture);

        public static string ConfigurationInformationReport => ResourceManager.GetString("ConfigurationInformationReport", resourceCulture);

        public static string ConfigurationTestedErrorsNotFound => ResourceManager.GetString("ConfigurationTestedErrorsNotFound", resourceCulture);

        public static string ConfiguringEthernetPorts => ResourceManager.GetString("ConfiguringEthernetPorts", resourceCulture);

        public static string ConfiguringFormedSuccessfully => ResourceManager.GetString("ConfiguringFormedSuccessfully", resourceCulture);

        public static string ConfiguringIec104 => ResourceManager.GetString("ConfiguringIec104", resourceCulture);

        public static string ConfiguringNtp => ResourceManager.GetString("ConfiguringNtp", resourceCulture);

        public static string ConfirmationRegisterAddress => ResourceManager.GetString("ConfirmationRegisterAddress", resourceCulture);

        public static string ConnectionAttempts => ResourceManager.GetString("ConnectionAttempts", resourceCulture);

        public static string ControlSignal => ResourceManager.GetString("ControlSignal", resourceCulture);

        public static string Copy => ResourceManager.GetString("Copy", resourceCulture);

        public static string CopyWithIncrementingAddresses => ResourceManager.GetString("CopyWithIncrementingAddresses", resourceCulture);

        public static string CosinusAverage => ResourceManager.GetString("CosinusAverage", resourceCulture);

        public static string CpuError => ResourceManager.GetString("CpuError", resourceCulture);

        public static string CpuPpsForwardOrReversePolarity => ResourceManager.GetString("CpuPpsForwardOrReversePolarity", resourceCulture);

        public static string CpuPpsOffsetFromPpsSignalComingFromTheGlonassOrGpsWithUnitNs => ResourceManager.GetString("CpuPpsOffsetFromPpsSignalComingFromTheGlonassOrGpsWithUnitNs", resourceCulture);

        public static string CrcError => ResourceManager.GetString("CrcError", resourceCulture);

        public static string CreateHexError => ResourceManager.GetString("CreateHexError", resourceCulture);

        public static string CreateIed => ResourceManager.GetString("CreateIed", resourceCulture);

        public static string CreateJsonError => ResourceManager.GetString("CreateJsonError", resourceCulture);

        public static string CreateReport => ResourceManager.GetString("CreateReport", resourceCulture);

        public static string CreateReportLogStatus => ResourceManager.GetString("CreateReportLogStatus", resourceCulture);

        public static string CreatingConfigurationError => ResourceManager.GetString("CreatingConfigurationError", resourceCulture);

        public static string Current => ResourceManager.GetString("Current", resourceCulture);

        public static string CurrentAverage => ResourceManager.GetString("CurrentAverage", resourceCulture);

        public static string CurrentAverageWithUnitA => ResourceManager.GetString("CurrentAverageWithUnitA", resourceCulture);

        public static string CurrentDoPriority => ResourceManager.GetString("CurrentDoPriority", resourceCulture);

        public static string CurrentStart => ResourceManager.GetString("CurrentStart", resourceCulture);

        public static string DI => ResourceManager.GetString("DI", resourceCulture);

        public static string DataDisplay => ResourceManager.GetString("DataDisplay", resourceCulture);

        public static string DataSetName => ResourceManager.GetString("DataSetName", resourceCulture);

        public static string DeactivateLoadSheddingProtection => ResourceManager.GetString("DeactivateLoadSheddingProtection", resourceCulture);

        public static string Default => ResourceManager.GetString("Default", resourceCulture);

        public static string DefaultConfigurationDescription => ResourceManager.GetString("DefaultConfigurationDescription", resourceCulture);

        public static string DelayInterval => ResourceManager.GetString("DelayInterval", resourceCulture);

        public static string DelayType => ResourceManager.GetString("DelayType", resourceCulture);

        public static string DeleteTheConditionOfANewStateOfTheSocket => ResourceManager.GetString("DeleteTheConditionOfANewStateOfTheSocket", resourceCulture);

        public static string Denominator => ResourceManager.GetString("Denominator", resourceCulture);

        public static string Description => ResourceManager.GetString("Description", resourceCulture);

        public static string DescriptionEncm => ResourceManager.GetString("DescriptionEncm", resourceCulture);

        public static string DeviceSiriusRegisterConfirmAddressToolTip => ResourceManager.GetString("DeviceSiriusRegisterConfirmAddressToolTip", resourceCulture);

        public static string DeviceSiriusRegisterPasswordAddressToolTip => ResourceManager.GetString("DeviceSiriusRegisterPasswordAddressToolTip", resourceCulture);

        public static string DeviceSiriusRegisterPasswordToolTip => ResourceManager.GetString("DeviceSiriusRegisterPasswordToolTip", resourceCulture);

        public static string DeviceSiriusRegisterRpn => ResourceManager.GetString("DeviceSiriusRegisterRpn", resourceCulture);

        public static string DeviceSiriusRegisterRpnToolTip => ResourceManager.GetString("DeviceSiriusRegisterRpnToolTip", resourceCulture);

        public static string DeviceSiriusTuStartAddressToolTip => ResourceManager.GetString("DeviceSiriusTuStartAddressToolTip", resourceCulture);

        public static string Device_Altey => ResourceManager.GetString("Device_Altey", resourceCulture);

        public static string Device_AutoDO => ResourceManager.GetString("Device_AutoDO", resourceCulture);

        public static string Device_BmrzRequestTime => ResourceManager.GetString("Device_BmrzRequestTime", resourceCulture);

        public static string Device_BmrzSynchronizationFunction => ResourceManager.GetString("Device_BmrzSynchronizationFunction", resourceCulture);

        public static string Device_GeneralInterrogation_Description => ResourceManager.GetString("Device_GeneralInterrogation_Description", resourceCulture);

        public static string Device_GeneralInterrogation_ForSpecialGroup_Description => ResourceManager.GetString("Device_GeneralInterrogation_ForSpecialGroup_Description", resourceCulture);

        public static string Device_GeneralInterrogation_Group_Description => ResourceManager.GetString("Device_GeneralInterrogation_Group_Description", resourceCulture);

        public static string Device_Iec101_SynchronizeTime_Description => ResourceManager.GetString("Device_Iec101_SynchronizeTime_Description", resourceCulture);

        public static string Device_Iec101_UserProcessReset => ResourceManager.GetString("Device_Iec101_UserProcessReset", resourceCulture);

        public static string Device_Iec101_UserProcessReset_ToolTip => ResourceManager.GetString("Device_Iec101_UserProcessReset_ToolTip", resourceCulture);

        public static string Device_Inter => ResourceManager.GetString("Device_Inter", resourceCulture);

        public static string Device_KeyDO => ResourceManager.GetString("Device_KeyDO", resourceCulture);

        public static string Device_Mirtek => ResourceManager.GetString("Device_Mirtek", resourceCulture);

        public static string Device_Orion_RTZ => ResourceManager.GetString("Device_Orion_RTZ", resourceCulture);

        public static string Device_SynchronizeTime => ResourceManager.GetString("Device_SynchronizeTime", resourceCulture);

        public static string Device_SynchronizeTime_Description => ResourceManager.GetString("Device_SynchronizeTime_Description", resourceCulture);

        public static string Device_T54 => ResourceManager.GetString("Device_T54", resourceCulture);

        public static string Device_TCH54 => ResourceManager.GetString("Device_TCH54", resourceCulture);

        public static string DevicesFrequencyPollingWithUnitMs => ResourceManager.GetString("DevicesFrequencyPollingWithUnitMs", resourceCulture);

        public static string DevicesFrequencyPoolingWithUnitMs => ResourceManager.GetString("DevicesFrequencyPoolingWithUnitMs", resourceCulture);

        public static string DeviсeError => ResourceManager.GetString("DeviсeError", resourceCulture);

        public static string DiMappingSettings => ResourceManager.GetString("DiMappingSettings", resourceCulture);

        public static string DifferentProtocolWithSamePortError => ResourceManager.GetString("DifferentProtocolWithSamePortError", resourceCulture);

        public static string DirectCommand => ResourceManager.GetString("DirectCommand", resourceCulture);

        public static string Dis => ResourceManager.GetString("Dis", resourceCulture);

        public static string Disable => ResourceManager.GetString("Disable", resourceCulture);

        public static string DisableFastIpPropertyDescription => ResourceManager.GetString("DisableFastIpPropertyDescription", resourceCulture);

        public static string DisableFastIpPropertyFullDescription => ResourceManager.GetString("DisableFastIpPropertyFullDescription", resourceCulture);

        public static string DisableTemporaryTroughModeError => ResourceManager.GetString("DisableTemporaryTroughModeError", resourceCulture);

        public static string DisableTiOrTiiTransmission => ResourceManager.GetString("DisableTiOrTiiTransmission", resourceCulture);

        public static string DisableTsTransmission => ResourceManager.GetString("DisableTsTransmission", resourceCulture);

        public static string Disabled => ResourceManager.GetString("Disabled", resourceCulture);

        public static string DoMappingSettings => ResourceManager.GetString("DoMappingSettings", resourceCulture);

        public static string DoubleTs => ResourceManager.GetString("DoubleTs", resourceCulture);

        public static string DurationPulse => ResourceManager.GetString("DurationPulse", resourceCulture);

        public static string EarthFault => ResourceManager.GetString("EarthFault", resourceCulture);

        public static string ElectromagnetProtection => ResourceManager.GetString("ElectromagnetProtection", resourceCulture);

        public static string En => ResourceManager.GetString("En", resourceCulture);

        public static string EnableContinuousTroughModeError => ResourceManager.GetString("EnableContinuousTroughModeError", resourceCulture);

        public static string EnableDhcp => ResourceManager.GetString("EnableDhcp", resourceCulture);

        public static string EnableNetBiosName => ResourceManager.GetString("EnableNetBiosName", resourceCulture);

        public static string EnablePRP => ResourceManager.GetString("EnablePRP", resourceCulture);

        public static string EnableSNtpMulticastMode => ResourceManager.GetString("EnableSNtpMulticastMode", resourceCulture);

        public static string EnableSNtpServer => ResourceManager.GetString("EnableSNtpServer", resourceCulture);

        public static string EnableSlaveReserving => ResourceManager.GetString("EnableSlaveReserving", resourceCulture);

        public static string EnableTemporaryTroughModeError => ResourceManager.GetString("EnableTemporaryTroughModeError", resourceCulture);

        public static string EncmInternalSignals => ResourceManager.GetString("EncmInternalSignals", resourceCulture);

        public static string EncsInternalSignals => ResourceManager.GetString("EncsInternalSignals", resourceCulture);

        public static string EndDelayWithUnitQuantum => ResourceManager.GetString("EndDelayWithUnitQuantum", resourceCulture);

        public static string EndPortRangeForClients => ResourceManager.GetString("EndPortRangeForClients", resourceCulture);

        public static string EnmuError => ResourceManager.GetString("EnmuError", resourceCulture);

        public static string EqualReservingAndReservedIedSettingsError => ResourceManager.GetString("EqualReservingAndReservedIedSettingsError", resourceCulture);

        public static string Error => ResourceManager.GetString("Error", resourceCulture);

        public static string ErrorChannelsSettings => ResourceManager.GetString("ErrorChannelsSettings", resourceCulture);

        public static string ErrorGroupsSettings => ResourceManager.GetString("ErrorGroupsSettings", resourceCulture);

        public static string ErrorIedsSettings => ResourceManager.GetString("ErrorIedsSettings", resourceCulture);

        public static string ErrorPortsSettings => ResourceManager.GetString("ErrorPortsSettings", resourceCulture);

        public static string ErrorProtocol => ResourceManager.GetString("ErrorProtocol", resourceCulture);

        public static string Even => ResourceManager.GetString("Even", resourceCulture);

        public static string Example => ResourceManager.GetString("Example", resourceCulture);

        public static string ExtendedSettings => ResourceManager.GetString("ExtendedSettings", resourceCulture);

        public static string Failure => ResourceManager.GetString("Failure", resourceCulture);

        public static string FilteringSmallCurrents10MaAndVoltages10Mv => ResourceManager.GetString("FilteringSmallCurrents10MaAndVoltages10Mv", resourceCulture);

        public static string FilteringSmallCurrentsAndVoltages => ResourceManager.GetString("FilteringSmallCurrentsAndVoltages", resourceCulture);

        public static string FinishPoll => ResourceManager.GetString("FinishPoll", resourceCulture);

        public static string FinishProtocol => ResourceManager.GetString("FinishProtocol", resourceCulture);

        public static string FirmwareVersion => ResourceManager.GetString("FirmwareVersion", resourceCulture);

        public static string FlashError => ResourceManager.GetString("FlashError", resourceCulture);

        public static string Frequency => ResourceManager.GetString("Frequency", resourceCulture);

        public static string FrequencyAbbreviation => ResourceManager.GetString("FrequencyAbbreviation", resourceCulture);

        public static string FrequencyFiltering => ResourceManager.GetString("FrequencyFiltering", resourceCulture);

        public static string FrequencyWithUnitHz => ResourceManager.GetString("FrequencyWithUnitHz", resourceCulture);

        public static string Ft3Synchronization => ResourceManager.GetString("Ft3Synchronization", resourceCulture);

        public static string GNSS => ResourceManager.GetString("GNSS", resourceCulture);

        public static string GPRS_modem => ResourceManager.GetString("GPRS_modem", resourceCulture);

        public static string Gateway => ResourceManager.GetString("Gateway", resourceCulture);

        public static string GeneralAddressing => ResourceManager.GetString("GeneralAddressing", resourceCulture);

        public static string GeneralInterrogation => ResourceManager.GetString("GeneralInterrogation", resourceCulture);

        public static string GeneralInterrogation_ForSpecialGroup => ResourceManager.GetString("GeneralInterrogation_ForSpecialGroup", resourceCulture);

        public static string GeneralSettings => ResourceManager.GetString("GeneralSettings", resourceCulture);

        public static string Generated => ResourceManager.GetString("Generated", resourceCulture);

        public static string GetLog => ResourceManager.GetString("GetLog", resourceCulture);

        public static string GetLogSuccess => ResourceManager.GetString("GetLogSuccess", resourceCulture);

        public static string GlonassGpsSettings => ResourceManager.GetString("GlonassGpsSettings", resourceCulture);

        public static string GooseControlBlockName => ResourceManager.GetString("GooseControlBlockName", resourceCulture);

        public static string GooseIdentifier => ResourceManager.GetString("GooseIdentifier", resourceCulture);

        public static string GooseMacAddress => ResourceManager.GetString("GooseMacAddress", resourceCulture);

        public static string GooseTestModeFiltering => ResourceManager.GetString("GooseTestModeFiltering", resourceCulture);

        public static string GooseTimeStampFiltering => ResourceManager.GetString("GooseTimeStampFiltering", resourceCulture);

        public static string GprsGtModule => ResourceManager.GetString("GprsGtModule", resourceCulture);

        public static string Group => ResourceManager.GetString("Group", resourceCulture);

        public static string GroupType => ResourceManager.GetString("GroupType", resourceCulture);

        public static string Groups => ResourceManager.GetString("Groups", resourceCulture);

        public static string GtModule => ResourceManager.GetString("GtModule", resourceCulture);

        public static string HardwareFailure => ResourceManager.GetString("HardwareFailure", resourceCulture);

        public static string HighLevelChannelAmount => ResourceManager.GetString("HighLevelChannelAmount", resourceCulture);

        public static string HoldOverTimeout => ResourceManager.GetString("HoldOverTimeout", resourceCulture);

        public static string HoldoverDurationDescription => ResourceManager.GetString("HoldoverDurationDescription", resourceCulture);

        public static string Hysteresis => ResourceManager.GetString("Hysteresis", resourceCulture);

        public static string Iec101 => ResourceManager.GetString("Iec101", resourceCulture);

        public static string Iec101Iec104 => ResourceManager.GetString("Iec101Iec104", resourceCulture);

        public static string Iec104BitstringOf32Bit => ResourceManager.GetString("Iec104BitstringOf32Bit", resourceCulture);

        public static string Iec104BitstringOf32BitWithTimeTagCP56Time2a => ResourceManager.GetString("Iec104BitstringOf32BitWithTimeTagCP56Time2a", resourceCulture);

        public static string Iec104DoublePointInformation => ResourceManager.GetString("Iec104DoublePointInformation", resourceCulture);

        public static string Iec104DoublePointInformationWithTimeTagCP56Time2a => ResourceManager.GetString("Iec104DoublePointInformationWithTimeTagCP56Time2a", resourceCulture);

        public static string Iec104IntegratedTotals => ResourceManager.GetString("Iec104IntegratedTotals", resourceCulture);

        public static string Iec104IntegratedTotalsWithTimeTag => ResourceManager.GetString("Iec104IntegratedTotalsWithTimeTag", resourceCulture);

        public static string Iec104IntegratedTotalsWithTimeTagCP56Time2a => ResourceManager.GetString("Iec104IntegratedTotalsWithTimeTagCP56Time2a", resourceCulture);

        public static string Iec104K => ResourceManager.GetString("Iec104K", resourceCulture);

        public static string Iec104KParameter => ResourceManager.GetString("Iec104KParameter", resourceCulture);

        public static string Iec104MeasuredValueNormalizedValue => ResourceManager.GetString("Iec104MeasuredValueNormalizedValue", resourceCulture);

        public static string Iec104MeasuredValueNormalizedValueWithTimeTagCP56Time2a => ResourceManager.GetString("Iec104MeasuredValueNormalizedValueWithTimeTagCP56Time2a", resourceCulture);

        public static string Iec104MeasuredValueScaledValue => ResourceManager.GetString("Iec104MeasuredValueScaledValue", resourceCulture);

        public static string Iec104MeasuredValueScaledValueWithTimeTag => ResourceManager.GetString("Iec104MeasuredValueScaledValueWithTimeTag", resourceCulture);

        public static string Iec104MeasuredValueScaledValueWithTimeTagCP56Time2a => ResourceManager.GetString("Iec104MeasuredValueScaledValueWithTimeTagCP56Time2a", resourceCulture);

        public static string Iec104MeasuredValueShortFloatingPointValue => ResourceManager.GetString("Iec104MeasuredValueShortFloatingPointValue", resourceCulture);

        public static string Iec104MeasuredValueShortFloatingPointValueWithTimeTagCP56Time2a => ResourceManager.GetString("Iec104MeasuredValueShortFloatingPointValueWithTimeTagCP56Time2a", resourceCulture);

        public static string Iec104SinglePointInformation => ResourceManager.GetString("Iec104SinglePointInformation", resourceCulture);

        public static string Iec104SinglePointInformationWithTimeTag => ResourceManager.GetString("Iec104SinglePointInformationWithTimeTag", resourceCulture);

        public static string Iec104SinglePointInformationWithTimeTagCP56Time2a => ResourceManager.GetString("Iec104SinglePointInformationWithTimeTagCP56Time2a", resourceCulture);

        public static string Iec104StepPositionInformation => ResourceManager.GetString("Iec104StepPositionInformation", resourceCulture);

        public static string Iec104StepPositionInformationWithTimeTag => ResourceManager.GetString("Iec104StepPositionInformationWithTimeTag", resourceCulture);

        public static string Iec104StepPositionInformationWithTimeTagCP56Time2a => ResourceManager.GetString("Iec104StepPositionInformationWithTimeTagCP56Time2a", resourceCulture);

        public static string Iec104T1Parameter => ResourceManager.GetString("Iec104T1Parameter", resourceCulture);

        public static string Iec104T1WithUnit => ResourceManager.GetString("Iec104T1WithUnit", resourceCulture);

        public static string Iec104T2Parameter => ResourceManager.GetString("Iec104T2Parameter", resourceCulture);

        public static string Iec104T2WithUnit => ResourceManager.GetString("Iec104T2WithUnit", resourceCulture);

        public static string Iec104T3Parameter => ResourceManager.GetString("Iec104T3Parameter", resourceCulture);

        public static string Iec104T3WithUnit => ResourceManager.GetString("Iec104T3WithUnit", resourceCulture);

        public static string Iec104W => ResourceManager.GetString("Iec104W", resourceCulture);

        public static string Iec104WParameter => ResourceManager.GetString("Iec104WParameter", resourceCulture);

        public static string Iec61850ApName => ResourceManager.GetString("Iec61850ApName", resourceCulture);

        public static string Iec61850Common => ResourceManager.GetString("Iec61850Common", resourceCulture);

        public static string Iec61850ConfRev => ResourceManager.GetString("Iec61850ConfRev", resourceCulture);

        public static string Iec61850DataAttribute => ResourceManager.GetString("Iec61850DataAttribute", resourceCulture);

        public static string Iec61850DataSets => ResourceManager.GetString("Iec61850DataSets", resourceCulture);

        public static string Iec61850DataSetsName => ResourceManager.GetString("Iec61850DataSetsName", resourceCulture);

        public static string Iec61850Description => ResourceManager.GetString("Iec61850Description", resourceCulture);

        public static string Iec61850EditionChangeAttention => ResourceManager.GetString("Iec61850EditionChangeAttention", resourceCulture);

        public static string Iec61850EmptyNameError => ResourceManager.GetString("Iec61850EmptyNameError", resourceCulture);

        public static string Iec61850GoCBs_T0 => ResourceManager.GetString("Iec61850GoCBs_T0", resourceCulture);

        public static string Iec61850GoCBs_T1 => ResourceManager.GetString("Iec61850GoCBs_T1", resourceCulture);

        public static string Iec61850GoCBs_T2 => ResourceManager.GetString("Iec61850GoCBs_T2", resourceCulture);

        public static string Iec61850GoCBs_T3 => ResourceManager.GetString("Iec61850GoCBs_T3", resourceCulture);

        public static string Iec61850GooseAPPID => ResourceManager.GetString("Iec61850GooseAPPID", resourceCulture);

        public static string Iec61850GooseAddr5 => ResourceManager.GetString("Iec61850GooseAddr5", resourceCulture);

        public static string Iec61850GooseAddr6 => ResourceManager.GetString("Iec61850GooseAddr6", resourceCulture);

        public static string Iec61850GooseCFI => ResourceManager.GetString("Iec61850GooseCFI", resourceCulture);

        public static string Iec61850GooseDstAddress => ResourceManager.GetString("Iec61850GooseDstAddress", resourceCulture);

        public static string Iec61850GooseGoID => ResourceManager.GetString("Iec61850GooseGoID", resourceCulture);

        public static string Iec61850GooseName => ResourceManager.GetString("Iec61850GooseName", resourceCulture);

        public static string Iec61850GoosePublishers => ResourceManager.GetString("Iec61850GoosePublishers", resourceCulture);

        public static string Iec61850GooseTimers => ResourceManager.GetString("Iec61850GooseTimers", resourceCulture);

        public static string Iec61850GooseUserPriority => ResourceManager.GetString("Iec61850GooseUserPriority", resourceCulture);

        public static string Iec61850GooseVID => ResourceManager.GetString("Iec61850GooseVID", resourceCulture);

        public static string Iec61850GooseVLAN => ResourceManager.GetString("Iec61850GooseVLAN", resourceCulture);

        public static string Iec61850LogicalDevice => ResourceManager.GetString("Iec61850LogicalDevice", resourceCulture);

        public static string Iec61850LogicalNode => ResourceManager.GetString("Iec61850LogicalNode", resourceCulture);

        public static string Iec61850MMS => ResourceManager.GetString("Iec61850MMS", resourceCulture);

        public static string Iec61850MMSAEQualifer => ResourceManager.GetString("Iec61850MMSAEQualifer", resourceCulture);

        public static string Iec61850MMSAPTitle => ResourceManager.GetString("Iec61850MMSAPTitle", resourceCulture);

        public static string Iec61850MMS_P_Selector => ResourceManager.GetString("Iec61850MMS_P_Selector", resourceCulture);

        public static string Iec61850MMS_S_Selector => ResourceManager.GetString("Iec61850MMS_S_Selector", resourceCulture);

        public static string Iec61850MMS_T_Selector => ResourceManager.GetString("Iec61850MMS_T_Selector", resourceCulture);

        public static string Iec61850MainSettings => ResourceManager.GetString("Iec61850MainSettings", resourceCulture);

        public static string Iec61850Mapping => ResourceManager.GetString("Iec61850Mapping", resourceCulture);

        public static string Iec61850MappingValue => ResourceManager.GetString("Iec61850MappingValue", resourceCulture);

        public static string Iec61850Mode => ResourceManager.GetString("Iec61850Mode", resourceCulture);

        public static string Iec61850ReportDataChange => ResourceManager.GetString("Iec61850ReportDataChange", resourceCulture);

        public static string Iec61850ReportDataReference => ResourceManager.GetString("Iec61850ReportDataReference", resourceCulture);

        public static string Iec61850ReportDataSet => ResourceManager.GetString("Iec61850ReportDataSet", resourceCulture);

        public static string Iec61850ReportDataSetName => ResourceManager.GetString("Iec61850ReportDataSetName", resourceCulture);

        public static string Iec61850ReportDataUpdate => ResourceManager.GetString("Iec61850ReportDataUpdate", resourceCulture);

        public static string Iec61850ReportGeneralInterrogation => ResourceManager.GetString("Iec61850ReportGeneralInterrogation", resourceCulture);

        public static string Iec61850ReportIntegrity => ResourceManager.GetString("Iec61850ReportIntegrity", resourceCulture);

        public static string Iec61850ReportIntgPd => ResourceManager.GetString("Iec61850ReportIntgPd", resourceCulture);

        public static string Iec61850ReportOptFlds => ResourceManager.GetString("Iec61850ReportOptFlds", resourceCulture);

        public static string Iec61850ReportQualityChange => ResourceManager.GetString("Iec61850ReportQualityChange", resourceCulture);

        public static string Iec61850ReportReasonForInclusion => ResourceManager.GetString("Iec61850ReportReasonForInclusion", resourceCulture);

        public static string Iec61850ReportReporttimeStamp => ResourceManager.GetString("Iec61850ReportReporttimeStamp", resourceCulture);

        public static string Iec61850ReportRptID => ResourceManager.GetString("Iec61850ReportRptID", resourceCulture);

        public static string Iec61850ReportSequenceNumber => ResourceManager.GetString("Iec61850ReportSequenceNumber", resourceCulture);

        public static string Iec61850ReportTrgOps => ResourceManager.GetString("Iec61850ReportTrgOps", resourceCulture);

        public static string Iec61850Reports => ResourceManager.GetString("Iec61850Reports", resourceCulture);

        public static string Ied => ResourceManager.GetString("Ied", resourceCulture);

        public static string IedAddress => ResourceManager.GetString("IedAddress", resourceCulture);

        public static string IedConfiguration => ResourceManager.GetString("IedConfiguration", resourceCulture);

        public static string IedConfigurationVerification => ResourceManager.GetString("IedConfigurationVerification", resourceCulture);

        public static string IedConfiguringByTcpIpAvailableOnlyNextIpAttention => ResourceManager.GetString("IedConfiguringByTcpIpAvailableOnlyNextIpAttention", resourceCulture);

        public static string IedConfiguringSomeChannelsAvailableSameIpAttention => ResourceManager.GetString("IedConfiguringSomeChannelsAvailableSameIpAttention", resourceCulture);

        public static string IedInformation => ResourceManager.GetString("IedInformation", resourceCulture);

        public static string IedIsNotDefined => ResourceManager.GetString("IedIsNotDefined", resourceCulture);

        public static string IedIsNotIdentified => ResourceManager.GetString("IedIsNotIdentified", resourceCulture);

        public static string IedIsNotIdentifiedError => ResourceManager.GetString("IedIsNotIdentifiedError", resourceCulture);

        public static string IedIsNotIdentifiedNeedUpdateVersionOfTheConfigurator => ResourceManager.GetString("IedIsNotIdentifiedNeedUpdateVersionOfTheConfigurator", resourceCulture);

        public static string IedModel => ResourceManager.GetString("IedModel", resourceCulture);

        public static string IedName => ResourceManager.GetString("IedName", resourceCulture);

        public static string IedPollingUdpIec101FullDescription => ResourceManager.GetString("IedPollingUdpIec101FullDescription", resourceCulture);

        public static string IedType => ResourceManager.GetString("IedType", resourceCulture);

        public static string IedWithThisSerialNumberAlreadyAddedItWillBeReplaced => ResourceManager.GetString("IedWithThisSerialNumberAlreadyAddedItWillBeReplaced", resourceCulture);

        public static string Ieds => ResourceManager.GetString("Ieds", resourceCulture);

        public static string IedsAddressing => ResourceManager.GetString("IedsAddressing", resourceCulture);

        public static string IgnoreSign => ResourceManager.GetString("IgnoreSign", resourceCulture);

        public static string IgnoreVlan => ResourceManager.GetString("IgnoreVlan", resourceCulture);

        public static string IncorrectChannelOrAccessBlockingSettings => ResourceManager.GetString("IncorrectChannelOrAccessBlockingSettings", resourceCulture);

        public static string IncorrectPasswordLength => ResourceManager.GetString("IncorrectPasswordLength", resourceCulture);

        public static string InputRegisters => ResourceManager.GetString("InputRegisters", resourceCulture);

        public static string InsufficientAccessLevel => ResourceManager.GetString("InsufficientAccessLevel", resourceCulture);

        public static string Interface => ResourceManager.GetString("Interface", resourceCulture);

        public static string IntermediateState => ResourceManager.GetString("IntermediateState", resourceCulture);

        public static string InternalSignals => ResourceManager.GetString("InternalSignals", resourceCulture);

        public static string IntervalWithUnitMin => ResourceManager.GetString("IntervalWithUnitMin", resourceCulture);

        public static string IntervalWithUnitSec => ResourceManager.GetString("IntervalWithUnitSec", resourceCulture);

        public static string InvalidAsduAddress => ResourceManager.GetString("InvalidAsduAddress", resourceCulture);

        public static string InvalidBaudrateValue => ResourceManager.GetString("InvalidBaudrateValue", resourceCulture);

        public static string InvalidChannelAddress => ResourceManager.GetString("InvalidChannelAddress", resourceCulture);

        public static string InvalidChannelInterfaceValue => ResourceManager.GetString("InvalidChannelInterfaceValue", resourceCulture);

        public static string InvalidChannelLevelAddress => ResourceManager.GetString("InvalidChannelLevelAddress", resourceCulture);

        public static string InvalidChannelPortValue => ResourceManager.GetString("InvalidChannelPortValue", resourceCulture);

        public static string InvalidChannelProtocolValue => ResourceManager.GetString("InvalidChannelProtocolValue", resourceCulture);

        public static string InvalidEndDelayValue => ResourceManager.GetString("InvalidEndDelayValue", resourceCulture);

        public static string InvalidFrameTypeValue => ResourceManager.GetString("InvalidFrameTypeValue", resourceCulture);

        public static string InvalidGroupParameter => ResourceManager.GetString("InvalidGroupParameter", resourceCulture);

        public static string InvalidGroupsCount => ResourceManager.GetString("InvalidGroupsCount", resourceCulture);

        public static string InvalidHexRecord => ResourceManager.GetString("InvalidHexRecord", resourceCulture);

        public static string InvalidIedPortValue => ResourceManager.GetString("InvalidIedPortValue", resourceCulture);

        public static string InvalidIedTypeValue => ResourceManager.GetString("InvalidIedTypeValue", resourceCulture);

        public static string InvalidMinimumPackageLengthValue => ResourceManager.GetString("InvalidMinimumPackageLengthValue", resourceCulture);

        public static string InvalidNumberOfGprsSockets => ResourceManager.GetString("InvalidNumberOfGprsSockets", resourceCulture);

        public static string InvalidNumberOfIeds => ResourceManager.GetString("InvalidNumberOfIeds", resourceCulture);

        public static string InvalidNumberOfParameters => ResourceManager.GetString("InvalidNumberOfParameters", resourceCulture);

        public static string InvalidNumberOfTi => ResourceManager.GetString("InvalidNumberOfTi", resourceCulture);

        public static string InvalidNumberOfTs => ResourceManager.GetString("InvalidNumberOfTs", resourceCulture);

        public static string InvalidNumberOfTsState => ResourceManager.GetString("InvalidNumberOfTsState", resourceCulture);

        public static string InvalidNumberOfTu => ResourceManager.GetString("InvalidNumberOfTu", resourceCulture);

        public static string InvalidParameterAddress => ResourceManager.GetString("InvalidParameterAddress", resourceCulture);

        public static string InvalidTiAddress => ResourceManager.GetString("InvalidTiAddress", resourceCulture);

        public static string InvalidTiGroup => ResourceManager.GetString("InvalidTiGroup", resourceCulture);

        public static string InvalidTsAddress => ResourceManager.GetString("InvalidTsAddress", resourceCulture);

        public static string InvalidTsGroup => ResourceManager.GetString("InvalidTsGroup", resourceCulture);

        public static string InvalidTsStateAddress => ResourceManager.GetString("InvalidTsStateAddress", resourceCulture);

        public static string InvalidTuAddress => ResourceManager.GetString("InvalidTuAddress", resourceCulture);

        public static string InvalidValue => ResourceManager.GetString("InvalidValue", resourceCulture);

        public static string Inversion => ResourceManager.GetString("Inversion", resourceCulture);

        public static string Invert => ResourceManager.GetString("Invert", resourceCulture);

        public static string InvertParameters => ResourceManager.GetString("InvertParameters", resourceCulture);

        public static string InvertParametersBeforeLogicalOperation => ResourceManager.GetString("InvertParametersBeforeLogicalOperation", resourceCulture);

        public static string InvertResults => ResourceManager.GetString("InvertResults", resourceCulture);

        public static string InvertResultsLogicalOperation => ResourceManager.GetString("InvertResultsLogicalOperation", resourceCulture);

        public static string IoError => ResourceManager.GetString("IoError", resourceCulture);

        public static string IpAddress => ResourceManager.GetString("IpAddress", resourceCulture);

        public static string IrigType => ResourceManager.GetString("IrigType", resourceCulture);

        public static string IsNotReservedIed => ResourceManager.GetString("IsNotReservedIed", resourceCulture);

        public static string IsReservedIed => ResourceManager.GetString("IsReservedIed", resourceCulture);

        public static string KeepAlive => ResourceManager.GetString("KeepAlive", resourceCulture);

        public static string KeepAliveInterval => ResourceManager.GetString("KeepAliveInterval", resourceCulture);

        public static string KeepAliveIntervalToolTip => ResourceManager.GetString("KeepAliveIntervalToolTip", resourceCulture);

        public static string KeepAliveToolTip => ResourceManager.GetString("KeepAliveToolTip", resourceCulture);

        public static string KeyCapture => ResourceManager.GetString("KeyCapture", resourceCulture);

        public static string LastWriteErrorCode => ResourceManager.GetString("LastWriteErrorCode", resourceCulture);

        public static string LimitMax => ResourceManager.GetString("LimitMax", resourceCulture);

        public static string LimitMin => ResourceManager.GetString("LimitMin", resourceCulture);

        public static string LimitSporadicAlgorithm => ResourceManager.GetString("LimitSporadicAlgorithm", resourceCulture);

        public static string ListSyncedIeds => ResourceManager.GetString("ListSyncedIeds", resourceCulture);

        public static string LocalPort => ResourceManager.GetString("LocalPort", resourceCulture);

        public static string LocalTime => ResourceManager.GetString("LocalTime", resourceCulture);

        public static string LogicalAnd => ResourceManager.GetString("LogicalAnd", resourceCulture);

        public static string LogicalDeviceName => ResourceManager.GetString("LogicalDeviceName", resourceCulture);

        public static string LogicalOperation => ResourceManager.GetString("LogicalOperation", resourceCulture);

        public static string LogicalOr => ResourceManager.GetString("LogicalOr", resourceCulture);

        public static string LongDurationPulse => ResourceManager.GetString("LongDurationPulse", resourceCulture);

        public static string LowerThreshold => ResourceManager.GetString("LowerThreshold", resourceCulture);

        public static string M_BO => ResourceManager.GetString("M_BO", resourceCulture);

        public static string M_DP => ResourceManager.GetString("M_DP", resourceCulture);

        public static string M_IT => ResourceManager.GetString("M_IT", resourceCulture);

        public static string M_ME => ResourceManager.GetString("M_ME", resourceCulture);

        public static string M_SP => ResourceManager.GetString("M_SP", resourceCulture);

        public static string MacAddress => ResourceManager.GetString("MacAddress", resourceCulture);

        public static string MainNetwork => ResourceManager.GetString("MainNetwork", resourceCulture);

        public static string ManualClosing => ResourceManager.GetString("ManualClosing", resourceCulture);

        public static string ManualOpening => ResourceManager.GetString("ManualOpening", resourceCulture);

        public static string MaximumTimeInTheThroughModeAfterTheCallAndGoingOffHookWitUnitMin => ResourceManager.GetString("MaximumTimeInTheThroughModeAfterTheCallAndGoingOffHookWitUnitMin", resourceCulture);

        public static string MaximumTimeWhileInTheThroughModeAfterTheCallAndGoingOffHookWitUnitMin => ResourceManager.GetString("MaximumTimeWhileInTheThroughModeAfterTheCallAndGoingOffHookWitUnitMin", resourceCulture);

        public static string Measurements => ResourceManager.GetString("Measurements", resourceCulture);

        public static string Mercury20X => ResourceManager.GetString("Mercury20X", resourceCulture);

        public static string Mercury230 => ResourceManager.GetString("Mercury230", resourceCulture);

        public static string Messages => ResourceManager.GetString("Messages", resourceCulture);

        public static string Meter => ResourceManager.GetString("Meter", resourceCulture);

        public static string Meters => ResourceManager.GetString("Meters", resourceCulture);

        public static string MinimumLengthOfThePackageWithUnitBytes => ResourceManager.GetString("MinimumLengthOfThePackageWithUnitBytes", resourceCulture);

        public static string ModbusLegacyDevice => ResourceManager.GetString("ModbusLegacyDevice", resourceCulture);

        public static string ModbusRegisterSingleType => ResourceManager.GetString("ModbusRegisterSingleType", resourceCulture);

        public static string ModbusTimeoutCompletePackageComingFromGsmWithUnitMs => ResourceManager.GetString("ModbusTimeoutCompletePackageComingFromGsmWithUnitMs", resourceCulture);

        public static string Modbus_FourBytes => ResourceManager.GetString("Modbus_FourBytes", resourceCulture);

        public static string Mode => ResourceManager.GetString("Mode", resourceCulture);

        public static string Modem => ResourceManager.GetString("Modem", resourceCulture);

        public static string ModemRepeatAnswerDescription => ResourceManager.GetString("ModemRepeatAnswerDescription", resourceCulture);

        public static string Modification => ResourceManager.GetString("Modification", resourceCulture);

        public static string Ms1201 => ResourceManager.GetString("Ms1201", resourceCulture);

        public static string Ms1202 => ResourceManager.GetString("Ms1202", resourceCulture);

        public static string Ms1210 => ResourceManager.GetString("Ms1210", resourceCulture);

        public static string Ms1218 => ResourceManager.GetString("Ms1218", resourceCulture);

        public static string Ms1220 => ResourceManager.GetString("Ms1220", resourceCulture);

        public static string Ms12XX => ResourceManager.GetString("Ms12XX", resourceCulture);

        public static string Multiplier => ResourceManager.GetString("Multiplier", resourceCulture);

        public static string MustBeLess => ResourceManager.GetString("MustBeLess", resourceCulture);

        public static string MustBeSet_DataSet => ResourceManager.GetString("MustBeSet_DataSet", resourceCulture);

        public static string MustBeSet_LogicalDevice => ResourceManager.GetString("MustBeSet_LogicalDevice", resourceCulture);

        public static string MustNotExceedTheLengthAsduAddress => ResourceManager.GetString("MustNotExceedTheLengthAsduAddress", resourceCulture);

        public static string MustNotExceedTheLengthChannelLevelAddress => ResourceManager.GetString("MustNotExceedTheLengthChannelLevelAddress", resourceCulture);

        public static string Name => ResourceManager.GetString("Name", resourceCulture);

        public static string NatNotSet => ResourceManager.GetString("NatNotSet", resourceCulture);

        public static string NetBiosName => ResourceManager.GetString("NetBiosName", resourceCulture);

        public static string Network => ResourceManager.GetString("Network", resourceCulture);

        public static string NetworkIpAddress => ResourceManager.GetString("NetworkIpAddress", resourceCulture);

        public static string NetworkMask => ResourceManager.GetString("NetworkMask", resourceCulture);

        public static string NetworkUptime => ResourceManager.GetString("NetworkUptime", resourceCulture);

        public static string NewGroup => ResourceManager.GetString("NewGroup", resourceCulture);

        public static string NewStateGprs => ResourceManager.GetString("NewStateGprs", resourceCulture);

        public static string NmeaSynchronization => ResourceManager.GetString("NmeaSynchronization", resourceCulture);

        public static string No => ResourceManager.GetString("No", resourceCulture);

        public static string NoAdditionalDefinition => ResourceManager.GetString("NoAdditionalDefinition", resourceCulture);

        public static string NoChannelsForConfiguring => ResourceManager.GetString("NoChannelsForConfiguring", resourceCulture);

        public static string Node => ResourceManager.GetString("Node", resourceCulture);

        public static string NotChosen => ResourceManager.GetString("NotChosen", resourceCulture);

        public static string NotSupported => ResourceManager.GetString("NotSupported", resourceCulture);

        public static string NotSynchronizeIed => ResourceManager.GetString("NotSynchronizeIed", resourceCulture);

        public static string NumNegAnswerForResetPropertyDescription => ResourceManager.GetString("NumNegAnswerForResetPropertyDescription", resourceCulture);

        public static string NumNegAnswerForResetPropertyFullDescription => ResourceManager.GetString("NumNegAnswerForResetPropertyFullDescription", resourceCulture);

        public static string NumberOfRepetitions => ResourceManager.GetString("NumberOfRepetitions", resourceCulture);

        public static string OnboardInputOutput => ResourceManager.GetString("OnboardInputOutput", resourceCulture);

        public static string OneCommonDO => ResourceManager.GetString("OneCommonDO", resourceCulture);

        public static string Open => ResourceManager.GetString("Open", resourceCulture);

        public static string OpenTheConfigurationFile => ResourceManager.GetString("OpenTheConfigurationFile", resourceCulture);

        public static string OpeningByArcProtection => ResourceManager.GetString("OpeningByArcProtection", resourceCulture);

        public static string OpeningByAts => ResourceManager.GetString("OpeningByAts", resourceCulture);

        public static string OptimizationAlgorithms => ResourceManager.GetString("OptimizationAlgorithms", resourceCulture);

        public static string OptimizeSporadicAlgorithm => ResourceManager.GetString("OptimizeSporadicAlgorithm", resourceCulture);

        public static string Other => ResourceManager.GetString("Other", resourceCulture);

        public static string OutOfRange => ResourceManager.GetString("OutOfRange", resourceCulture);

        public static string PFphsA => ResourceManager.GetString("PFphsA", resourceCulture);

        public static string PFphsB => ResourceManager.GetString("PFphsB", resourceCulture);

        public static string PFphsC => ResourceManager.GetString("PFphsC", resourceCulture);

        public static string PTPAnnounceInterval => ResourceManager.GetString("PTPAnnounceInterval", resourceCulture);

        public static string PTPDelayMechanism => ResourceManager.GetString("PTPDelayMechanism", resourceCulture);

        public static string PTPDelayReqInterval => ResourceManager.GetString("PTPDelayReqInterval", resourceCulture);

        public static string PTPDomain => ResourceManager.GetString("PTPDomain", resourceCulture);

        public static string PTPEnable => ResourceManager.GetString("PTPEnable", resourceCulture);

        public static string PTPEnableVLAN => ResourceManager.GetString("PTPEnableVLAN", resourceCulture);

        public static string PTPIsUnicastDelayReqProperty => ResourceManager.GetString("PTPIsUnicastDelayReqProperty", resourceCulture);

        public static string PTPPriotity1 => ResourceManager.GetString("PTPPriotity1", resourceCulture);

        public static string PTPPriotity2 => ResourceManager.GetString("PTPPriotity2", resourceCulture);

        public static string PTPSettings => ResourceManager.GetString("PTPSettings", resourceCulture);

        public static string PTPStepType => ResourceManager.GetString("PTPStepType", resourceCulture);

        public static string PTPSyncInterval => ResourceManager.GetString("PTPSyncInterval", resourceCulture);

        public static string PTPVlanClassOfService => ResourceManager.GetString("PTPVlanClassOfService", resourceCulture);

        public static string PTPVlanID => ResourceManager.GetString("PTPVlanID", resourceCulture);

        public static string PTP_TAI_UTC_offset_ToolTip => ResourceManager.GetString("PTP_TAI_UTC_offset_ToolTip", resourceCulture);

        public static string Parameter => ResourceManager.GetString("Parameter", resourceCulture);

        public static string ParameterAddressInChannel => ResourceManager.GetString("ParameterAddressInChannel", resourceCulture);

        public static string ParameterIndexInTheDataSet => ResourceManager.GetString("ParameterIndexInTheDataSet", resourceCulture);

        public static string Parameters => ResourceManager.GetString("Parameters", resourceCulture);

        public static string Password => ResourceManager.GetString("Password", resourceCulture);

        public static string PasswordAccepted => ResourceManager.GetString("PasswordAccepted", resourceCulture);

        public static string PasswordAlreadyUsed => ResourceManager.GetString("PasswordAlreadyUsed", resourceCulture);

        public static string PasswordRegisterAddress => ResourceManager.GetString("PasswordRegisterAddress", resourceCulture);

        public static string Pc6806 => ResourceManager.GetString("Pc6806", resourceCulture);

        public static string Pc6806_03 => ResourceManager.GetString("Pc6806_03", resourceCulture);

        public static string Pc6806_07 => ResourceManager.GetString("Pc6806_07", resourceCulture);

        public static string Period => ResourceManager.GetString("Period", resourceCulture);

        public static string PeriodWithUnitMin => ResourceManager.GetString("PeriodWithUnitMin", resourceCulture);

        public static string PeriodicAlgorithm => ResourceManager.GetString("PeriodicAlgorithm", resourceCulture);

        public static string PeriodicAlgorithmIntervalWithUnitMin => ResourceManager.GetString("PeriodicAlgorithmIntervalWithUnitMin", resourceCulture);

        public static string PeriodicAlgorithmTimeShiftWithUnitMin => ResourceManager.GetString("PeriodicAlgorithmTimeShiftWithUnitMin", resourceCulture);

        public static string PersistentPulse => ResourceManager.GetString("PersistentPulse", resourceCulture);

        public static string PhoneNumber => ResourceManager.GetString("PhoneNumber", resourceCulture);

        public static string PhythicalDiDo => ResourceManager.GetString("PhythicalDiDo", resourceCulture);

        public static string PingProgressiveResetFullDescription => ResourceManager.GetString("PingProgressiveResetFullDescription", resourceCulture);

        public static string PollIed => ResourceManager.GetString("PollIed", resourceCulture);

        public static string PollIeds => ResourceManager.GetString("PollIeds", resourceCulture);

        public static string PollReservation => ResourceManager.GetString("PollReservation", resourceCulture);

        public static string PollTelesignal => ResourceManager.GetString("PollTelesignal", resourceCulture);

        public static string Port => ResourceManager.GetString("Port", resourceCulture);

        public static string PortIsNotSpecified => ResourceManager.GetString("PortIsNotSpecified", resourceCulture);

        public static string PortName => ResourceManager.GetString("PortName", resourceCulture);

        public static string Ports => ResourceManager.GetString("Ports", resourceCulture);

        public static string Position => ResourceManager.GetString("Position", resourceCulture);

        public static string PositionRelayIsOff => ResourceManager.GetString("PositionRelayIsOff", resourceCulture);

        public static string PositionRelayIsOn => ResourceManager.GetString("PositionRelayIsOn", resourceCulture);

        public static string PowerFactor => ResourceManager.GetString("PowerFactor", resourceCulture);

        public static string PowerWithValue => ResourceManager.GetString("PowerWithValue", resourceCulture);

        public static string PpsSettings => ResourceManager.GetString("PpsSettings", resourceCulture);

        public static string PrimaryRoleInTheReservation => ResourceManager.GetString("PrimaryRoleInTheReservation", resourceCulture);

        public static string Priority => ResourceManager.GetString("Priority", resourceCulture);

        public static string PriorityVlan => ResourceManager.GetString("PriorityVlan", resourceCulture);

        public static string Programming => ResourceManager.GetString("Programming", resourceCulture);

        public static string ProgrammingAndRestartError => ResourceManager.GetString("ProgrammingAndRestartError", resourceCulture);

        public static string ProgressiveResetPropertyDescription => ResourceManager.GetString("ProgressiveResetPropertyDescription", resourceCulture);

        public static string ProgressiveResetPropertyFullDescription => ResourceManager.GetString("ProgressiveResetPropertyFullDescription", resourceCulture);

        public static string ProjectFileError => ResourceManager.GetString("ProjectFileError", resourceCulture);

        public static string Protocol => ResourceManager.GetString("Protocol", resourceCulture);

        public static string PrpSettings => ResourceManager.GetString("PrpSettings", resourceCulture);

        public static string PulseLengthWithUnitNs => ResourceManager.GetString("PulseLengthWithUnitNs", resourceCulture);

        public static string QualityDescriptorIvBit => ResourceManager.GetString("QualityDescriptorIvBit", resourceCulture);

        public static string QualityDescriptorNtBit => ResourceManager.GetString("QualityDescriptorNtBit", resourceCulture);

        public static string RangeEntry => ResourceManager.GetString("RangeEntry", resourceCulture);

        public static string RangeOfPortsForClients => ResourceManager.GetString("RangeOfPortsForClients", resourceCulture);

        public static string ReactiveEnergyExport => ResourceManager.GetString("ReactiveEnergyExport", resourceCulture);

        public static string ReactiveEnergyExportAbbreviation => ResourceManager.GetString("ReactiveEnergyExportAbbreviation", resourceCulture);

        public static string ReactiveEnergyExportWithUnitKVarH => ResourceManager.GetString("ReactiveEnergyExportWithUnitKVarH", resourceCulture);

        public static string ReactiveEnergyExportWithUnitVarH => ResourceManager.GetString("ReactiveEnergyExportWithUnitVarH", resourceCulture);

        public static string ReactiveEnergyImport => ResourceManager.GetString("ReactiveEnergyImport", resourceCulture);

        public static string ReactiveEnergyImportAbbreviation => ResourceManager.GetString("ReactiveEnergyImportAbbreviation", resourceCulture);

        public static string ReactiveEnergyImportWithUnitKVarH => ResourceManager.GetString("ReactiveEnergyImportWithUnitKVarH", resourceCulture);

        public static string ReactiveEnergyImportWithUnitVarH => ResourceManager.GetString("ReactiveEnergyImportWithUnitVarH", resourceCulture);

        public static string ReactiveEnergyWithUnitVarH => ResourceManager.GetString("ReactiveEnergyWithUnitVarH", resourceCulture);

        public static string ReactivePower => ResourceManager.GetString("ReactivePower", resourceCulture);

        public static string ReactivePowerAbbreviation => ResourceManager.GetString("ReactivePowerAbbreviation", resourceCulture);

        public static string ReactivePowerPhaseA => ResourceManager.GetString("ReactivePowerPhaseA", resourceCulture);

        public static string ReactivePowerPhaseAWithUnitVar => ResourceManager.GetString("ReactivePowerPhaseAWithUnitVar", resourceCulture);

        public static string ReactivePowerPhaseB => ResourceManager.GetString("ReactivePowerPhaseB", resourceCulture);

        public static string ReactivePowerPhaseBWithUnitVar => ResourceManager.GetString("ReactivePowerPhaseBWithUnitVar", resourceCulture);

        public static string ReactivePowerPhaseC => ResourceManager.GetString("ReactivePowerPhaseC", resourceCulture);

        public static string ReactivePowerPhaseCWithUnitVar => ResourceManager.GetString("ReactivePowerPhaseCWithUnitVar", resourceCulture);

        public static string ReactivePowerTotal => ResourceManager.GetString("ReactivePowerTotal", resourceCulture);

        public static string ReactivePowerTotalWithUnitVar => ResourceManager.GetString("ReactivePowerTotalWithUnitVar", resourceCulture);

        public static string ReactivePowerWithUnitKVar => ResourceManager.GetString("ReactivePowerWithUnitKVar", resourceCulture);

        public static string ReactivePowerWithUnitVar => ResourceManager.GetString("ReactivePowerWithUnitVar", resourceCulture);

        public static string ReadDiagnosticDataErrorUncorrectAnswer => ResourceManager.GetString("ReadDiagnosticDataErrorUncorrectAnswer", resourceCulture);

        public static string ReadFirstMacAddressSuccess => ResourceManager.GetString("ReadFirstMacAddressSuccess", resourceCulture);

        public static string ReadIedConfigurationVersionErrorUncorrectAnswer => ResourceManager.GetString("ReadIedConfigurationVersionErrorUncorrectAnswer", resourceCulture);

        public static string ReadIedMacAddressErrorUncorrectAnswer => ResourceManager.GetString("ReadIedMacAddressErrorUncorrectAnswer", resourceCulture);

        public static string ReadLogErrorUncorrectAnswer => ResourceManager.GetString("ReadLogErrorUncorrectAnswer", resourceCulture);

        public static string ReadSecondMacAddressSuccess => ResourceManager.GetString("ReadSecondMacAddressSuccess", resourceCulture);

        public static string ReadSettingsError => ResourceManager.GetString("ReadSettingsError", resourceCulture);

        public static string ReadSettingsSuccess => ResourceManager.GetString("ReadSettingsSuccess", resourceCulture);

        public static string ReadingJournal => ResourceManager.GetString("ReadingJournal", resourceCulture);

        public static string RecordingSaving => ResourceManager.GetString("RecordingSaving", resourceCulture);

        public static string RecordingStarted => ResourceManager.GetString("RecordingStarted", resourceCulture);

        public static string Register => ResourceManager.GetString("Register", resourceCulture);

        public static string Register1Address => ResourceManager.GetString("Register1Address", resourceCulture);

        public static string RegisterOrder => ResourceManager.GetString("RegisterOrder", resourceCulture);

        public static string RegisterType => ResourceManager.GetString("RegisterType", resourceCulture);

        public static string RelativeSporadicAlgorithm => ResourceManager.GetString("RelativeSporadicAlgorithm", resourceCulture);

        public static string Relay => ResourceManager.GetString("Relay", resourceCulture);

        public static string RelayProtectionAndAutomation => ResourceManager.GetString("RelayProtectionAndAutomation", resourceCulture);

        public static string RemoteIpAddress => ResourceManager.GetString("RemoteIpAddress", resourceCulture);

        public static string RemotePort => ResourceManager.GetString("RemotePort", resourceCulture);

        public static string Remove => ResourceManager.GetString("Remove", resourceCulture);

        public static string RemoveIed => ResourceManager.GetString("RemoveIed", resourceCulture);

        public static string RemoveIedsConfirmation => ResourceManager.GetString("RemoveIedsConfirmation", resourceCulture);

        public static string Repeat => ResourceManager.GetString("Repeat", resourceCulture);

        public static string RequestDiagnosticDataError => ResourceManager.GetString("RequestDiagnosticDataError", resourceCulture);

        public static string Reservation => ResourceManager.GetString("Reservation", resourceCulture);

        public static string ReservationCanTimeoutWithUnitSecToolTip => ResourceManager.GetString("ReservationCanTimeoutWithUnitSecToolTip", resourceCulture);

        public static string ReservationTimeoutWithUnitSec => ResourceManager.GetString("ReservationTimeoutWithUnitSec", resourceCulture);

        public static string ReservationTimeoutWithUnitSecToolTip => ResourceManager.GetString("ReservationTimeoutWithUnitSecToolTip", resourceCulture);

        public static string ReservingPriority => ResourceManager.GetString("ReservingPriority", resourceCulture);

        public static string ResetGps => ResourceManager.GetString("ResetGps", resourceCulture);

        public static string ResetOverheatCounter => ResourceManager.GetString("ResetOverheatCounter", resourceCulture);

        public static string ResetProtectionTripCounter => ResourceManager.GetString("ResetProtectionTripCounter", resourceCulture);

        public static string RestartControllerError => ResourceManager.GetString("RestartControllerError", resourceCulture);

        public static string RestartControllerSuccess => ResourceManager.GetString("RestartControllerSuccess", resourceCulture);

        public static string RestartModemError => ResourceManager.GetString("RestartModemError", resourceCulture);

        public static string RestartModemSuccess => ResourceManager.GetString("RestartModemSuccess", resourceCulture);

        public static string ReverseInterlockedBusbarProtection => ResourceManager.GetString("ReverseInterlockedBusbarProtection", resourceCulture);

        public static string RmcFrame => ResourceManager.GetString("RmcFrame", resourceCulture);

        public static string Role => ResourceManager.GetString("Role", resourceCulture);

        public static string RoleSocket => ResourceManager.GetString("RoleSocket", resourceCulture);

        public static string Routing => ResourceManager.GetString("Routing", resourceCulture);

        public static string RoutingIsNotSet => ResourceManager.GetString("RoutingIsNotSet", resourceCulture);

        public static string RtcError => ResourceManager.GetString("RtcError", resourceCulture);

        public static string SEPAM => ResourceManager.GetString("SEPAM", resourceCulture);

        public static string SNtpPort => ResourceManager.GetString("SNtpPort", resourceCulture);

        public static string SYREDOR => ResourceManager.GetString("SYREDOR", resourceCulture);

        public static string SaveExcelError => ResourceManager.GetString("SaveExcelError", resourceCulture);

        public static string SaveExcelErrorDescription => ResourceManager.GetString("SaveExcelErrorDescription", resourceCulture);

        public static string SaveHexError => ResourceManager.GetString("SaveHexError", resourceCulture);

        public static string SaveIed => ResourceManager.GetString("SaveIed", resourceCulture);

        public static string SaveSettingsSuccess => ResourceManager.GetString("SaveSettingsSuccess", resourceCulture);

        public static string SectionCbClosingByAts => ResourceManager.GetString("SectionCbClosingByAts", resourceCulture);

        public static string SectionCbOpeningByAts => ResourceManager.GetString("SectionCbOpeningByAts", resourceCulture);

        public static string SendPacketsTwiceToSpeedUpTcp => ResourceManager.GetString("SendPacketsTwiceToSpeedUpTcp", resourceCulture);

        public static string SerialNumber => ResourceManager.GetString("SerialNumber", resourceCulture);

        public static string Set => ResourceManager.GetString("Set", resourceCulture);

        public static string Set4Tm03 => ResourceManager.GetString("Set4Tm03", resourceCulture);

        public static string SetCoordinates => ResourceManager.GetString("SetCoordinates", resourceCulture);

        public static string SetNewParameters => ResourceManager.GetString("SetNewParameters", resourceCulture);

        public static string SetOffsetAddresses => ResourceManager.GetString("SetOffsetAddresses", resourceCulture);

        public static string SetOffsetAddressesFor => ResourceManager.GetString("SetOffsetAddressesFor", resourceCulture);

        public static string SetPoint => ResourceManager.GetString("SetPoint", resourceCulture);

        public static string SettingUpMatching => ResourceManager.GetString("SettingUpMatching", resourceCulture);

        public static string Settings => ResourceManager.GetString("Settings", resourceCulture);

        public static string ShortDurationPulse => ResourceManager.GetString("ShortDurationPulse", resourceCulture);

        public static string ShouldNotExceedTheChannelLevelAddressLength => ResourceManager.GetString("ShouldNotExceedTheChannelLevelAddressLength", resourceCulture);

        public static string ShutdownTemporaryThroughModeSuccess => ResourceManager.GetString("ShutdownTemporaryThroughModeSuccess", resourceCulture);

        public static string Sign => ResourceManager.GetString("Sign", resourceCulture);

        public static string SignalSource => ResourceManager.GetString("SignalSource", resourceCulture);

        public static string SignedNumber => ResourceManager.GetString("SignedNumber", resourceCulture);

        public static string SiriusDevice => ResourceManager.GetString("SiriusDevice", resourceCulture);

        public static string SiriusSettingsCurrTime => ResourceManager.GetString("SiriusSettingsCurrTime", resourceCulture);

        public static string SmsLegendFirstGroupTsDescription => ResourceManager.GetString("SmsLegendFirstGroupTsDescription", resourceCulture);

        public static string SmsLegendSecondGroupTsDescription => ResourceManager.GetString("SmsLegendSecondGroupTsDescription", resourceCulture);

        public static string SmsSendingNotSend => ResourceManager.GetString("SmsSendingNotSend", resourceCulture);

        public static string SmsSendingOnChanged => ResourceManager.GetString("SmsSendingOnChanged", resourceCulture);

        public static string SmsSendingOnDisabled => ResourceManager.GetString("SmsSendingOnDisabled", resourceCulture);

        public static string SmsSendingOnEnabled => ResourceManager.GetString("SmsSendingOnEnabled", resourceCulture);

        public static string SnmpDeviceOidLengthOverflow => ResourceManager.GetString("SnmpDeviceOidLengthOverflow", resourceCulture);

        public static string SnmpDeviceOidValueError => ResourceManager.GetString("SnmpDeviceOidValueError", resourceCulture);

        public static string SnmpVersion => ResourceManager.GetString("SnmpVersion", resourceCulture);

        public static string SntpDiagnostics => ResourceManager.GetString("SntpDiagnostics", resourceCulture);

        public static string SntpMultiCastSendingTime => ResourceManager.GetString("SntpMultiCastSendingTime", resourceCulture);

        public static string SntpSyncSettings => ResourceManager.GetString("SntpSyncSettings", resourceCulture);

        public static string SntpSynchronizeTime => ResourceManager.GetString("SntpSynchronizeTime", resourceCulture);

        public static string Source => ResourceManager.GetString("Source", resourceCulture);

        public static string SourceMacAddress => ResourceManager.GetString("SourceMacAddress", resourceCulture);

        public static string SpaBusNote => ResourceManager.GetString("SpaBusNote", resourceCulture);

        public static string SpaBusType2Note => ResourceManager.GetString("SpaBusType2Note", resourceCulture);

        public static string SpodesAuthType => ResourceManager.GetString("SpodesAuthType", resourceCulture);

        public static string SpodesHigh => ResourceManager.GetString("SpodesHigh", resourceCulture);

        public static string SpodesLogicalAddress => ResourceManager.GetString("SpodesLogicalAddress", resourceCulture);

        public static string SpodesLow => ResourceManager.GetString("SpodesLow", resourceCulture);

        public static string SpodesNormal => ResourceManager.GetString("SpodesNormal", resourceCulture);

        public static string SpodesPhythicalAddress => ResourceManager.GetString("SpodesPhythicalAddress", resourceCulture);

        public static string SpodesVersion => ResourceManager.GetString("SpodesVersion", resourceCulture);

        public static string SpontaneousOpening => ResourceManager.GetString("SpontaneousOpening", resourceCulture);

        public static string SporadicAlgorithm => ResourceManager.GetString("SporadicAlgorithm", resourceCulture);

        public static string SporadicAlgorithmFrameType => ResourceManager.GetString("SporadicAlgorithmFrameType", resourceCulture);

        public static string StartAddress => ResourceManager.GetString("StartAddress", resourceCulture);

        public static string StartAddressTi => ResourceManager.GetString("StartAddressTi", resourceCulture);

        public static string StartAddressTiPropertyShortDescription => ResourceManager.GetString("StartAddressTiPropertyShortDescription", resourceCulture);

        public static string StartAddressTsPropertyShortDescription => ResourceManager.GetString("StartAddressTsPropertyShortDescription", resourceCulture);

        public static string StartAddressTu => ResourceManager.GetString("StartAddressTu", resourceCulture);

        public static string StartAddressTuPropertyShortDescription => ResourceManager.GetString("StartAddressTuPropertyShortDescription", resourceCulture);

        public static string StartFaultRecorder => ResourceManager.GetString("StartFaultRecorder", resourceCulture);

        public static string StartPoll => ResourceManager.GetString("StartPoll", resourceCulture);

        public static string StartPortRangeForClients => ResourceManager.GetString("StartPortRangeForClients", resourceCulture);

        public static string States => ResourceManager.GetString("States", resourceCulture);

        public static string StatusRegister01 => ResourceManager.GetString("StatusRegister01", resourceCulture);

        public static string StatusRegister23 => ResourceManager.GetString("StatusRegister23", resourceCulture);

        public static string StatusRegister45 => ResourceManager.GetString("StatusRegister45", resourceCulture);

        public static string Structure => ResourceManager.GetString("Structure", resourceCulture);

        public static string SubnetMask => ResourceManager.GetString("SubnetMask", resourceCulture);

        public static string Success => ResourceManager.GetString("Success", resourceCulture);

        public static string SumInternal => ResourceManager.GetString("SumInternal", resourceCulture);

        public static string Support => ResourceManager.GetString("Support", resourceCulture);

        public static string SvError => ResourceManager.GetString("SvError", resourceCulture);

        public static string SwitchOff => ResourceManager.GetString("SwitchOff", resourceCulture);

        public static string SwitchOffCB => ResourceManager.GetString("SwitchOffCB", resourceCulture);

        public static string SwitchOn => ResourceManager.GetString("SwitchOn", resourceCulture);

        public static string SwitchOnCB => ResourceManager.GetString("SwitchOnCB", resourceCulture);

        public static string SyncSettings => ResourceManager.GetString("SyncSettings", resourceCulture);

        public static string SyncSource => ResourceManager.GetString("SyncSource", resourceCulture);

        public static string SyncTimeError => ResourceManager.GetString("SyncTimeError", resourceCulture);

        public static string SyncTimeSource => ResourceManager.GetString("SyncTimeSource", resourceCulture);

        public static string Synchronization => ResourceManager.GetString("Synchronization", resourceCulture);

        public static string SynchronizationInLocalTimeFt3Iec101 => ResourceManager.GetString("SynchronizationInLocalTimeFt3Iec101", resourceCulture);

        public static string Synchronize => ResourceManager.GetString("Synchronize", resourceCulture);

        public static string SynchronizeSntp => ResourceManager.GetString("SynchronizeSntp", resourceCulture);

        public static string SynchronizeTimeRegisterAddress => ResourceManager.GetString("SynchronizeTimeRegisterAddress", resourceCulture);

        public static string T1WithUnitSec => ResourceManager.GetString("T1WithUnitSec", resourceCulture);

        public static string T2WithUnitSec => ResourceManager.GetString("T2WithUnitSec", resourceCulture);

        public static string T3WithUnitSec => ResourceManager.GetString("T3WithUnitSec", resourceCulture);

        public static string Tariff => ResourceManager.GetString("Tariff", resourceCulture);

        public static string TcpChannelNotAvailableWarning => ResourceManager.GetString("TcpChannelNotAvailableWarning", resourceCulture);

        public static string TcpChannelTimeout => ResourceManager.GetString("TcpChannelTimeout", resourceCulture);

        public static string TcpIpPort => ResourceManager.GetString("TcpIpPort", resourceCulture);

        public static string TcpPortForRsTcp => ResourceManager.GetString("TcpPortForRsTcp", resourceCulture);

        public static string Telecontrol => ResourceManager.GetString("Telecontrol", resourceCulture);

        public static string Telemechanics => ResourceManager.GetString("Telemechanics", resourceCulture);

        public static string Telesignal => ResourceManager.GetString("Telesignal", resourceCulture);

        public static string Temperature => ResourceManager.GetString("Temperature", resourceCulture);

        public static string TestModeFiltering => ResourceManager.GetString("TestModeFiltering", resourceCulture);

        public static string TheUpperBoundDoesNotExceedTheLowerBound => ResourceManager.GetString("TheUpperBoundDoesNotExceedTheLowerBound", resourceCulture);

        public static string ThenRunTheCommand => ResourceManager.GetString("ThenRunTheCommand", resourceCulture);

        public static string ThereMustBeAtLeastOneParameter => ResourceManager.GetString("ThereMustBeAtLeastOneParameter", resourceCulture);

        public static string ThreeIndependentDO => ResourceManager.GetString("ThreeIndependentDO", resourceCulture);

        public static string ThreeRelay => ResourceManager.GetString("ThreeRelay", resourceCulture);

        public static string ThreeVoltageZeroWithUnitKV => ResourceManager.GetString("ThreeVoltageZeroWithUnitKV", resourceCulture);

        public static string Threshold => ResourceManager.GetString("Threshold", resourceCulture);

        public static string ThroughMode => ResourceManager.GetString("ThroughMode", resourceCulture);

        public static string Ti => ResourceManager.GetString("Ti", resourceCulture);

        public static string TiCount => ResourceManager.GetString("TiCount", resourceCulture);

        public static string TiTsCount_Short => ResourceManager.GetString("TiTsCount_Short", resourceCulture);

        public static string Time => ResourceManager.GetString("Time", resourceCulture);

        public static string TimeAllowedForGsmModuleRestart => ResourceManager.GetString("TimeAllowedForGsmModuleRestart", resourceCulture);

        public static string TimeAllowedWithUnitMs => ResourceManager.GetString("TimeAllowedWithUnitMs", resourceCulture);

        public static string TimeAllowedWithUnitSec => ResourceManager.GetString("TimeAllowedWithUnitSec", resourceCulture);

        public static string TimeBetweenIedsGi => ResourceManager.GetString("TimeBetweenIedsGi", resourceCulture);

        public static string TimeForExecutionWithUnitSec => ResourceManager.GetString("TimeForExecutionWithUnitSec", resourceCulture);

        public static string TimeFormat => ResourceManager.GetString("TimeFormat", resourceCulture);

        public static string TimeOperation => ResourceManager.GetString("TimeOperation", resourceCulture);

        public static string TimeStampFiltering => ResourceManager.GetString("TimeStampFiltering", resourceCulture);

        public static string TimeSynchronization => ResourceManager.GetString("TimeSynchronization", resourceCulture);

        public static string TimeZone => ResourceManager.GetString("TimeZone", resourceCulture);

        public static string TimeZoneOffset => ResourceManager.GetString("TimeZoneOffset", resourceCulture);

        public static string Timeout => ResourceManager.GetString("Timeout", resourceCulture);

        public static string To => ResourceManager.GetString("To", resourceCulture);

        public static string TotPF => ResourceManager.GetString("TotPF", resourceCulture);

        public static string TotalShort => ResourceManager.GetString("TotalShort", resourceCulture);

        public static string TransmitElementArchivesInSeparateFrames => ResourceManager.GetString("TransmitElementArchivesInSeparateFrames", resourceCulture);

        public static string Ts => ResourceManager.GetString("Ts", resourceCulture);

        public static string TsCount => ResourceManager.GetString("TsCount", resourceCulture);

        public static string TsState => ResourceManager.GetString("TsState", resourceCulture);

        public static string Tu => ResourceManager.GetString("Tu", resourceCulture);

        public static string TuCount => ResourceManager.GetString("TuCount", resourceCulture);

        public static string TuState => ResourceManager.GetString("TuState", resourceCulture);

        public static string TuTsCount_Short => ResourceManager.GetString("TuTsCount_Short", resourceCulture);

        public static string TuType => ResourceManager.GetString("TuType", resourceCulture);

        public static string TwoIndependentDO => ResourceManager.GetString("TwoIndependentDO", resourceCulture);

        public static string TwoPolarCurrentChannel => ResourceManager.GetString("TwoPolarCurrentChannel", resourceCulture);

        public static string TwoRelay => ResourceManager.GetString("TwoRelay", resourceCulture);

        public static string Type => ResourceManager.GetString("Type", resourceCulture);

        public static string UartChannelTimeout => ResourceManager.GetString("UartChannelTimeout", resourceCulture);

        public static string UartDataBits => ResourceManager.GetString("UartDataBits", resourceCulture);

        public static string UartIntersymbolTimeWithUnit => ResourceManager.GetString("UartIntersymbolTimeWithUnit", resourceCulture);

        public static string UartStopBits => ResourceManager.GetString("UartStopBits", resourceCulture);

        public static string UartUseIntersymbolTime => ResourceManager.GetString("UartUseIntersymbolTime", resourceCulture);

        public static string UartWaitIntersymbolTimeWithUnit => ResourceManager.GetString("UartWaitIntersymbolTimeWithUnit", resourceCulture);

        public static string UdpIpAddress => ResourceManager.GetString("UdpIpAddress", resourceCulture);

        public static string UnCorrectTsAndTiAmount => ResourceManager.GetString("UnCorrectTsAndTiAmount", resourceCulture);

        public static string UnCorrectTsAndTiAndTuAmount => ResourceManager.GetString("UnCorrectTsAndTiAndTuAmount", resourceCulture);

        public static string UnCorrectValue => ResourceManager.GetString("UnCorrectValue", resourceCulture);

        public static string Undefined => ResourceManager.GetString("Undefined", resourceCulture);

        public static string UnitA => ResourceManager.GetString("UnitA", resourceCulture);

        public static string UnitHz => ResourceManager.GetString("UnitHz", resourceCulture);

        public static string UnitMiliSec => ResourceManager.GetString("UnitMiliSec", resourceCulture);

        public static string UnitSec => ResourceManager.GetString("UnitSec", resourceCulture);

        public static string UnitV => ResourceManager.GetString("UnitV", resourceCulture);

        public static string UnitVA => ResourceManager.GetString("UnitVA", resourceCulture);

        public static string UnitVar => ResourceManager.GetString("UnitVar", resourceCulture);

        public static string UnitVarh => ResourceManager.GetString("UnitVarh", resourceCulture);

        public static string UnitW => ResourceManager.GetString("UnitW", resourceCulture);

        public static string UnitWh => ResourceManager.GetString("UnitWh", resourceCulture);

        public static string UnitkW => ResourceManager.GetString("UnitkW", resourceCulture);

        public static string Unitkvar => ResourceManager.GetString("Unitkvar", resourceCulture);

        public static string UnknownError => ResourceManager.GetString("UnknownError", resourceCulture);

        public static string UnsuccessfulAts => ResourceManager.GetString("UnsuccessfulAts", resourceCulture);

        public static string UnsuccessfulAutomaticReclosing => ResourceManager.GetString("UnsuccessfulAutomaticReclosing", resourceCulture);

        public static string UpdateTheConfiguratorOrContactSupport => ResourceManager.GetString("UpdateTheConfiguratorOrContactSupport", resourceCulture);

        public static string UpperThreshold => ResourceManager.GetString("UpperThreshold", resourceCulture);

        public static string Use => ResourceManager.GetString("Use", resourceCulture);

        public static string UseChannelGroupAlgorihtm => ResourceManager.GetString("UseChannelGroupAlgorihtm", resourceCulture);

        public static string UseChannelGroupFrameType => ResourceManager.GetString("UseChannelGroupFrameType", resourceCulture);

        public static string UseRs232asDI => ResourceManager.GetString("UseRs232asDI", resourceCulture);

        public static string UseVlan => ResourceManager.GetString("UseVlan", resourceCulture);

        public static string UserNotAvailable => ResourceManager.GetString("UserNotAvailable", resourceCulture);

        public static string ValueLowerThreshold => ResourceManager.GetString("ValueLowerThreshold", resourceCulture);

        public static string ValueMustBeEqual => ResourceManager.GetString("ValueMustBeEqual", resourceCulture);

        public static string ValueMustBeGreater => ResourceManager.GetString("ValueMustBeGreater", resourceCulture);

        public static string ValueMustBeSet => ResourceManager.GetString("ValueMustBeSet", resourceCulture);

        public static string ValueMustNotExceed => ResourceManager.GetString("ValueMustNotExceed", resourceCulture);

        public static string ValueOverThreshold => ResourceManager.GetString("ValueOverThreshold", resourceCulture);

        public static string ValueShouldNotBeMoreThan => ResourceManager.GetString("ValueShouldNotBeMoreThan", resourceCulture);

        public static string ValueType => ResourceManager.GetString("ValueType", resourceCulture);

        public static string VirtualDO => ResourceManager.GetString("VirtualDO", resourceCulture);

        public static string Voltage => ResourceManager.GetString("Voltage", resourceCulture);

        public static string VoltageFirstHarmonicWithUnitV => ResourceManager.GetString("VoltageFirstHarmonicWithUnitV", resourceCulture);

        public static string VoltageLineAB => ResourceManager.GetString("VoltageLineAB", resourceCulture);

        public static string VoltageLineABWithUnitKV => ResourceManager.GetString("VoltageLineABWithUnitKV", resourceCulture);

        public static string VoltageLineABWithUnitV => ResourceManager.GetString("VoltageLineABWithUnitV", resourceCulture);

        public static string VoltageLineAverageWithUnitV => ResourceManager.GetString("VoltageLineAverageWithUnitV", resourceCulture);

        public static string VoltageLineBC => ResourceManager.GetString("VoltageLineBC", resourceCulture);

        public static string VoltageLineBCWithUnitKV => ResourceManager.GetString("VoltageLineBCWithUnitKV", resourceCulture);

        public static string VoltageLineBCWithUnitV => ResourceManager.GetString("VoltageLineBCWithUnitV", resourceCulture);

        public static string VoltageLineCA => ResourceManager.GetString("VoltageLineCA", resourceCulture);

        public static string VoltageLineCAWithUnitKV => ResourceManager.GetString("VoltageLineCAWithUnitKV", resourceCulture);

        public static string VoltageLineCAWithUnitV => ResourceManager.GetString("VoltageLineCAWithUnitV", resourceCulture);

        public static string VoltagePhase0WithUnitV => ResourceManager.GetString("VoltagePhase0WithUnitV", resourceCulture);

        public static string VoltagePhaseA => ResourceManager.GetString("VoltagePhaseA", resourceCulture);

        public static string VoltagePhaseAWithUnitKV => ResourceManager.GetString("VoltagePhaseAWithUnitKV", resourceCulture);

        public static string VoltagePhaseAWithUnitV => ResourceManager.GetString("VoltagePhaseAWithUnitV", resourceCulture);

        public static string VoltagePhaseAverage => ResourceManager.GetString("VoltagePhaseAverage", resourceCulture);

        public static string VoltagePhaseAverageWithUnitV => ResourceManager.GetString("VoltagePhaseAverageWithUnitV", resourceCulture);

        public static string VoltagePhaseB => ResourceManager.GetString("VoltagePhaseB", resourceCulture);

        public static string VoltagePhaseBWithUnitKV => ResourceManager.GetString("VoltagePhaseBWithUnitKV", resourceCulture);

        public static string VoltagePhaseBWithUnitV => ResourceManager.GetString("VoltagePhaseBWithUnitV", resourceCulture);

        public static string VoltagePhaseC => ResourceManager.GetString("VoltagePhaseC", resourceCulture);

        public static string VoltagePhaseCWithUnitKV => ResourceManager.GetString("VoltagePhaseCWithUnitKV", resourceCulture);

        public static string VoltagePhaseCWithUnitV => ResourceManager.GetString("VoltagePhaseCWithUnitV", resourceCulture);

        public static string WaitTimeGsmWithUnitMs => ResourceManager.GetString("WaitTimeGsmWithUnitMs", resourceCulture);

        public static string WaitTimeWithUnitMs => ResourceManager.GetString("WaitTimeWithUnitMs", resourceCulture);

        public static string WaitingTimeToRestartWirhUnitMs => ResourceManager.GetString("WaitingTimeToRestartWirhUnitMs", resourceCulture);

        public static string WithReturnState => ResourceManager.GetString("WithReturnState", resourceCulture);

        public static string WriteConfigurationError => ResourceManager.GetString("WriteConfigurationError", resourceCulture);

        public static string WriteFirstMacAddressError => ResourceManager.GetString("WriteFirstMacAddressError", resourceCulture);

        public static string WriteFirstMacAddressSuccess => ResourceManager.GetString("WriteFirstMacAddressSuccess", resourceCulture);

        public static string WriteProductionSettingsError => ResourceManager.GetString("WriteProductionSettingsError", resourceCulture);

        public static string WriteProductionSettingsSuccess => ResourceManager.GetString("WriteProductionSettingsSuccess", resourceCulture);

        public static string WriteQuartzFrequencyError => ResourceManager.GetString("WriteQuartzFrequencyError", resourceCulture);

        public static string WriteQuartzFrequencySuccess => ResourceManager.GetString("WriteQuartzFrequencySuccess", resourceCulture);

        public static string WriteSecondMacAddressError => ResourceManager.GetString("WriteSecondMacAddressError", resourceCulture);

        public static string WriteSecondMacAddressSuccess => ResourceManager.GetString("WriteSecondMacAddressSuccess", resourceCulture);

        public static string WriteSerialNumberError => ResourceManager.GetString("WriteSerialNumberError", resourceCulture);

        public static string WriteSerialNumberErrorUncorrectAnswer => ResourceManager.GetString("WriteSerialNumberErrorUncorrectAnswer", resourceCulture);

        public static string WriteSerialNumberSuccess => ResourceManager.GetString("WriteSerialNumberSuccess", resourceCulture);

        public static string WriteSettingsInDifferentIedTypeError => ResourceManager.GetString("WriteSettingsInDifferentIedTypeError", resourceCulture);

        public static string WriteSettingsSuccess => ResourceManager.GetString("WriteSettingsSuccess", resourceCulture);

        public static string WriteToRegister => ResourceManager.GetString("WriteToRegister", resourceCulture);

        public static string Yes => ResourceManager.GetString("Yes", resourceCulture);

        public static string ZdaFrame => ResourceManager.GetString("ZdaFrame", resourceCulture);

        public static string delayBy => ResourceManager.GetString("delayBy", resourceCulture);

        public static string fixedImpulse => ResourceManager.GetString("fixedImpulse", resourceCulture);

        public static string from => ResourceManager.GetString("from", resourceCulture);

        public static string invalidAddresses => ResourceManager.GetString("invalidAddresses", resourceCulture);

        public static string kB => ResourceManager.GetString("kB", resourceCulture);

        public static string minimalImpulse => ResourceManager.GetString("minimalImpulse", resourceCulture);

        public static string mustNotExceed => ResourceManager.GetString("mustNotExceed", resourceCulture);

        public static string prolongImpulse => ResourceManager.GetString("prolongImpulse", resourceCulture);

        public static string releaseInput => ResourceManager.GetString("releaseInput", resourceCulture);

        public static string shouldBeSelected => ResourceManager.GetString("shouldBeSelected", resourceCulture);

        public static string signed => ResourceManager.GetString("signed", resourceCulture);

        public static string unsigned => ResourceManager.GetString("unsigned", resourceCulture);

        public static string ТocVoltageFailure => ResourceManager.GetString("ТocVoltageFailure", resourceCulture);
    }
}
