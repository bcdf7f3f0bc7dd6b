/*
 * Holds the fixed lookup tables of Encs3mV2Features: polling-device kinds, group and frame types,
 * port and channel choices, protocols, parameter kinds, sets, Modbus register orders and editions.
 * Each table is a private static list built by a field initializer when the type initializes, so
 * texts from Localization and OEM are read once at that point and kept in the descriptors. Only
 * other parts of the partial class can reach these fields. Most tables hold EnumDescriptor entries
 * with three numbers and two texts. In several tables the three numbers differ, so a search must
 * use the same number that produced the stored value.
 */
using PeldeZa.Properties;
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
	public static partial class Encs3mV2Features
	{
		/// <summary>
		/// Polling-device list whose name carries the V2 suffix. The first argument is a device
		/// code, not the position in the list, so entries can be reordered without changing any
		/// code. Codes must stay unique within the list. Here SyredorDevice uses 27, which
		/// ListPollingDevices_V3 gives to TCH54, so a code can only be resolved against the list it
		/// came from.
		/// </summary>
		private static List<PollingDeviceDescriptor> ListPollingDevices_V2 = new List<PollingDeviceDescriptor>
		{
			new PollingDeviceDescriptor(0, TypePollingDeviceEnum.Iec101Ied, "IEC101/IEC104"),
			new PollingDeviceDescriptor(21, TypePollingDeviceEnum.Iec103Ied, "IEC103"),
			new PollingDeviceDescriptor(13, TypePollingDeviceEnum.ModbusIed, "Modbus"),
			new PollingDeviceDescriptor(16, TypePollingDeviceEnum.Goose, "IEC61850 GOOSE"),
			new PollingDeviceDescriptor(4, TypePollingDeviceEnum.Mercury, Localization.Mercury230),
			new PollingDeviceDescriptor(30, TypePollingDeviceEnum.Mercury20X, Localization.Mercury20X),
			new PollingDeviceDescriptor(5, TypePollingDeviceEnum.Set, Localization.Set4Tm03),
			new PollingDeviceDescriptor(14, TypePollingDeviceEnum.A1800, "A1800"),
			new PollingDeviceDescriptor(20, TypePollingDeviceEnum.GrandElectro, "CC-301"),
			new PollingDeviceDescriptor(22, TypePollingDeviceEnum.Sirius, Localization.SiriusDevice),
			new PollingDeviceDescriptor(18, TypePollingDeviceEnum.Bzp01, Localization.Bzp01),
			new PollingDeviceDescriptor(17, TypePollingDeviceEnum.Bzp0203, Localization.Bzp02_03),
			new PollingDeviceDescriptor(23, TypePollingDeviceEnum.Sepam, Localization.SEPAM),
			new PollingDeviceDescriptor(24, TypePollingDeviceEnum.Bmrz, Localization.BMRZ),
			new PollingDeviceDescriptor(27, TypePollingDeviceEnum.SyredorDevice, Localization.SYREDOR),
			new PollingDeviceDescriptor(19, TypePollingDeviceEnum.AbbEkip, "ABB Emax/Tmax"),
			new PollingDeviceDescriptor(6, TypePollingDeviceEnum.Aet, Localization.Aet),
			new PollingDeviceDescriptor(11, TypePollingDeviceEnum.Enip, OEM.Enip2 + " (FT3)"),
			new PollingDeviceDescriptor(12, TypePollingDeviceEnum.Enmv, OEM.Enmv1 + " (FT3)"),
			new PollingDeviceDescriptor(1, TypePollingDeviceEnum.Ipc3, Localization.Pc6806_03),
			new PollingDeviceDescriptor(2, TypePollingDeviceEnum.Ipc17, Localization.Pc6806_07),
			new PollingDeviceDescriptor(10, TypePollingDeviceEnum.Ms1201, Localization.Ms1201),
			new PollingDeviceDescriptor(3, TypePollingDeviceEnum.Ms1202, Localization.Ms1202),
			new PollingDeviceDescriptor(9, TypePollingDeviceEnum.Ms1210, Localization.Ms1210),
			new PollingDeviceDescriptor(8, TypePollingDeviceEnum.Ms1218, Localization.Ms1218),
			new PollingDeviceDescriptor(7, TypePollingDeviceEnum.Ms1220, Localization.Ms1220),
			new PollingDeviceDescriptor(25, TypePollingDeviceEnum.SumInternal, Localization.SumInternal),
			new PollingDeviceDescriptor(26, TypePollingDeviceEnum.Ce6850m, Localization.CE850M_Device)
		};
		/// <summary>
		/// Polling-device list whose name carries the V3 suffix. It reuses most codes from
		/// ListPollingDevices_V2 and adds new ones. SyredorDevice moves from 27 to 34 because 27 is
		/// taken by TCH54 here. ModbusIed keeps code 13 under a legacy label, and ModbusNew (39)
		/// takes the plain "Modbus" label. Set (5) and Set3 (44) both stay selectable.
		/// </summary>
		private static List<PollingDeviceDescriptor> ListPollingDevices_V3 = new List<PollingDeviceDescriptor>
		{
			new PollingDeviceDescriptor(0, TypePollingDeviceEnum.Iec101Ied, "IEC101/IEC104"),
			new PollingDeviceDescriptor(21, TypePollingDeviceEnum.Iec103Ied, "IEC103"),
			new PollingDeviceDescriptor(13, TypePollingDeviceEnum.ModbusIed, Localization.ModbusLegacyDevice),
			new PollingDeviceDescriptor(39, TypePollingDeviceEnum.ModbusNew, "Modbus"),
			new PollingDeviceDescriptor(16, TypePollingDeviceEnum.Goose, "IEC61850 GOOSE"),
			new PollingDeviceDescriptor(4, TypePollingDeviceEnum.Mercury, Localization.Mercury230),
			new PollingDeviceDescriptor(30, TypePollingDeviceEnum.Mercury20X, Localization.Mercury20X),
			new PollingDeviceDescriptor(44, TypePollingDeviceEnum.Set3, "СЭТ-4ТМ.03"),
			new PollingDeviceDescriptor(5, TypePollingDeviceEnum.Set, Localization.Set4Tm03),
			new PollingDeviceDescriptor(14, TypePollingDeviceEnum.A1800, "A1800"),
			new PollingDeviceDescriptor(20, TypePollingDeviceEnum.GrandElectro, "CC-301"),
			new PollingDeviceDescriptor(22, TypePollingDeviceEnum.Sirius, Localization.SiriusDevice),
			new PollingDeviceDescriptor(18, TypePollingDeviceEnum.Bzp01, Localization.Bzp01),
			new PollingDeviceDescriptor(17, TypePollingDeviceEnum.Bzp0203, Localization.Bzp02_03),
			new PollingDeviceDescriptor(23, TypePollingDeviceEnum.Sepam, Localization.SEPAM),
			new PollingDeviceDescriptor(24, TypePollingDeviceEnum.Bmrz, Localization.BMRZ),
			new PollingDeviceDescriptor(34, TypePollingDeviceEnum.SyredorDevice, Localization.SYREDOR),
			new PollingDeviceDescriptor(19, TypePollingDeviceEnum.AbbEkip, "ABB Emax/Tmax"),
			new PollingDeviceDescriptor(6, TypePollingDeviceEnum.Aet, Localization.Aet),
			new PollingDeviceDescriptor(11, TypePollingDeviceEnum.Enip, OEM.Enip2 + " (FT3)"),
			new PollingDeviceDescriptor(12, TypePollingDeviceEnum.Enmv, OEM.Enmv1 + " (FT3)"),
			new PollingDeviceDescriptor(1, TypePollingDeviceEnum.Ipc3, Localization.Pc6806_03),
			new PollingDeviceDescriptor(2, TypePollingDeviceEnum.Ipc17, Localization.Pc6806_07),
			new PollingDeviceDescriptor(10, TypePollingDeviceEnum.Ms1201, Localization.Ms1201),
			new PollingDeviceDescriptor(3, TypePollingDeviceEnum.Ms1202, Localization.Ms1202),
			new PollingDeviceDescriptor(9, TypePollingDeviceEnum.Ms1210, Localization.Ms1210),
			new PollingDeviceDescriptor(8, TypePollingDeviceEnum.Ms1218, Localization.Ms1218),
			new PollingDeviceDescriptor(7, TypePollingDeviceEnum.Ms1220, Localization.Ms1220),
			new PollingDeviceDescriptor(25, TypePollingDeviceEnum.SumInternal, Localization.SumInternal),
			new PollingDeviceDescriptor(26, TypePollingDeviceEnum.Ce6850m, Localization.CE850M_Device),
			new PollingDeviceDescriptor(27, TypePollingDeviceEnum.TCH54, Localization.Device_TCH54),
			new PollingDeviceDescriptor(28, TypePollingDeviceEnum.T54, Localization.Device_T54),
			new PollingDeviceDescriptor(29, TypePollingDeviceEnum.Orion_PT3_3, Localization.Device_Orion_RTZ),
			new PollingDeviceDescriptor(31, TypePollingDeviceEnum.Iec61850, "IEC61850 MMS"),
			new PollingDeviceDescriptor(32, TypePollingDeviceEnum.Altey, Localization.Device_Altey),
			new PollingDeviceDescriptor(33, TypePollingDeviceEnum.LogicDO, Localization.Device_AutoDO),
			new PollingDeviceDescriptor(35, TypePollingDeviceEnum.Micom, "Micom P231"),
			new PollingDeviceDescriptor(36, TypePollingDeviceEnum.KeyDO, Localization.Device_KeyDO),
			new PollingDeviceDescriptor(37, TypePollingDeviceEnum.Ce30x, "CE30x"),
			new PollingDeviceDescriptor(38, TypePollingDeviceEnum.Snmp, "SNMP"),
			new PollingDeviceDescriptor(40, TypePollingDeviceEnum.SpaBus, "SPA-Bus"),
			new PollingDeviceDescriptor(41, TypePollingDeviceEnum.SnaiderNSX, "SE NSX"),
			new PollingDeviceDescriptor(42, TypePollingDeviceEnum.Spodes, "СПОДЭС"),
			new PollingDeviceDescriptor(43, TypePollingDeviceEnum.Mirtek, Localization.Device_Mirtek),
			new PollingDeviceDescriptor(45, TypePollingDeviceEnum.Dnp3, "DNP3")
		};
		/// <summary>
		/// Group kinds with the short name first and the long description second. The first and
		/// third numbers both run 0 to 5 in list order. The middle number repeats: 0 for M_SP and
		/// M_DP, and 3 for M_IT and M_BO. A search on the middle number therefore returns the first
		/// match, for example M_SP for 0.
		/// </summary>
		private static List<EnumDescriptor> ListGroupTypes = new List<EnumDescriptor>
		{
			new EnumDescriptor(0, 0, 0, Localization.M_SP, Localization.SinglePointInformation),
			new EnumDescriptor(1, 0, 1, Localization.M_DP, Localization.DoublePointInformation),
			new EnumDescriptor(2, 1, 2, Localization.M_ST, Localization.StepPositionInformation),
			new EnumDescriptor(3, 2, 3, Localization.M_ME, Localization.M_ME_Description),
			new EnumDescriptor(4, 3, 4, Localization.M_IT, Localization.M_IT_Description),
			new EnumDescriptor(5, 3, 5, Localization.M_BO, Localization.DiscreteInformationBitstring32)
		};
		/// <summary>
		/// Three numeric formats with fixed English short names. The first and third numbers are 0,
		/// 1 and 2, while the middle number is 2 for short and 3 for both long and float. A search
		/// on the middle number 3 stops at long and never reaches float.
		/// </summary>
		private static List<EnumDescriptor> ListGroupTitTypes = new List<EnumDescriptor>
		{
			new EnumDescriptor(0, 2, 0, "short", Localization.M_ME_ShortDesciption),
			new EnumDescriptor(1, 3, 1, "long", Localization.M_ME_LongDesciption),
			new EnumDescriptor(2, 3, 2, "float", Localization.M_ME_FloatDesciption)
		};
		/// <summary>
		/// Each frame type carries its group and the IEC 60870-5-104 type identification, which
		/// equals the number in the enum name. Types 1 to 15 are the plain forms, and 30 to 37 are
		/// the same kinds with a CP56Time2a time tag, each in the same group as its plain form (30
		/// with 1, 37 with 15). Sixteen types fall into six groups. Types 9, 11, 13, 34, 35 and 36
		/// all map to ScalableSumm, so going from a group back to a frame type is not one-to-one.
		/// </summary>
		private static List<KadrTypeDescriptor> ListKadrTypes = new List<KadrTypeDescriptor>
		{
			new KadrTypeDescriptor(KadrTypeEnum.Kadr1, GroupTypeEnum.Ts, 1, Localization.Iec104SinglePointInformation),
			new KadrTypeDescriptor(KadrTypeEnum.Kadr3, GroupTypeEnum.DoubleTs, 3, Localization.Iec104DoublePointInformation),
			new KadrTypeDescriptor(KadrTypeEnum.Kadr5, GroupTypeEnum.DiscreteInformation, 5, Localization.Iec104StepPositionInformation),
			new KadrTypeDescriptor(KadrTypeEnum.Kadr7, GroupTypeEnum.Bitstring32, 7, Localization.Iec104BitstringOf32Bit),
			new KadrTypeDescriptor(KadrTypeEnum.Kadr9, GroupTypeEnum.ScalableSumm, 9, Localization.Iec104MeasuredValueNormalizedValue),
			new KadrTypeDescriptor(KadrTypeEnum.Kadr11, GroupTypeEnum.ScalableSumm, 11, Localization.Iec104MeasuredValueScaledValue),
			new KadrTypeDescriptor(KadrTypeEnum.Kadr13, GroupTypeEnum.ScalableSumm, 13, Localization.Iec104MeasuredValueShortFloatingPointValue),
			new KadrTypeDescriptor(KadrTypeEnum.Kadr15, GroupTypeEnum.IntegrSumm, 15, Localization.Iec104IntegratedTotals),
			new KadrTypeDescriptor(KadrTypeEnum.Kadr30, GroupTypeEnum.Ts, 30, Localization.Iec104SinglePointInformationWithTimeTagCP56Time2a),
			new KadrTypeDescriptor(KadrTypeEnum.Kadr31, GroupTypeEnum.DoubleTs, 31, Localization.Iec104DoublePointInformationWithTimeTagCP56Time2a),
			new KadrTypeDescriptor(KadrTypeEnum.Kadr32, GroupTypeEnum.DiscreteInformation, 32, Localization.Iec104StepPositionInformationWithTimeTagCP56Time2a),
			new KadrTypeDescriptor(KadrTypeEnum.Kadr33, GroupTypeEnum.Bitstring32, 33, Localization.Iec104BitstringOf32BitWithTimeTagCP56Time2a),
			new KadrTypeDescriptor(KadrTypeEnum.Kadr34, GroupTypeEnum.ScalableSumm, 34, Localization.Iec104MeasuredValueNormalizedValueWithTimeTagCP56Time2a),
			new KadrTypeDescriptor(KadrTypeEnum.Kadr35, GroupTypeEnum.ScalableSumm, 35, Localization.Iec104MeasuredValueScaledValueWithTimeTagCP56Time2a),
			new KadrTypeDescriptor(KadrTypeEnum.Kadr36, GroupTypeEnum.ScalableSumm, 36, Localization.Iec104MeasuredValueShortFloatingPointValueWithTimeTagCP56Time2a),
			new KadrTypeDescriptor(KadrTypeEnum.Kadr37, GroupTypeEnum.IntegrSumm, 37, Localization.Iec104IntegratedTotalsWithTimeTagCP56Time2a)
		};
		/// <summary>
		/// The two channel interfaces. All three numbers are equal, 0 for TCP/IP and 1 for UART,
		/// and the port lists below carry the same 0 or 1 as their third number.
		/// </summary>
		private static List<EnumDescriptor> ListChannelInterface = new List<EnumDescriptor>
		{
			new EnumDescriptor(0, 0, 0, "TCP/IP", "TCP/IP"),
			new EnumDescriptor(1, 1, 1, "UART", "UART")
		};
		/// <summary>
		/// Single placeholder entry shown as "-". Its third number is 2, which neither interface in
		/// ListChannelInterface uses.
		/// </summary>
		private static List<EnumDescriptor> ListEmptyPort = new List<EnumDescriptor>
		{
			new EnumDescriptor(0, 0, 2, "-", "-")
		};
		/// <summary>
		/// Ethernet ports have first numbers 0, 1 and 4. The missing 2 and 3 are the first numbers
		/// of the UDP entries in ListUdpPort, so 4 stays with the mobile link in both
		/// ListEthernetPort and ListTcpPort.
		/// </summary>
		private static List<EnumDescriptor> ListEthernetPort = new List<EnumDescriptor>
		{
			new EnumDescriptor(0, 0, 0, "LAN-1", "LAN-1"),
			new EnumDescriptor(1, 1, 0, "LAN-2", "LAN-2"),
			new EnumDescriptor(4, 2, 0, "4G/3G/GSM", "4G/3G/GSM")
		};
		/// <summary>
		/// GOOSE ports share the first numbers 0 and 1 with the Ethernet list but have middle
		/// numbers 11 and 12. The same middle numbers also occur in ListUdpPort and ListUartPort,
		/// so a middle number is only meaningful within the list it came from.
		/// </summary>
		private static List<EnumDescriptor> ListGoosePort = new List<EnumDescriptor>
		{
			new EnumDescriptor(0, 11, 0, "LAN-1", "LAN-1"),
			new EnumDescriptor(1, 12, 0, "LAN-2", "LAN-2")
		};
		/// <summary>
		/// TCP variants keep the Ethernet first numbers 0, 1 and 4 and use middle numbers 14, 15
		/// and 16. The TCP suffix in the text is the only thing that tells them apart from
		/// ListEthernetPort entries with the same first number.
		/// </summary>
		private static List<EnumDescriptor> ListTcpPort = new List<EnumDescriptor>
		{
			new EnumDescriptor(0, 14, 0, "LAN-1 (TCP)", "LAN-1 (TCP)"),
			new EnumDescriptor(1, 15, 0, "LAN-2 (TCP)", "LAN-2 (TCP)"),
			new EnumDescriptor(4, 16, 0, "4G/3G/GSM (TCP)", "4G/3G/GSM (TCP)")
		};
		/// <summary>
		/// Sixteen serial and TCP port slots under the UART interface, so the third number is 1 for
		/// every entry. The first number is the list position (0 to 15), and the middle number is
		/// one more. For example RS-232-1 has first 6 and middle 7, and TCP port-6 has first 15 and
		/// middle 16.
		/// </summary>
		private static List<EnumDescriptor> ListUartPort = new List<EnumDescriptor>
		{
			new EnumDescriptor(0, 1, 1, "RS-485-1", "RS-485-1"),
			new EnumDescriptor(1, 2, 1, "RS-485-2", "RS-485-2"),
			new EnumDescriptor(2, 3, 1, "RS-485-3", "RS-485-3"),
			new EnumDescriptor(3, 4, 1, "RS-485-4", "RS-485-4"),
			new EnumDescriptor(4, 5, 1, "RS-485-5", "RS-485-5"),
			new EnumDescriptor(5, 6, 1, "RS-485-6", "RS-485-6"),
			new EnumDescriptor(6, 7, 1, "RS-232-1", "RS-232-1"),
			new EnumDescriptor(7, 8, 1, "RS-232-2", "RS-232-2"),
			new EnumDescriptor(8, 9, 1, "RS-232-3", "RS-232-3"),
			new EnumDescriptor(9, 10, 1, "RS-232-4", "RS-232-4"),
			new EnumDescriptor(10, 11, 1, "TCP port-1", "TCP port-1"),
			new EnumDescriptor(11, 12, 1, "TCP port-2", "TCP port-2"),
			new EnumDescriptor(12, 13, 1, "TCP port-3", "TCP port-3"),
			new EnumDescriptor(13, 14, 1, "TCP port-4", "TCP port-4"),
			new EnumDescriptor(14, 15, 1, "TCP port-5", "TCP port-5"),
			new EnumDescriptor(15, 16, 1, "TCP port-6", "TCP port-6")
		};
		/// <summary>
		/// UDP ports take first numbers 2 and 3, which fill the gap between LAN-2 (1) and the
		/// mobile link (4) in ListEthernetPort. Their middle numbers 11 and 12 match those of
		/// ListGoosePort.
		/// </summary>
		private static List<EnumDescriptor> ListUdpPort = new List<EnumDescriptor>
		{
			new EnumDescriptor(2, 11, 0, "LAN-1 (UDP)", "LAN-1 (UDP)"),
			new EnumDescriptor(3, 12, 0, "LAN-2 (UDP)", "LAN-2 (UDP)")
		};
		/// <summary>
		/// Sixteen channels labelled with the localized word for channel and a two-digit number.
		/// The first number is the position from 0 to 15, the middle number is the first plus 16,
		/// and the label shows the first plus 1. For example Channel-05 has first 4 and middle 20.
		/// The third number is 0 for every entry.
		/// </summary>
		private static List<EnumDescriptor> ListChannelPort = new List<EnumDescriptor>
		{
			new EnumDescriptor(0, 16, 0, $"{Localization.Channel}-01", $"{Localization.Channel}-01"),
			new EnumDescriptor(1, 17, 0, $"{Localization.Channel}-02", $"{Localization.Channel}-02"),
			new EnumDescriptor(2, 18, 0, $"{Localization.Channel}-03", $"{Localization.Channel}-03"),
			new EnumDescriptor(3, 19, 0, $"{Localization.Channel}-04", $"{Localization.Channel}-04"),
			new EnumDescriptor(4, 20, 0, $"{Localization.Channel}-05", $"{Localization.Channel}-05"),
			new EnumDescriptor(5, 21, 0, $"{Localization.Channel}-06", $"{Localization.Channel}-06"),
			new EnumDescriptor(6, 22, 0, $"{Localization.Channel}-07", $"{Localization.Channel}-07"),
			new EnumDescriptor(7, 23, 0, $"{Localization.Channel}-08", $"{Localization.Channel}-08"),
			new EnumDescriptor(8, 24, 0, $"{Localization.Channel}-09", $"{Localization.Channel}-09"),
			new EnumDescriptor(9, 25, 0, $"{Localization.Channel}-10", $"{Localization.Channel}-10"),
			new EnumDescriptor(10, 26, 0, $"{Localization.Channel}-11", $"{Localization.Channel}-11"),
			new EnumDescriptor(11, 27, 0, $"{Localization.Channel}-12", $"{Localization.Channel}-12"),
			new EnumDescriptor(12, 28, 0, $"{Localization.Channel}-13", $"{Localization.Channel}-13"),
			new EnumDescriptor(13, 29, 0, $"{Localization.Channel}-14", $"{Localization.Channel}-14"),
			new EnumDescriptor(14, 30, 0, $"{Localization.Channel}-15", $"{Localization.Channel}-15"),
			new EnumDescriptor(15, 31, 0, $"{Localization.Channel}-16", $"{Localization.Channel}-16")
		};
		/// <summary>
		/// Protocols for both interfaces in one list: the third number is 0 for the six TCP/IP
		/// entries and 1 for IEC101 and Modbus RTU. First numbers repeat across interfaces (0 is
		/// both IEC104 and IEC101), so only the pair of first and third numbers is unique. The
		/// first numbers are also out of order: IEC61850 (MMS) has first 3 but middle 5, while the
		/// two master entries have first 4 and 5 but middle 3 and 4.
		/// </summary>
		private static List<EnumDescriptor> ListChannelProtocol = new List<EnumDescriptor>
		{
			new EnumDescriptor(0, 0, 0, "IEC104", "IEC104"),
			new EnumDescriptor(1, 1, 0, "Modbus TCP", "Modbus TCP"),
			new EnumDescriptor(2, 2, 0, "RS-TCP", Localization.ThroughMode),
			new EnumDescriptor(4, 3, 0, "IEC104 Master", "IEC104 Master"),
			new EnumDescriptor(5, 4, 0, "Modbus TCP Master", "Modbus TCP Master"),
			new EnumDescriptor(3, 5, 0, "IEC61850 (MMS)", "IEC61850 (MMS)"),
			new EnumDescriptor(0, 0, 1, "IEC101", "IEC101"),
			new EnumDescriptor(1, 1, 1, "Modbus RTU", "Modbus RTU")
		};
		/// <summary>
		/// GOOSE subscriber parameter layouts. All three numbers are equal, from 0 to 4 in list
		/// order, so any of them finds the same entry.
		/// </summary>
		private static List<EnumDescriptor> ListGooseSubscriberIdExternalParameters = new List<EnumDescriptor>
		{
			new EnumDescriptor(0, 0, 0, "StVal,q,t", Localization.StValQTParametersIndexInDatSet),
			new EnumDescriptor(1, 1, 1, "SPS/SPC", Localization.SpsSpcParameterIndexInDatSet),
			new EnumDescriptor(2, 2, 2, "DPS/DPC", Localization.DpsDpcParameterIndexInDatSet),
			new EnumDescriptor(3, 3, 3, "f,q,t", Localization.FQTParametersIndexInDatSet),
			new EnumDescriptor(4, 4, 4, "i,q,t", Localization.IQTParametersIndexInDatSet)
		};
		/// <summary>
		/// Single "all parameters" entry. Its first two numbers are 0, the same as Ts in
		/// ListParameterType, but its third number 5 appears in no entry of that list. When the two
		/// lists are joined, only the third number tells this entry apart from Ts.
		/// </summary>
		private static List<EnumDescriptor> ListParameterTypeAll = new List<EnumDescriptor>
		{
			new EnumDescriptor(0, 0, 5, Localization.All, Localization.AllParameters)
		};
		/// <summary>
		/// Parameter kinds whose first and middle numbers follow list order (0 to 4), while the
		/// third number does not. TsState at position 1 has third number 4, and Ti, Tu and SP have
		/// 1, 2 and 3. A search on the third number 4 therefore returns TsState, not SP.
		/// </summary>
		private static List<EnumDescriptor> ListParameterType = new List<EnumDescriptor>
		{
			new EnumDescriptor(0, 0, 0, Localization.Ts, Localization.Telesignal),
			new EnumDescriptor(1, 1, 4, Localization.TsState, Localization.PollTelesignal),
			new EnumDescriptor(2, 2, 1, Localization.Ti, Localization.Measurements),
			new EnumDescriptor(3, 3, 2, Localization.Tu, Localization.Telecontrol),
			new EnumDescriptor(4, 4, 3, "SP", Localization.SetPoint)
		};
		/// <summary>
		/// Two-state switch with equal numbers: 0 shows the disabled text and 1 the enabled text.
		/// </summary>
		private static List<EnumDescriptor> ListAlgoritmBaseSets = new List<EnumDescriptor>
		{
			new EnumDescriptor(0, 0, 0, Localization.Dis, Localization.Disable),
			new EnumDescriptor(1, 1, 1, Localization.En, Localization.Enable)
		};
		/// <summary>
		/// Shares entry 0 (disabled) with ListAlgoritmBaseSets and adds two sets. Here the number
		/// equals the set number shown, so 1 displays Set 1.
		/// </summary>
		private static List<EnumDescriptor> ListAlgoritmSets = new List<EnumDescriptor>
		{
			new EnumDescriptor(0, 0, 0, Localization.Dis, Localization.Disable),
			new EnumDescriptor(1, 1, 1, $"{Localization.Set} 1", $"{Localization.Set} 1"),
			new EnumDescriptor(2, 2, 2, $"{Localization.Set} 2", $"{Localization.Set} 2")
		};
		/// <summary>
		/// Unlike ListAlgoritmSets, there is no disabled entry and numbering starts at 0. Each
		/// value is one below the set shown, so 0 displays Set 1 and 2 displays Set 3.
		/// </summary>
		private static List<EnumDescriptor> ListKadrTypeSets = new List<EnumDescriptor>
		{
			new EnumDescriptor(0, 0, 0, $"{Localization.Set} 1", $"{Localization.Set} 1"),
			new EnumDescriptor(1, 1, 1, $"{Localization.Set} 2", $"{Localization.Set} 2"),
			new EnumDescriptor(2, 2, 2, $"{Localization.Set} 3", $"{Localization.Set} 3")
		};
		/// <summary>
		/// Plain strings with no numeric code, so the list position is the only key: 0 for the
		/// first RTU address and 1 for the second. These texts are fixed English and are not taken
		/// from Localization.
		/// </summary>
		private static List<string> ListAddressTable = new List<string>
		{
			"Address RTU 1",
			"Address RTU 2"
		};
		/// <summary>
		/// Plain localized strings chosen by position, with 0 for general addressing and 1 for the
		/// four-byte Modbus option.
		/// </summary>
		private static List<string> ListAddressType = new List<string>
		{
			Localization.GeneralAddressing,
			Localization.Modbus_FourBytes
		};
		/// <summary>
		/// Byte orders for two-register values. The first number follows list order, while the
		/// middle and third numbers are 0, 2, 1 and 3. So 3-4-1-2 has first 1 but middle 2, and
		/// 2-1-4-3 has first 2 but middle 1. Searching by the wrong number swaps these two orders.
		/// </summary>
		private static List<EnumDescriptor> ModbusDeviceDoubleRegisterOrderTiList = new List<EnumDescriptor>
		{
			new EnumDescriptor(0, 0, 0, "4-3-2-1", "4-3-2-1"),
			new EnumDescriptor(1, 2, 2, "3-4-1-2", "3-4-1-2"),
			new EnumDescriptor(2, 1, 1, "2-1-4-3", "2-1-4-3"),
			new EnumDescriptor(3, 3, 3, "1-2-3-4", "1-2-3-4")
		};
		/// <summary>
		/// Byte orders for one register. The first numbers are 2 and 3 and the others are 0 and 1,
		/// so every first number is two more than the middle and third numbers. Reading 2-1 by its
		/// first number gives 2, and by its middle number gives 0.
		/// </summary>
		private static List<EnumDescriptor> ModbusDeviceRegisterOrderTiList = new List<EnumDescriptor>
		{
			new EnumDescriptor(2, 0, 0, "2-1", "2-1"),
			new EnumDescriptor(3, 1, 1, "1-2", "1-2")
		};
		/// <summary>
		/// Edition choices with a short label and a longer text. All three numbers are equal, 0 for
		/// edition 1 and 1 for edition 2.0.
		/// </summary>
		private static List<EnumDescriptor> EditionsList = new List<EnumDescriptor>
		{
			new EnumDescriptor(0, 0, 0, "1", "edition 1"),
			new EnumDescriptor(1, 1, 1, "2.0", "edition 2.0")
		};

	}
}
