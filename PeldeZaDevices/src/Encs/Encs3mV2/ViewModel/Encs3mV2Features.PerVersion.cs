using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    /// <summary>
    /// The rest of the feature rules: the lists of Encs3mV2Features.Lists read out per version, the
    /// device factory, and the availability of settings. A setting is available from the settings
    /// version whose parser first carries it (V2 versions for every device, V3 versions only for
    /// the Encs3mV3 device ids).
    /// </summary>
    public static partial class Encs3mV2Features
    {
        #region Versions

        /// <summary>
        /// At-least test on (microprogram, subversion, firmware), compared firmware first.
        /// </summary>
        public static bool IsVersionNewer(DeviceVersion version, uint ver_microprogramms, uint subver_microprogramms, uint ver_proshivka)
        {
            if (version.ver_proshivka > ver_proshivka)
                return true;
            if (version.ver_proshivka == ver_proshivka)
            {
                if (version.ver_microprogramms > ver_microprogramms)
                    return true;
                if (version.ver_microprogramms == ver_microprogramms && version.subver_microprogramms >= subver_microprogramms)
                    return true;
            }
            return false;
        }

        private static bool IsV3(Encs3mV2ViewModel viewModel)
        {
            return DevicesHelper.IsEncs3mV3Id(viewModel.deviceInformation.deviceId);
        }

        /// <summary>
        /// A setting of the V2 chain: from this settings version on.
        /// </summary>
        private static bool Since(Encs3mV2ViewModel viewModel, Encs3mV2Version version)
        {
            return (int)viewModel.deviceInformation.settingsVersion.ver_proshivka >= (int)version;
        }

        /// <summary>
        /// A setting of the V3 chain: an Encs3mV3 device from this settings version on.
        /// </summary>
        private static bool SinceV3(Encs3mV2ViewModel viewModel, Encs3mV2Version version)
        {
            return IsV3(viewModel) && Since(viewModel, version);
        }

        private static Visibility ToVisibility(bool visible)
        {
            return visible ? Visibility.Visible : Visibility.Collapsed;
        }

        #endregion

        #region Polled devices

        public static List<PollingDeviceDescriptor> GetListPollingDevices(Encs3mV2ViewModel viewModel)
        {
            var version = viewModel.SettingsVersion;
            if (IsV3(viewModel))
            {
                int maxType = Encs3mV3Constants.max_support_type(version);
                return ListPollingDevices_V3.Where(d => d.TypeIndex <= maxType).ToList();
            }
            int maxTypeV2 = Encs3mV2Constants.max_support_type(version);
            return ListPollingDevices_V2.Where(d => d.TypeIndex <= maxTypeV2).ToList();
        }

        /// <summary>
        /// The device class of a type; a type without a class of its own is polled as IEC 101.
        /// </summary>
        public static Device CreateDevice(TypePollingDeviceEnum type, Encs3mV2ViewModel viewModel)
        {
            switch (type)
            {
                case TypePollingDeviceEnum.Iec101Ied: return new Iec101Device(viewModel);
                case TypePollingDeviceEnum.Ipc3: return new Ipc3Device(viewModel);
                case TypePollingDeviceEnum.Ipc17: return new Ipc17Device(viewModel);
                case TypePollingDeviceEnum.Ms1202: return new Ms1202Device(viewModel);
                case TypePollingDeviceEnum.Mercury: return new MercuryDevice(viewModel);
                case TypePollingDeviceEnum.Set: return new SetDevice(viewModel);
                case TypePollingDeviceEnum.Aet: return new AetDevice(viewModel, AetModel.AET400);
                case TypePollingDeviceEnum.Ms1220: return new Ms1220Device(viewModel);
                case TypePollingDeviceEnum.Ms1218: return new Ms1218Device(viewModel);
                case TypePollingDeviceEnum.Ms1210: return new Ms1210Device(viewModel);
                case TypePollingDeviceEnum.Ms1201: return new Ms1201Device(viewModel);
                case TypePollingDeviceEnum.Enip: return new EnipDevice(viewModel);
                case TypePollingDeviceEnum.Enmv: return new EnmvDevice(viewModel);
                case TypePollingDeviceEnum.ModbusIed: return new ModbusDevice(viewModel);
                case TypePollingDeviceEnum.A1800: return new A1800Device(viewModel);
                case TypePollingDeviceEnum.Avr: return new AvrDevice(viewModel);
                case TypePollingDeviceEnum.Goose: return new GooseDevice(viewModel);
                case TypePollingDeviceEnum.Bzp0203: return new Bzp0203Device(viewModel);
                case TypePollingDeviceEnum.Bzp01: return new Bzp01Device(viewModel);
                case TypePollingDeviceEnum.AbbEkip: return new AbbEkipDevice(viewModel, AbbEkipModel.EMAX2);
                case TypePollingDeviceEnum.GrandElectro: return new GranElectroDevice(viewModel);
                case TypePollingDeviceEnum.Iec103Ied: return new Iec103Device(viewModel);
                case TypePollingDeviceEnum.Sirius: return new SiriusDevice(viewModel);
                case TypePollingDeviceEnum.Bmrz: return new BmrzDevice(viewModel);
                case TypePollingDeviceEnum.SumInternal: return new SumInternalDevice(viewModel);
                case TypePollingDeviceEnum.Ce6850m: return new Ce6850mDevice(viewModel);
                case TypePollingDeviceEnum.TCH54:
                case TypePollingDeviceEnum.T54: return new T54Device(viewModel);
                case TypePollingDeviceEnum.Orion_PT3_3: return new OrionDevice(viewModel);
                case TypePollingDeviceEnum.Mercury20X: return new Mercury20XDevice(viewModel);
                case TypePollingDeviceEnum.Iec61850: return new Iec61850Device(viewModel);
                case TypePollingDeviceEnum.Altey: return new AlteyDevice(viewModel);
                case TypePollingDeviceEnum.LogicDO: return new LogicDODevice(viewModel);
                case TypePollingDeviceEnum.SyredorDevice: return new SyredorDevice(viewModel);
                case TypePollingDeviceEnum.Micom: return new MicomDevice(viewModel);
                case TypePollingDeviceEnum.KeyDO: return new KeyDODevice(viewModel);
                case TypePollingDeviceEnum.Ce30x: return new Ce30xDevice(viewModel);
                case TypePollingDeviceEnum.Snmp: return new SnmpDevice(viewModel);
                case TypePollingDeviceEnum.ModbusNew: return new ModbusNewDevice(viewModel);
                case TypePollingDeviceEnum.SpaBus: return new SpaBusDevice(viewModel);
                case TypePollingDeviceEnum.SnaiderNSX: return new SnaiderNsxDevice(viewModel);
                case TypePollingDeviceEnum.Spodes: return new SpodesDevice(viewModel);
                case TypePollingDeviceEnum.Mirtek: return new MirtekDevice(viewModel);
                case TypePollingDeviceEnum.Set3: return new Set3Device(viewModel);
                case TypePollingDeviceEnum.Dnp3: return new Dnp3Device(viewModel);
                default: return new Iec101Device(viewModel);
            }
        }

        /// <summary>
        /// A TU of a device: a pair of ON/OFF commands from version 15 on, a single command before.
        /// </summary>
        public static ParameterAddress DeviceCreateParameterTu(Encs3mV2ViewModel viewModel, string name, Device device)
        {
            if (DeviceParameterTuIsDouble(viewModel))
            {
                return new ParameterAddressTuDouble(name, device, viewModel);
            }
            return new ParameterAddressTu(name, null, null, device, viewModel);
        }

        public static bool DeviceParameterTuIsDouble(Encs3mV2ViewModel viewModel)
        {
            return Since(viewModel, Encs3mV2Version.V15);
        }

        #endregion

        #region Ports

        public static List<EnumDescriptor> GetListEthernetPort(Encs3mV2ViewModel viewModel)
        {
            return ListEthernetPort.ToList();
        }

        public static List<EnumDescriptor> GetListTcpEthernetPort(Encs3mV2ViewModel viewModel)
        {
            return ListTcpPort.ToList();
        }

        /// <summary>
        /// The serial ports the device has (as many as its UARTs).
        /// </summary>
        private static List<EnumDescriptor> GetListUartPort(Encs3mV2ViewModel viewModel)
        {
            int count = viewModel.AsyncPorts?.ListAsyncPorts.Count ?? 0;
            return ListUartPort.Take(count).ToList();
        }

        /// <summary>
        /// The interfaces a device can be polled through: none, then by protocol the GOOSE ports,
        /// the serial ports, the UDP ports (IEC 101) and the TCP sockets. A reserve device takes
        /// the ports of the device it backs up.
        /// </summary>
        public static List<EnumDescriptor> GetListDeviceInterfacePort(Encs3mV2ViewModel viewModel, Device device)
        {
            var descriptor = new List<EnumDescriptor>(ListEmptyPort);
            if (device.IsReserving && device.ReserveDevice != null)
            {
                device = device.ReserveDevice;
            }
            switch (device.Protocol)
            {
                case TypePollingProtocolEnum.None:
                    return descriptor;
                case TypePollingProtocolEnum.GOOSE:
                    descriptor.AddRange(ListGoosePort);
                    return descriptor;
                case TypePollingProtocolEnum.IEC61850:
                case TypePollingProtocolEnum.SNMP:
                case TypePollingProtocolEnum.IEC104:
                    descriptor.AddRange(ListTcpPort);
                    return descriptor;
            }
            descriptor.AddRange(GetListUartPort(viewModel));
            if (device.Protocol == TypePollingProtocolEnum.IEC101)
            {
                descriptor.AddRange(ListUdpPort);
            }
            if (device.IsTcpAvailable)
            {
                descriptor.AddRange(ListTcpPort);
            }
            return descriptor;
        }

        /// <summary>
        /// A TCP socket port (the device is polled over Ethernet).
        /// </summary>
        public static bool DeviceIsEthernetPort(Encs3mV2ViewModel viewModel, EnumDescriptor port)
        {
            return port.EnumIndex == 0 && ListTcpPort.Any(p => p.Index == port.Index);
        }

        /// <summary>
        /// The interfaces of a channel: the Ethernet ports, then the serial ports.
        /// </summary>
        public static List<EnumDescriptor> GetListChannelInterfacePort(Encs3mV2ViewModel viewModel)
        {
            var descriptor = new List<EnumDescriptor>(ListEthernetPort);
            descriptor.AddRange(GetListUartPort(viewModel));
            return descriptor;
        }

        public static List<EnumDescriptor> GetListChannelInterface(Encs3mV2ViewModel viewModel)
        {
            return ListChannelInterface.ToList();
        }

        /// <summary>
        /// The protocols of a channel; the masters and MMS came with the V3 layout.
        /// </summary>
        public static List<EnumDescriptor> GetListChannelProtocol(Encs3mV2ViewModel viewModel)
        {
            if (SinceV3(viewModel, Encs3mV2Version.V17))
            {
                return ListChannelProtocol.ToList();
            }
            return ListChannelProtocol.Where(p => p.Index <= 2).ToList();
        }

        /// <summary>
        /// The common settings column of the channels (link address, ASDU lengths).
        /// </summary>
        public static bool ChannelCommonSettingsAvailabilityHeader(Encs3mV2ViewModel viewModel)
        {
            return true;
        }

        /// <summary>
        /// Common settings belong to the IEC 101/104 protocols (index 0 on either interface).
        /// </summary>
        public static bool ChannelCommonSettingsAvailability(Encs3mV2ViewModel viewModel, EnumDescriptor protocol)
        {
            return protocol != null && protocol.Index == 0;
        }

        public static bool VirtualUarts_IsSupport(Encs3mV2ViewModel viewModel)
        {
            return SinceV3(viewModel, Encs3mV2Version.V32);
        }

        #endregion

        #region Groups and frames

        public static List<EnumDescriptor> GetListGroupTypes()
        {
            return ListGroupTypes.ToList();
        }

        /// <summary>
        /// The group type of a stored descriptor: its type code, with use_2bit_TC choosing between
        /// single and double TS.
        /// </summary>
        public static EnumDescriptor GetGroupType(Encs3mV2ViewModel viewModel, TGroup_descriptor group)
        {
            var descriptors = ListGroupTypes.Where(d => d.Index == group.type).ToList();
            if (descriptors.Count == 0)
            {
                return ListGroupTypes.First();
            }
            if (group.type == 0)
            {
                return descriptors.First(d => d.EnumIndex == (group.use_2bit_TC != 0 ? 1 : 0));
            }
            return descriptors.First();
        }

        public static EnumDescriptor GetGroupTitType(Encs3mV2ViewModel viewModel, TGroup_descriptor group)
        {
            if (group.float_ != 0)
            {
                return ListGroupTitTypes.First(t => t.EnumIndex == 2);
            }
            return ListGroupTitTypes.FirstOrDefault(t => t.Index == group.type) ?? ListGroupTitTypes.First();
        }

        /// <summary>
        /// The type code a group of this type is stored with.
        /// </summary>
        public static byte GetGroupTypeIndex(GroupTypeEnum type)
        {
            var descriptor = ListGroupTypes.FirstOrDefault(d => d.EnumIndex == (byte)type);
            return (byte)(descriptor?.Index ?? 0);
        }

        public static List<KadrTypeDescriptor> GetListKadrTypes()
        {
            return ListKadrTypes.ToList();
        }

        /// <summary>
        /// The frame type of a stored code (1, 3 … 37); an unknown code gives the first.
        /// </summary>
        public static KadrTypeDescriptor GetKadrType(byte type)
        {
            return ListKadrTypes.FirstOrDefault(k => k.ShortDescription == type) ?? ListKadrTypes.First();
        }

        public static List<EnumDescriptor> GetListParameterType()
        {
            return ListParameterTypeAll.Concat(ListParameterType).ToList();
        }

        #endregion

        #region Addressing

        public static List<string> GetListAddressTable(Encs3mV2ViewModel viewModel)
        {
            return ListAddressTable.ToList();
        }

        /// <summary>
        /// The second RTU address table came with version 13.
        /// </summary>
        public static Visibility ListAddressTableVisibility(Encs3mV2ViewModel viewModel)
        {
            return ToVisibility(Since(viewModel, Encs3mV2Version.V13));
        }

        public static List<string> GetListAddressType(Encs3mV2ViewModel viewModel)
        {
            return ListAddressType.ToList();
        }

        /// <summary>
        /// The address type (general or Modbus four-byte) applies to the first table only.
        /// </summary>
        public static Visibility ListAddressTypeVisibility(Encs3mV2ViewModel viewModel, ChannelsAdressing adressing)
        {
            return ToVisibility(Since(viewModel, Encs3mV2Version.V13) && adressing.CurrentAddressTable == 0);
        }

        public static bool ListAddressTableAvailabilityForDevice(Encs3mV2ViewModel viewModel)
        {
            return Since(viewModel, Encs3mV2Version.V13);
        }

        public static bool ParameterSpSettingsAvailable(Encs3mV2ViewModel viewModel)
        {
            return Since(viewModel, Encs3mV2Version.V14);
        }

        #endregion

        #region GOOSE subscriber

        public static EnumDescriptor GetGooseSubscriberIdExternalParameter(byte id)
        {
            return ListGooseSubscriberIdExternalParameters.FirstOrDefault(p => p.EnumIndex == id) ?? ListGooseSubscriberIdExternalParameters.First();
        }

        /// <summary>
        /// Discrete inputs: value/quality/time, SPS/SPC, DPS/DPC.
        /// </summary>
        public static List<EnumDescriptor> GetListGooseSubscriberIdExternalDI()
        {
            return ListGooseSubscriberIdExternalParameters.Where(p => p.EnumIndex <= 2).ToList();
        }

        /// <summary>
        /// Analogue inputs: f/q/t and i/q/t.
        /// </summary>
        public static List<EnumDescriptor> GetListGooseSubscriberIdExternalAI()
        {
            return ListGooseSubscriberIdExternalParameters.Where(p => p.EnumIndex >= 3).ToList();
        }

        public static Visibility GooseSubscriberAiVisibility(Encs3mV2ViewModel viewModel)
        {
            return ToVisibility(SinceV3(viewModel, Encs3mV2Version.V17));
        }

        public static Visibility DeviceGooseSubscriberCheckTestVisibility(Encs3mV2ViewModel viewModel)
        {
            return ToVisibility(Since(viewModel, Encs3mV2Version.V10));
        }

        public static Visibility DeviceGooseSubscriberCheckTimeVisibility(Encs3mV2ViewModel viewModel)
        {
            return ToVisibility(Since(viewModel, Encs3mV2Version.V10));
        }

        public static bool Device_GooseSubscriber_DstAddressMacIsFull(Encs3mV2ViewModel viewModel)
        {
            return SinceV3(viewModel, Encs3mV2Version.V17);
        }

        #endregion

        #region Device settings

        public static Visibility A1800SynchModeVisibility(Encs3mV2ViewModel viewModel)
        {
            return ToVisibility(Since(viewModel, Encs3mV2Version.V04));
        }

        public static bool AvrAvailabilityForDevice(Encs3mV2ViewModel viewModel)
        {
            return !IsV3(viewModel);
        }

        public static bool DeviceDisableTsOprosaAvailability(Encs3mV2ViewModel viewModel)
        {
            return true;
        }

        public static Visibility DeviceStartAdrTuVisibility(Encs3mV2ViewModel viewModel)
        {
            return Visibility.Visible;
        }

        public static Visibility DeviceIpVisibility(Encs3mV2ViewModel viewModel, Device device)
        {
            return ToVisibility(device.IsEthernetPort);
        }

        public static Visibility FreqTwoSignAfterDotVisibility(Encs3mV2ViewModel viewModel, Device device)
        {
            return ToVisibility(SinceV3(viewModel, Encs3mV2Version.V17));
        }

        public static bool Iec101DeviceIsHasGroups(Encs3mV2ViewModel viewModel)
        {
            return true;
        }

        public static bool Device_Iec101_ModeIsSupport(Encs3mV2ViewModel viewModel)
        {
            return SinceV3(viewModel, Encs3mV2Version.V28);
        }

        public static bool Device_Iec101_DisableGiIsSupport(Encs3mV2ViewModel viewModel)
        {
            return SinceV3(viewModel, Encs3mV2Version.V28);
        }

        public static bool Device_Iec101_UserProcessResetIsSupport(Encs3mV2ViewModel viewModel)
        {
            return SinceV3(viewModel, Encs3mV2Version.V28);
        }

        public static List<byte> DeviceIec103_AsduTi_GetListAsduId(Encs3mV2ViewModel viewModel)
        {
            if (Since(viewModel, Encs3mV2Version.V13))
            {
                return new List<byte> { 0x03, 0x04, 0x09 };
            }
            return new List<byte> { 0x03, 0x09 };
        }

        public static bool Device_Bzp_Synchrohization_IsSupportSettings(Encs3mV2ViewModel viewModel)
        {
            return SinceV3(viewModel, Encs3mV2Version.V17);
        }

        public static bool Device_Dnp3_IsSupportSettings(Encs3mV2ViewModel viewModel)
        {
            return SinceV3(viewModel, Encs3mV2Version.V31);
        }

        public static bool Device_Spodes_CurrentAndVoltageSinglePhase_IsSupport(Encs3mV2ViewModel viewModel)
        {
            return SinceV3(viewModel, Encs3mV2Version.V29);
        }

        public static bool Device_MercuryDevice_TimeParameterAvailabilityForDevice(Encs3mV2ViewModel viewModel)
        {
            return SinceV3(viewModel, Encs3mV2Version.V17);
        }

        public static bool Device_SetDevice_TimeParameterAvailabilityForDevice(Encs3mV2ViewModel viewModel)
        {
            return SinceV3(viewModel, Encs3mV2Version.V17);
        }

        public static bool DeviceMercuryDeviceCosAvailabilityForDevice(Encs3mV2ViewModel viewModel)
        {
            return SinceV3(viewModel, Encs3mV2Version.V24);
        }

        public static bool DeviceMercuryDeviceSAvailabilityForDevice(Encs3mV2ViewModel viewModel)
        {
            return SinceV3(viewModel, Encs3mV2Version.V24);
        }

        public static bool DeviceSetDeviceCosAvailabilityForDevice(Encs3mV2ViewModel viewModel)
        {
            return SinceV3(viewModel, Encs3mV2Version.V24);
        }

        public static bool DeviceSetDeviceSAvailabilityForDevice(Encs3mV2ViewModel viewModel)
        {
            return SinceV3(viewModel, Encs3mV2Version.V24);
        }

        public static bool DeviceSetDeviceULineAvailabilityForDevice(Encs3mV2ViewModel viewModel)
        {
            return SinceV3(viewModel, Encs3mV2Version.V24);
        }

        public static int Device_Mms_ReportsMaxCount(Encs3mV2ViewModel viewModel)
        {
            return Encs3mV3Constants.IEC61850_MAX_Clients(viewModel.SettingsVersion);
        }

        #endregion

        #region Summation devices

        public static bool Device_SumInternal_DI_IsSupportDouble(Encs3mV2ViewModel viewModel)
        {
            return SinceV3(viewModel, Encs3mV2Version.V28);
        }

        public static bool Device_SumInternal_DI_IsSupportDoubleDi(Encs3mV2ViewModel viewModel)
        {
            return SinceV3(viewModel, Encs3mV2Version.V28);
        }

        public static bool Device_SumInternal_DI_IsSupportRsTrigger(Encs3mV2ViewModel viewModel)
        {
            return SinceV3(viewModel, Encs3mV2Version.V28);
        }

        public static bool Device_SumInternal_DI_IsSupportTimeReleaseInput(Encs3mV2ViewModel viewModel)
        {
            return SinceV3(viewModel, Encs3mV2Version.V28);
        }

        public static bool DeviceSumInternal_DI_IsSupportTimeOperation(Encs3mV2ViewModel viewModel)
        {
            return SinceV3(viewModel, Encs3mV2Version.V28);
        }

        public static bool Device_SumInternal_OperationTypeIsAvailable(Encs3mV2ViewModel viewModel)
        {
            return SinceV3(viewModel, Encs3mV2Version.V31);
        }

        public static bool Device_SumInternalCoefficientBAvailability(Encs3mV2ViewModel viewModel)
        {
            return SinceV3(viewModel, Encs3mV2Version.V23);
        }

        #endregion

        #region Modbus

        public static Visibility ModbusDeviceNumTuVisibility(Encs3mV2ViewModel viewModel)
        {
            return Visibility.Visible;
        }

        public static Visibility ModbusDeviceStartAdrTuVisibility(Encs3mV2ViewModel viewModel)
        {
            return Visibility.Visible;
        }

        public static Visibility ModbusDeviceTuSettingsVisibility(Encs3mV2ViewModel viewModel)
        {
            return ToVisibility(Since(viewModel, Encs3mV2Version.V04));
        }

        public static Visibility ModbusDeviceSpSettingsVisibility(Encs3mV2ViewModel viewModel)
        {
            return ToVisibility(ParameterSpSettingsAvailable(viewModel));
        }

        public static Visibility ModbusSendCommandTsVisibility(Encs3mV2ViewModel viewModel)
        {
            return Visibility.Visible;
        }

        /// <summary>
        /// Register commands for TS (holding and input registers) came with V3 version 28.
        /// </summary>
        public static List<string> GetModbusDeviceSendCommandTsList(Encs3mV2ViewModel viewModel)
        {
            var list = new List<string> { Localization.ModbusCommandReadCoilStatus, Localization.ModbusCommandReadDiscreteInputs };
            if (SinceV3(viewModel, Encs3mV2Version.V28))
            {
                list.Add(Localization.ModbusCommandReadHoldingRegisters);
                list.Add(Localization.ModbusCommandReadInputRegisters);
            }
            return list;
        }

        /// <summary>
        /// The TS command is in bits 1 (and 2 with register commands) of the settings byte.
        /// </summary>
        public static byte GetModbusDeviceSendCommandTs(Encs3mV2ViewModel viewModel, byte settings)
        {
            int mask = SinceV3(viewModel, Encs3mV2Version.V28) ? 3 : 1;
            return (byte)((settings >> 1) & mask);
        }

        public static void SetModbusDeviceSendCommandTs(Encs3mV2ViewModel viewModel, ref byte settings, byte value)
        {
            int mask = SinceV3(viewModel, Encs3mV2Version.V28) ? 3 : 1;
            settings = (byte)((settings & ~(mask << 1)) | ((value & mask) << 1));
        }

        public static Visibility ModbusDoubleRegisterTiVisibility(Encs3mV2ViewModel viewModel)
        {
            return ToVisibility(SinceV3(viewModel, Encs3mV2Version.V28));
        }

        public static bool ModbusDeviceRegisterOrderTiAvailabilityForDevice(Encs3mV2ViewModel viewModel)
        {
            return Since(viewModel, Encs3mV2Version.V13);
        }

        public static bool ModbusDoubleRegisterOrderTiAvailabilityForDevice(Encs3mV2ViewModel viewModel)
        {
            return SinceV3(viewModel, Encs3mV2Version.V28);
        }

        public static List<EnumDescriptor> ModbusDeviceRegisterOrderTi_GetList(Encs3mV2ViewModel viewModel)
        {
            return ModbusDeviceRegisterOrderTiList.ToList();
        }

        public static List<EnumDescriptor> ModbusDeviceDoubleRegisterOrderTi_GetList(Encs3mV2ViewModel viewModel)
        {
            return ModbusDeviceDoubleRegisterOrderTiList.ToList();
        }

        /// <summary>
        /// The register order is in bits 4-5 of the settings byte, as the entry's Index.
        /// </summary>
        public static EnumDescriptor ModbusDeviceRegisterOrderTi_GetValue(Encs3mV2ViewModel viewModel, byte settings)
        {
            int order = (settings >> 4) & 3;
            return ModbusDeviceRegisterOrderTiList.FirstOrDefault(d => d.Index == order) ?? ModbusDeviceRegisterOrderTiList.First();
        }

        public static EnumDescriptor ModbusDeviceDoubleRegisterOrderTi_GetValue(Encs3mV2ViewModel viewModel, byte settings)
        {
            int order = (settings >> 4) & 3;
            return ModbusDeviceDoubleRegisterOrderTiList.FirstOrDefault(d => d.Index == order) ?? ModbusDeviceDoubleRegisterOrderTiList.First();
        }

        public static byte ModbusDeviceRegisterOrderTi_SetValue(Encs3mV2ViewModel viewModel, byte settings, EnumDescriptor value)
        {
            return (byte)((settings & 0xCF) | ((value.Index & 3) << 4));
        }

        public static byte ModbusDeviceDoubleRegisterOrderTi_SetValue(Encs3mV2ViewModel viewModel, byte settings, EnumDescriptor value)
        {
            return (byte)((settings & 0xCF) | ((value.Index & 3) << 4));
        }

        public static bool Device_Modbus_ProtocolTypeIsSupport(Encs3mV2ViewModel viewModel, ModbusDevice device)
        {
            return SinceV3(viewModel, Encs3mV2Version.V25);
        }

        public static bool Device_ModbusNew_ProtocolTypeIsSupport(Encs3mV2ViewModel viewModel, ModbusNewDevice device)
        {
            return SinceV3(viewModel, Encs3mV2Version.V26);
        }

        #endregion

        #region Network

        public static int NetWork_Lan_MaxCount(Encs3mV2ViewModel viewModel)
        {
            return 2;
        }

        public static int NetWork_Lan_Count(Encs3mV2ViewModel viewModel)
        {
            return viewModel.NetWorkLans?.ListNetWorkLans.Count ?? NetWork_Lan_MaxCount(viewModel);
        }

        public static Visibility NetWorkLanSubnetVisibility(Encs3mV2ViewModel viewModel)
        {
            return ToVisibility(Since(viewModel, Encs3mV2Version.V03));
        }

        public static Visibility NetWorkLanGatewayVisibility(Encs3mV2ViewModel viewModel)
        {
            return ToVisibility(Since(viewModel, Encs3mV2Version.V03));
        }

        public static Visibility NetworkRoutingVisibility(Encs3mV2ViewModel viewModel)
        {
            return ToVisibility(Since(viewModel, Encs3mV2Version.V03));
        }

        public static Visibility NtpSettingsVisibility(Encs3mV2ViewModel viewModel)
        {
            return Visibility.Visible;
        }

        public static bool NetWork_IsLanModeAvailable(Encs3mV2ViewModel viewModel)
        {
            return SinceV3(viewModel, Encs3mV2Version.V24);
        }

        public static bool NetWork_IsRstpAvailable(Encs3mV2ViewModel viewModel)
        {
            return SinceV3(viewModel, Encs3mV2Version.V24);
        }

        public static bool NetWork_RstpSettings_IsSupport(Encs3mV2ViewModel viewModel)
        {
            return SinceV3(viewModel, Encs3mV2Version.V24);
        }

        public static bool NetWork_IsPtpAvailable(Encs3mV2ViewModel viewModel)
        {
            return SinceV3(viewModel, Encs3mV2Version.V24);
        }

        /// <summary>
        /// The redundancy a LAN can take part in, by position: none, RSTP, PRP.
        /// </summary>
        public static List<string> NetWork_Reserving_List(Encs3mV2ViewModel viewModel)
        {
            return new List<string> { "-", "RSTP", "PRP" };
        }

        public static byte NetWork_RstpEnable_Value(Encs3mV2ViewModel viewModel, int lan)
        {
            return 1;
        }

        public static byte NetWork_PrpEnable_Value(Encs3mV2ViewModel viewModel, int lan)
        {
            return 2;
        }

        public static bool NetWork_IsRstpEnable(Encs3mV2ViewModel viewModel)
        {
            return viewModel.NetWorkLans?.ListNetWorkLans.Any(l => l.Reserving == NetWork_RstpEnable_Value(viewModel, 0)) ?? false;
        }

        public static bool NetWork_IsPrpEnable(Encs3mV2ViewModel viewModel)
        {
            return viewModel.NetWorkLans?.ListNetWorkLans.Any(l => l.Reserving == NetWork_PrpEnable_Value(viewModel, 0)) ?? false;
        }

        public static bool NetWork_Nat_IsSupport(Encs3mV2ViewModel viewModel)
        {
            return SinceV3(viewModel, Encs3mV2Version.V25);
        }

        public static bool NetWork_UdpSnmp_IsSupport(Encs3mV2ViewModel viewModel)
        {
            return SinceV3(viewModel, Encs3mV2Version.V29);
        }

        public static bool NetWork_Reserving_IsAvailable(Encs3mV2ViewModel viewModel)
        {
            return Since(viewModel, Encs3mV2Version.V16);
        }

        public static bool MainReservingAvailability(Encs3mV2ViewModel viewModel)
        {
            return Since(viewModel, Encs3mV2Version.V03);
        }

        public static bool EnableSlaveReservingSettingAvailability(Encs3mV2ViewModel viewModel)
        {
            return Since(viewModel, Encs3mV2Version.V16);
        }

        public static bool Redundancy_HoldOverTimeoutAvailable(Encs3mV2ViewModel viewModel)
        {
            return SinceV3(viewModel, Encs3mV2Version.V25);
        }

        /// <summary>
        /// Seconds per stored step of the hold-over timeout.
        /// </summary>
        public static byte Redundancy_HoldOverTimeout_GetScale(Encs3mV2ViewModel viewModel)
        {
            return 1;
        }

        public static bool Synchronization_HoldoverIsSupport(Encs3mV2ViewModel viewModel)
        {
            return SinceV3(viewModel, Encs3mV2Version.V32);
        }

        #endregion

        #region IEC 61850

        /// <summary>
        /// IEC 61850 runs on the Encs3mV3 devices.
        /// </summary>
        public static bool Iec61850_IsSupport(uint deviceId)
        {
            return DevicesHelper.IsEncs3mV3Id(deviceId);
        }

        #endregion
    }
}
