namespace PeldeZa.Properties
{
    using System;
    
    
    internal partial class Localization {
        
        public static string ThereAreNoChannelsAreConfiguredForEthernet {
            get {
                return ResourceManager.GetString("ThereAreNoChannelsAreConfiguredForEthernet", resourceCulture);
            }
        }
        
        public static string ReservesAreNotValidIed {
            get {
                return ResourceManager.GetString("ReservesAreNotValidIed", resourceCulture);
            }
        }
        
        public static string ByUsingScaleFactorFrameTypeAllAlgorithmsMustBe13Or36 {
            get {
                return ResourceManager.GetString("ByUsingScaleFactorFrameTypeAllAlgorithmsMustBe13Or36", resourceCulture);
            }
        }
        
        public static string CanNotBeEqualToZero {
            get {
                return ResourceManager.GetString("CanNotBeEqualToZero", resourceCulture);
            }
        }
        
        public static string SettingsCheckCanceled {
            get {
                return ResourceManager.GetString("SettingsCheckCanceled", resourceCulture);
            }
        }
        
        public static string WhenReservingRespondingInSlaveMode {
            get {
                return ResourceManager.GetString("WhenReservingRespondingInSlaveMode", resourceCulture);
            }
        }
        
        public static string LogicalNot {
            get {
                return ResourceManager.GetString("LogicalNot", resourceCulture);
            }
        }
        
        public static string AllowBackgroundScanIfChangeBitsNtAndIv {
            get {
                return ResourceManager.GetString("AllowBackgroundScanIfChangeBitsNtAndIv", resourceCulture);
            }
        }
        
        public static string TrippedProtection {
            get {
                return ResourceManager.GetString("TrippedProtection", resourceCulture);
            }
        }
        
        public static string NotMergeAlhoritmPropertyFullDescription {
            get {
                return ResourceManager.GetString("NotMergeAlhoritmPropertyFullDescription", resourceCulture);
            }
        }
        
        public static string DisableTsStatusPropertyFullComment {
            get {
                return ResourceManager.GetString("DisableTsStatusPropertyFullComment", resourceCulture);
            }
        }
        
        public static string DisableTsStatusPropertyComment {
            get {
                return ResourceManager.GetString("DisableTsStatusPropertyComment", resourceCulture);
            }
        }
        
        public static string DeviceTuAddressComment {
            get {
                return ResourceManager.GetString("DeviceTuAddressComment", resourceCulture);
            }
        }
        
        public static string ModbusCommandReadDiscreteInputs {
            get {
                return ResourceManager.GetString("ModbusCommandReadDiscreteInputs", resourceCulture);
            }
        }
        
        public static string ModbusCommandReadCoilStatus {
            get {
                return ResourceManager.GetString("ModbusCommandReadCoilStatus", resourceCulture);
            }
        }
        
        public static string ModbusCommandReadInputRegisters {
            get {
                return ResourceManager.GetString("ModbusCommandReadInputRegisters", resourceCulture);
            }
        }
        
        public static string ModbusCommandReadHoldingRegisters {
            get {
                return ResourceManager.GetString("ModbusCommandReadHoldingRegisters", resourceCulture);
            }
        }
        
        public static string ModbusRegisterDoubleType {
            get {
                return ResourceManager.GetString("ModbusRegisterDoubleType", resourceCulture);
            }
        }
        
        public static string ModbusDoubleRegisterOrderDescription {
            get {
                return ResourceManager.GetString("ModbusDoubleRegisterOrderDescription", resourceCulture);
            }
        }
        
        public static string ModbusDoubleRegisterOrderTiDescription {
            get {
                return ResourceManager.GetString("ModbusDoubleRegisterOrderTiDescription", resourceCulture);
            }
        }
        
        public static string ModbusHoldingRegisters {
            get {
                return ResourceManager.GetString("ModbusHoldingRegisters", resourceCulture);
            }
        }
        
        public static string M_ST {
            get {
                return ResourceManager.GetString("M_ST", resourceCulture);
            }
        }
        
        public static string FlagsRegisters {
            get {
                return ResourceManager.GetString("FlagsRegisters", resourceCulture);
            }
        }
        
        public static string RingMode {
            get {
                return ResourceManager.GetString("RingMode", resourceCulture);
            }
        }
        
        public static string SynchTimeWithoutSatellitesPropertyDescription {
            get {
                return ResourceManager.GetString("SynchTimeWithoutSatellitesPropertyDescription", resourceCulture);
            }
        }
        
        public static string TimeShiftWithUnitMin {
            get {
                return ResourceManager.GetString("TimeShiftWithUnitMin", resourceCulture);
            }
        }
        
        public static string RegistrationInNetworkSuccess {
            get {
                return ResourceManager.GetString("RegistrationInNetworkSuccess", resourceCulture);
            }
        }
        
        public static string BreaksPpp {
            get {
                return ResourceManager.GetString("BreaksPpp", resourceCulture);
            }
        }
        
        public static string EnableLogPppPacketsPropertyDescription {
            get {
                return ResourceManager.GetString("EnableLogPppPacketsPropertyDescription", resourceCulture);
            }
        }
        
        public static string EnableLogPppPacketsPropertyFullDescription {
            get {
                return ResourceManager.GetString("EnableLogPppPacketsPropertyFullDescription", resourceCulture);
            }
        }
        
        public static string EnableLogIpPppPacketsPropertyDescription {
            get {
                return ResourceManager.GetString("EnableLogIpPppPacketsPropertyDescription", resourceCulture);
            }
        }
        
        public static string EnableTestModePropertyFullDescription {
            get {
                return ResourceManager.GetString("EnableTestModePropertyFullDescription", resourceCulture);
            }
        }
        
        public static string DisableBackgroundQualityPropertyFullDescription {
            get {
                return ResourceManager.GetString("DisableBackgroundQualityPropertyFullDescription", resourceCulture);
            }
        }
        
        public static string ChanelDisableOnSlaveModePropertyDescription {
            get {
                return ResourceManager.GetString("ChanelDisableOnSlaveModePropertyDescription", resourceCulture);
            }
        }
        
        public static string ChanelDisableOnSlaveModePropertyDescriptionToolTip {
            get {
                return ResourceManager.GetString("ChanelDisableOnSlaveModePropertyDescriptionToolTip", resourceCulture);
            }
        }
        
        public static string ChanelDisableOnSlaveModeCanPropertyDescriptionToolTip {
            get {
                return ResourceManager.GetString("ChanelDisableOnSlaveModeCanPropertyDescriptionToolTip", resourceCulture);
            }
        }
        
        public static string EnableBackgroundTsPropertFullDescription {
            get {
                return ResourceManager.GetString("EnableBackgroundTsPropertFullDescription", resourceCulture);
            }
        }
        
        public static string EnableDirectGsmTo485PropertyDescription {
            get {
                return ResourceManager.GetString("EnableDirectGsmTo485PropertyDescription", resourceCulture);
            }
        }
        
        public static string EnableRelativePropertyDescription {
            get {
                return ResourceManager.GetString("EnableRelativePropertyDescription", resourceCulture);
            }
        }
        
        public static string EnableLimitPropertyDescription {
            get {
                return ResourceManager.GetString("EnableLimitPropertyDescription", resourceCulture);
            }
        }
        
        public static string EnableAbsolutPropertyDescription {
            get {
                return ResourceManager.GetString("EnableAbsolutPropertyDescription", resourceCulture);
            }
        }
        
        public static string EmtyStringInHexFile {
            get {
                return ResourceManager.GetString("EmtyStringInHexFile", resourceCulture);
            }
        }
        
        public static string ProgrammingAndResetSuccess {
            get {
                return ResourceManager.GetString("ProgrammingAndResetSuccess", resourceCulture);
            }
        }
        
        public static string IedGooseUseSrcAddrPropertyDescription {
            get {
                return ResourceManager.GetString("IedGooseUseSrcAddrPropertyDescription", resourceCulture);
            }
        }
        
        public static string CaseOfTransmitionChannelParameter {
            get {
                return ResourceManager.GetString("CaseOfTransmitionChannelParameter", resourceCulture);
            }
        }
        
        public static string ChannelEnableCompressTxAlhoritmPropertyFullDescription {
            get {
                return ResourceManager.GetString("ChannelEnableCompressTxAlhoritmPropertyFullDescription", resourceCulture);
            }
        }
        
        public static string ChannelSendBusyPropertyFullDescription {
            get {
                return ResourceManager.GetString("ChannelSendBusyPropertyFullDescription", resourceCulture);
            }
        }
        
        public static string ChannelCutTimeFromTsTiPropertyFullDescription {
            get {
                return ResourceManager.GetString("ChannelCutTimeFromTsTiPropertyFullDescription", resourceCulture);
            }
        }
        
        public static string ChannelCutTimeFromTiiTiPropertyFullDescription {
            get {
                return ResourceManager.GetString("ChannelCutTimeFromTiiTiPropertyFullDescription", resourceCulture);
            }
        }
        
        public static string Warning {
            get {
                return ResourceManager.GetString("Warning", resourceCulture);
            }
        }
        
        public static string PersistentOutput {
            get {
                return ResourceManager.GetString("PersistentOutput", resourceCulture);
            }
        }
        
        public static string SerialInterfaseComment {
            get {
                return ResourceManager.GetString("SerialInterfaseComment", resourceCulture);
            }
        }
        
        public static string TryingToConnect {
            get {
                return ResourceManager.GetString("TryingToConnect", resourceCulture);
            }
        }
        
        public static string TimeSource {
            get {
                return ResourceManager.GetString("TimeSource", resourceCulture);
            }
        }
        
        public static string PingTimePropertyDescription {
            get {
                return ResourceManager.GetString("PingTimePropertyDescription", resourceCulture);
            }
        }
        
        public static string PeriodicShort {
            get {
                return ResourceManager.GetString("PeriodicShort", resourceCulture);
            }
        }
        
        public static string OpenHexFile {
            get {
                return ResourceManager.GetString("OpenHexFile", resourceCulture);
            }
        }
        
        public static string DisableTiOrTiiTransmissionFullDescription {
            get {
                return ResourceManager.GetString("DisableTiOrTiiTransmissionFullDescription", resourceCulture);
            }
        }
        
        public static string DisableTsTransmissionFullDescription {
            get {
                return ResourceManager.GetString("DisableTsTransmissionFullDescription", resourceCulture);
            }
        }
        
        public static string SettingsFrameTypesForIec101Device {
            get {
                return ResourceManager.GetString("SettingsFrameTypesForIec101Device", resourceCulture);
            }
        }
        
        public static string SettingsUdpIec101IedExchange {
            get {
                return ResourceManager.GetString("SettingsUdpIec101IedExchange", resourceCulture);
            }
        }
        
        public static string Iec104ConnectionSettings {
            get {
                return ResourceManager.GetString("Iec104ConnectionSettings", resourceCulture);
            }
        }
        
        public static string DeviceModulesNotDetected {
            get {
                return ResourceManager.GetString("DeviceModulesNotDetected", resourceCulture);
            }
        }
        
        public static string GooseSubscribeWizard {
            get {
                return ResourceManager.GetString("GooseSubscribeWizard", resourceCulture);
            }
        }
        
        public static string ReportSubscribeWizard {
            get {
                return ResourceManager.GetString("ReportSubscribeWizard", resourceCulture);
            }
        }
        
        public static string ShortPulseDuration {
            get {
                return ResourceManager.GetString("ShortPulseDuration", resourceCulture);
            }
        }
        
        public static string ShortPulseDurationDescription {
            get {
                return ResourceManager.GetString("ShortPulseDurationDescription", resourceCulture);
            }
        }
        
        public static string LongPulseDuration {
            get {
                return ResourceManager.GetString("LongPulseDuration", resourceCulture);
            }
        }
        
        public static string LongPulseDurationDescription {
            get {
                return ResourceManager.GetString("LongPulseDurationDescription", resourceCulture);
            }
        }
        
        public static string SporadicAlhoritmReceiveParameterCounts {
            get {
                return ResourceManager.GetString("SporadicAlhoritmReceiveParameterCounts", resourceCulture);
            }
        }
        
        public static string NotSporadicAlhoritmReceiveParameterCounts {
            get {
                return ResourceManager.GetString("NotSporadicAlhoritmReceiveParameterCounts", resourceCulture);
            }
        }
        
        public static string CountToResetPropertyDescription {
            get {
                return ResourceManager.GetString("CountToResetPropertyDescription", resourceCulture);
            }
        }
        
        public static string ChannelParameterQuality {
            get {
                return ResourceManager.GetString("ChannelParameterQuality", resourceCulture);
            }
        }
        
        public static string SaveReportFileFailed {
            get {
                return ResourceManager.GetString("SaveReportFileFailed", resourceCulture);
            }
        }
        
        public static string InvalidFirstMacAddress {
            get {
                return ResourceManager.GetString("InvalidFirstMacAddress", resourceCulture);
            }
        }
        
        public static string ValueShouldBeEnteredInTheFormat {
            get {
                return ResourceManager.GetString("ValueShouldBeEnteredInTheFormat", resourceCulture);
            }
        }
        
        public static string InvalidSecondMacAddress {
            get {
                return ResourceManager.GetString("InvalidSecondMacAddress", resourceCulture);
            }
        }
        
        public static string CheckSettingsSuccess {
            get {
                return ResourceManager.GetString("CheckSettingsSuccess", resourceCulture);
            }
        }
        
        public static string CommandsNotExpectedButTheCommandIsReceived {
            get {
                return ResourceManager.GetString("CommandsNotExpectedButTheCommandIsReceived", resourceCulture);
            }
        }
        
        public static string WaitsCommandButTheCommandReceived {
            get {
                return ResourceManager.GetString("WaitsCommandButTheCommandReceived", resourceCulture);
            }
        }
        
        public static string Quartz {
            get {
                return ResourceManager.GetString("Quartz", resourceCulture);
            }
        }
        
        public static string Power {
            get {
                return ResourceManager.GetString("Power", resourceCulture);
            }
        }
        
        public static string IedParametersCountError_MustHaveAtLeastOneParameter {
            get {
                return ResourceManager.GetString("IedParametersCountError_MustHaveAtLeastOneParameter", resourceCulture);
            }
        }
        
        public static string PingWaitTimeoutPropertyFullDescription {
            get {
                return ResourceManager.GetString("PingWaitTimeoutPropertyFullDescription", resourceCulture);
            }
        }
        
        public static string Memory {
            get {
                return ResourceManager.GetString("Memory", resourceCulture);
            }
        }
        
        public static string DeviceEnableCommand101PropertyFullDescription {
            get {
                return ResourceManager.GetString("DeviceEnableCommand101PropertyFullDescription", resourceCulture);
            }
        }
        
        public static string DefaultNetBiosNamePropertyFullDescription {
            get {
                return ResourceManager.GetString("DefaultNetBiosNamePropertyFullDescription", resourceCulture);
            }
        }
        
        public static string WriteSettingDate {
            get {
                return ResourceManager.GetString("WriteSettingDate", resourceCulture);
            }
        }
        
        public static string UseOptimizeSporadicAlgorithm {
            get {
                return ResourceManager.GetString("UseOptimizeSporadicAlgorithm", resourceCulture);
            }
        }
        
        public static string TsAddressOffset {
            get {
                return ResourceManager.GetString("TsAddressOffset", resourceCulture);
            }
        }
        
        public static string TiAddressOffset {
            get {
                return ResourceManager.GetString("TiAddressOffset", resourceCulture);
            }
        }
        
        public static string IedParameterAddressPropertyFullDescription {
            get {
                return ResourceManager.GetString("IedParameterAddressPropertyFullDescription", resourceCulture);
            }
        }
        
        public static string GroupsFullDescription {
            get {
                return ResourceManager.GetString("GroupsFullDescription", resourceCulture);
            }
        }
        
        public static string ParameterGroupFullDescription {
            get {
                return ResourceManager.GetString("ParameterGroupFullDescription", resourceCulture);
            }
        }
        
        public static string GroupAlgorithmFullDescription {
            get {
                return ResourceManager.GetString("GroupAlgorithmFullDescription", resourceCulture);
            }
        }
        
        public static string GroupAlgorithmIec101FullDescription {
            get {
                return ResourceManager.GetString("GroupAlgorithmIec101FullDescription", resourceCulture);
            }
        }
        
        public static string AsciiEncodingPasswordPropertyFullDescription {
            get {
                return ResourceManager.GetString("AsciiEncodingPasswordPropertyFullDescription", resourceCulture);
            }
        }
        
        public static string TuAddressOffset {
            get {
                return ResourceManager.GetString("TuAddressOffset", resourceCulture);
            }
        }
        
        public static string TsStatusAddressOffset {
            get {
                return ResourceManager.GetString("TsStatusAddressOffset", resourceCulture);
            }
        }
        
        public static string ParametersAddressOffset {
            get {
                return ResourceManager.GetString("ParametersAddressOffset", resourceCulture);
            }
        }
        
        public static string ParameterValueInChannel {
            get {
                return ResourceManager.GetString("ParameterValueInChannel", resourceCulture);
            }
        }
        
        public static string ParameterIndexInDataSet {
            get {
                return ResourceManager.GetString("ParameterIndexInDataSet", resourceCulture);
            }
        }
        
        public static string IdentificationIed {
            get {
                return ResourceManager.GetString("IdentificationIed", resourceCulture);
            }
        }
        
        public static string IedIdentified {
            get {
                return ResourceManager.GetString("IedIdentified", resourceCulture);
            }
        }
        
        public static string IedNotIdentified {
            get {
                return ResourceManager.GetString("IedNotIdentified", resourceCulture);
            }
        }
        
        public static string SerialNumberVersionFirmware {
            get {
                return ResourceManager.GetString("SerialNumberVersionFirmware", resourceCulture);
            }
        }
        
        public static string SerialNumberVersionFirmwareWriteSettingsDate {
            get {
                return ResourceManager.GetString("SerialNumberVersionFirmwareWriteSettingsDate", resourceCulture);
            }
        }
        
        public static string DisparitySelectedIedAndConnected {
            get {
                return ResourceManager.GetString("DisparitySelectedIedAndConnected", resourceCulture);
            }
        }
        
        public static string StepOf {
            get {
                return ResourceManager.GetString("StepOf", resourceCulture);
            }
        }
        
        public static string Board {
            get {
                return ResourceManager.GetString("Board", resourceCulture);
            }
        }
        
        public static string SynhIec101BroadcastPropertyDescription {
            get {
                return ResourceManager.GetString("SynhIec101BroadcastPropertyDescription", resourceCulture);
            }
        }
        
        public static string SynhIec101BroadcastPropertyFullDescription {
            get {
                return ResourceManager.GetString("SynhIec101BroadcastPropertyFullDescription", resourceCulture);
            }
        }
        
        public static string algorithm {
            get {
                return ResourceManager.GetString("algorithm", resourceCulture);
            }
        }
        
        public static string algorithmsShort {
            get {
                return ResourceManager.GetString("algorithmsShort", resourceCulture);
            }
        }
        
        public static string Inactivity {
            get {
                return ResourceManager.GetString("Inactivity", resourceCulture);
            }
        }
        
        public static string ChannelParameterAddressOrCommandTu {
            get {
                return ResourceManager.GetString("ChannelParameterAddressOrCommandTu", resourceCulture);
            }
        }
        
        public static string TuWaitRingModemPropertyDescription {
            get {
                return ResourceManager.GetString("TuWaitRingModemPropertyDescription", resourceCulture);
            }
        }
        
        public static string DeltaAbsolutPropertyDescription {
            get {
                return ResourceManager.GetString("DeltaAbsolutPropertyDescription", resourceCulture);
            }
        }
        
        public static string IedParameterDoubleError {
            get {
                return ResourceManager.GetString("IedParameterDoubleError", resourceCulture);
            }
        }
        
        public static string AddressEqualToTheAddress {
            get {
                return ResourceManager.GetString("AddressEqualToTheAddress", resourceCulture);
            }
        }
        
        public static string AddressExceedTheMaximumSetForTheChannel {
            get {
                return ResourceManager.GetString("AddressExceedTheMaximumSetForTheChannel", resourceCulture);
            }
        }
        
        public static string ChannelInterfaceEqualToTheChannelInterface {
            get {
                return ResourceManager.GetString("ChannelInterfaceEqualToTheChannelInterface", resourceCulture);
            }
        }
        
        public static string VmError_ChannelAdressing_AddressRtu2 {
            get {
                return ResourceManager.GetString("VmError_ChannelAdressing_AddressRtu2", resourceCulture);
            }
        }
        
        public static string CommandFailed {
            get {
                return ResourceManager.GetString("CommandFailed", resourceCulture);
            }
        }
        
        public static string WriteSettingsParseErrorFailed {
            get {
                return ResourceManager.GetString("WriteSettingsParseErrorFailed", resourceCulture);
            }
        }
        
        public static string UsbGtModuleSettings {
            get {
                return ResourceManager.GetString("UsbGtModuleSettings", resourceCulture);
            }
        }
        
        public static string algorithmWithComma {
            get {
                return ResourceManager.GetString("algorithmWithComma", resourceCulture);
            }
        }
        
        public static string SaveSettingsErrorAttention {
            get {
                return ResourceManager.GetString("SaveSettingsErrorAttention", resourceCulture);
            }
        }
        
        public static string SaveSettingsError {
            get {
                return ResourceManager.GetString("SaveSettingsError", resourceCulture);
            }
        }
        
        public static string SaveSettingsAreYouSure {
            get {
                return ResourceManager.GetString("SaveSettingsAreYouSure", resourceCulture);
            }
        }
        
        public static string AreYouSure {
            get {
                return ResourceManager.GetString("AreYouSure", resourceCulture);
            }
        }
        
        public static string StartTemporaryThroughModeSuccess {
            get {
                return ResourceManager.GetString("StartTemporaryThroughModeSuccess", resourceCulture);
            }
        }
        
        public static string StartPermanentThroughModeSuccess {
            get {
                return ResourceManager.GetString("StartPermanentThroughModeSuccess", resourceCulture);
            }
        }
        
        public static string TimeNextCommandPropertyDescription {
            get {
                return ResourceManager.GetString("TimeNextCommandPropertyDescription", resourceCulture);
            }
        }
        
        public static string SocketNextStatePropertyFullDescription {
            get {
                return ResourceManager.GetString("SocketNextStatePropertyFullDescription", resourceCulture);
            }
        }
        
        public static string M_ME_Description {
            get {
                return ResourceManager.GetString("M_ME_Description", resourceCulture);
            }
        }
        
        public static string M_ME_ShortDesciption {
            get {
                return ResourceManager.GetString("M_ME_ShortDesciption", resourceCulture);
            }
        }
        
        public static string M_ME_LongDesciption {
            get {
                return ResourceManager.GetString("M_ME_LongDesciption", resourceCulture);
            }
        }
        
        public static string M_ME_FloatDesciption {
            get {
                return ResourceManager.GetString("M_ME_FloatDesciption", resourceCulture);
            }
        }
        
        public static string M_IT_Description {
            get {
                return ResourceManager.GetString("M_IT_Description", resourceCulture);
            }
        }
        
        public static string ModbusTuTypePropertyDescription {
            get {
                return ResourceManager.GetString("ModbusTuTypePropertyDescription", resourceCulture);
            }
        }
        
        public static string ChannelThroughAddressingPropertyDescription {
            get {
                return ResourceManager.GetString("ChannelThroughAddressingPropertyDescription", resourceCulture);
            }
        }
        
        public static string PollChannelIec104 {
            get {
                return ResourceManager.GetString("PollChannelIec104", resourceCulture);
            }
        }
        
        public static string OptimizeShort {
            get {
                return ResourceManager.GetString("OptimizeShort", resourceCulture);
            }
        }
        
        public static string ModemDirectGsmTo486With0503PropertyDescription {
            get {
                return ResourceManager.GetString("ModemDirectGsmTo486With0503PropertyDescription", resourceCulture);
            }
        }
        
        public static string SinglePointInformation {
            get {
                return ResourceManager.GetString("SinglePointInformation", resourceCulture);
            }
        }
        
        public static string PortThroughModePropertyFullDescription {
            get {
                return ResourceManager.GetString("PortThroughModePropertyFullDescription", resourceCulture);
            }
        }
        
        public static string Enable {
            get {
                return ResourceManager.GetString("Enable", resourceCulture);
            }
        }
        
        public static string GostIec104 {
            get {
                return ResourceManager.GetString("GostIec104", resourceCulture);
            }
        }
        
        public static string ThisIedDoesNotSupportReports {
            get {
                return ResourceManager.GetString("ThisIedDoesNotSupportReports", resourceCulture);
            }
        }
        
        public static string DoublePointInformation {
            get {
                return ResourceManager.GetString("DoublePointInformation", resourceCulture);
            }
        }
        
        public static string DetailedSettingsPollEachIed {
            get {
                return ResourceManager.GetString("DetailedSettingsPollEachIed", resourceCulture);
            }
        }
        
        public static string DiagnosticsCommandSuccess {
            get {
                return ResourceManager.GetString("DiagnosticsCommandSuccess", resourceCulture);
            }
        }
        
        public static string Input {
            get {
                return ResourceManager.GetString("Input", resourceCulture);
            }
        }
        
        public static string DiscreteInput {
            get {
                return ResourceManager.GetString("DiscreteInput", resourceCulture);
            }
        }
        
        public static string DiscreteInformationBitstring32 {
            get {
                return ResourceManager.GetString("DiscreteInformationBitstring32", resourceCulture);
            }
        }
        
        public static string ChannelParametersAddressingFullDescription {
            get {
                return ResourceManager.GetString("ChannelParametersAddressingFullDescription", resourceCulture);
            }
        }
        
        public static string requestShort {
            get {
                return ResourceManager.GetString("requestShort", resourceCulture);
            }
        }
        
        public static string DpsDpcParameterIndexInDatSet {
            get {
                return ResourceManager.GetString("DpsDpcParameterIndexInDatSet", resourceCulture);
            }
        }
        
        public static string SpsSpcParameterIndexInDatSet {
            get {
                return ResourceManager.GetString("SpsSpcParameterIndexInDatSet", resourceCulture);
            }
        }
        
        public static string QParameterIndexInDatSet {
            get {
                return ResourceManager.GetString("QParameterIndexInDatSet", resourceCulture);
            }
        }
        
        public static string TParameterIndexInDatSet {
            get {
                return ResourceManager.GetString("TParameterIndexInDatSet", resourceCulture);
            }
        }
        
        public static string FQTParametersIndexInDatSet {
            get {
                return ResourceManager.GetString("FQTParametersIndexInDatSet", resourceCulture);
            }
        }
        
        public static string IQTParametersIndexInDatSet {
            get {
                return ResourceManager.GetString("IQTParametersIndexInDatSet", resourceCulture);
            }
        }
        
        public static string StValQTParametersIndexInDatSet {
            get {
                return ResourceManager.GetString("StValQTParametersIndexInDatSet", resourceCulture);
            }
        }
        
        public static string ParametersIndexInDatSet {
            get {
                return ResourceManager.GetString("ParametersIndexInDatSet", resourceCulture);
            }
        }
        
        public static string InitializationLogSuccess {
            get {
                return ResourceManager.GetString("InitializationLogSuccess", resourceCulture);
            }
        }
        
        public static string BroadcastSynchronizeIec101IntervalsInMinutes {
            get {
                return ResourceManager.GetString("BroadcastSynchronizeIec101IntervalsInMinutes", resourceCulture);
            }
        }
        
        public static string StepPositionInformation {
            get {
                return ResourceManager.GetString("StepPositionInformation", resourceCulture);
            }
        }
        
        public static string SynhTimeWithoutSatellitePropertyFullDescription {
            get {
                return ResourceManager.GetString("SynhTimeWithoutSatellitePropertyFullDescription", resourceCulture);
            }
        }
        
        public static string CopyIedInformation {
            get {
                return ResourceManager.GetString("CopyIedInformation", resourceCulture);
            }
        }
        
        public static string TuOrionRtz {
            get {
                return ResourceManager.GetString("TuOrionRtz", resourceCulture);
            }
        }
        
        public static string DeviceFarDeviceMaskOrPropertyFullDescription {
            get {
                return ResourceManager.GetString("DeviceFarDeviceMaskOrPropertyFullDescription", resourceCulture);
            }
        }
        
        public static string parameterShort {
            get {
                return ResourceManager.GetString("parameterShort", resourceCulture);
            }
        }
        
        public static string PortBaudratePropertyDescription {
            get {
                return ResourceManager.GetString("PortBaudratePropertyDescription", resourceCulture);
            }
        }
        
        public static string ModemBaudrateGsmPropertyDescription {
            get {
                return ResourceManager.GetString("ModemBaudrateGsmPropertyDescription", resourceCulture);
            }
        }
        
        public static string ModemTcpRetransmissionTimeoutDescription {
            get {
                return ResourceManager.GetString("ModemTcpRetransmissionTimeoutDescription", resourceCulture);
            }
        }
        
        public static string RingState {
            get {
                return ResourceManager.GetString("RingState", resourceCulture);
            }
        }
        
        public static string shiftWithUntMin {
            get {
                return ResourceManager.GetString("shiftWithUntMin", resourceCulture);
            }
        }
        
        public static string DeltaRelativePropertyDescription {
            get {
                return ResourceManager.GetString("DeltaRelativePropertyDescription", resourceCulture);
            }
        }
        
        public static string ChannelSelectAdrOutTablePropertyDescription {
            get {
                return ResourceManager.GetString("ChannelSelectAdrOutTablePropertyDescription", resourceCulture);
            }
        }
        
        public static string DevicePasswordEncodingAsciiPropertyFullDescription {
            get {
                return ResourceManager.GetString("DevicePasswordEncodingAsciiPropertyFullDescription", resourceCulture);
            }
        }
        
        public static string ItIsAllowedToUseOnlyTheAttributesThatHaveOneConstructor {
            get {
                return ResourceManager.GetString("ItIsAllowedToUseOnlyTheAttributesThatHaveOneConstructor", resourceCulture);
            }
        }
        
        public static string SelectedNextPageIndexValueOutOfRange {
            get {
                return ResourceManager.GetString("SelectedNextPageIndexValueOutOfRange", resourceCulture);
            }
        }
        
        public static string ControlsArrayCanNotBeEmpty {
            get {
                return ResourceManager.GetString("ControlsArrayCanNotBeEmpty", resourceCulture);
            }
        }
        
        public static string SequencesArrayCanNotBeEmpty {
            get {
                return ResourceManager.GetString("SequencesArrayCanNotBeEmpty", resourceCulture);
            }
        }
        
        public static string ModemDefaultCommand {
            get {
                return ResourceManager.GetString("ModemDefaultCommand", resourceCulture);
            }
        }
        
        public static string ApertureInParentheses {
            get {
                return ResourceManager.GetString("ApertureInParentheses", resourceCulture);
            }
        }
        
        public static string ApertureWithUnitPersentInParentheses {
            get {
                return ResourceManager.GetString("ApertureWithUnitPersentInParentheses", resourceCulture);
            }
        }
        
        public static string WriteSettingsWithDifferentSerialNumberAttention {
            get {
                return ResourceManager.GetString("WriteSettingsWithDifferentSerialNumberAttention", resourceCulture);
            }
        }
        
        public static string InvalidParametersAttention {
            get {
                return ResourceManager.GetString("InvalidParametersAttention", resourceCulture);
            }
        }
        
        public static string Notification {
            get {
                return ResourceManager.GetString("Notification", resourceCulture);
            }
        }
        
        public static string MaxPollIedsAttention {
            get {
                return ResourceManager.GetString("MaxPollIedsAttention", resourceCulture);
            }
        }
        
        public static string MaxTiCountAttention {
            get {
                return ResourceManager.GetString("MaxTiCountAttention", resourceCulture);
            }
        }
        
        public static string MaxTsCountAttention {
            get {
                return ResourceManager.GetString("MaxTsCountAttention", resourceCulture);
            }
        }
        
        public static string MaxTsStatusCountAttention {
            get {
                return ResourceManager.GetString("MaxTsStatusCountAttention", resourceCulture);
            }
        }
        
        public static string MaxTuCountAttention {
            get {
                return ResourceManager.GetString("MaxTuCountAttention", resourceCulture);
            }
        }
        
        public static string Bitstring32 {
            get {
                return ResourceManager.GetString("Bitstring32", resourceCulture);
            }
        }
        
        public static string TheStringMustBeginWithAColonCharacter {
            get {
                return ResourceManager.GetString("TheStringMustBeginWithAColonCharacter", resourceCulture);
            }
        }
        
        public static string Matching {
            get {
                return ResourceManager.GetString("Matching", resourceCulture);
            }
        }
        
        public static string Reserving {
            get {
                return ResourceManager.GetString("Reserving", resourceCulture);
            }
        }
        
        public static string Allow {
            get {
                return ResourceManager.GetString("Allow", resourceCulture);
            }
        }
        
        public static string CheckAddressing {
            get {
                return ResourceManager.GetString("CheckAddressing", resourceCulture);
            }
        }
    }
}
