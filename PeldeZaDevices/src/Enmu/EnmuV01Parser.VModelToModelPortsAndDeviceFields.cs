/*
 * Copies settings from the view model into the model structures: two UART configurations, three
 * UDP ports, the common ask time, and per-device heading fields such as port, IEC 101 link tuning,
 * start addresses, parameter counts, password and GOOSE subscription. The list-building methods
 * VModelToModelUarts and VModelToModelUdp always produce a fixed number of entries and fill only
 * those the view model has, leaving the rest default-constructed. Composite methods such as
 * VModelToModelUart, VModelToModelUdpPort and VModelToModelDeviceIec101 first create a fresh
 * sub-object and then call per-field helpers that write into it, so that creation must come first.
 * Every step is virtual, so a subclass can override the handling of a single field without
 * changing the rest.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using PeldeZa.Devices.Enmu.ViewModel;
using PeldeZa.Devices.Enmu.Model;
using System.Net.Sockets;
using System.Diagnostics.CodeAnalysis;

using System.Xml.Serialization;
namespace PeldeZa.Devices.Enmu
{
    public partial class EnmuV01Parser : EnmuParser
    {
        #region Функции преобразования: ViewModel->Model
        #region UART

        /// <summary>
        /// Replaces uart_rom.option with a new option object before the five helpers run, so no
        /// option values from an earlier conversion survive into this one.
        /// </summary>
        public virtual void VModelToModelUart(TXR16L788_config uart_rom, AsyncPort AsyncPort)
        {
            uart_rom.option = new TXR16L788_config_option();

            VModelToModelUartBaudrate(uart_rom, AsyncPort);

            VModelToModelUartParity(uart_rom, AsyncPort);

            VModelToModelUartEnableSendOnSlave(uart_rom, AsyncPort);

            VModelToModelUartRs485Delay(uart_rom, AsyncPort);

            VModelToModelUartRxTrg(uart_rom, AsyncPort);
        }

        /// <summary>
        /// Always produces exactly two UART entries, whatever the number of async ports: with one
        /// port, entry 0 is converted and entry 1 stays a default TXR16L788_config; ports beyond
        /// the second are ignored.
        /// </summary>
        public virtual void VModelToModelUarts()
        {
            _model.uart_roms = new List<TXR16L788_config>();

            for (int i = 0; i < 2; i++)
            {
                _model.uart_roms.Add(new TXR16L788_config());
                if (i < _viewModel.AsyncPorts.ListAsyncPorts.Count)
                {
                    VModelToModelUart(_model.uart_roms[i], _viewModel.AsyncPorts.ListAsyncPorts[i]);
                }
            }
        }
        #endregion

        #region Порты Ethernet для соединения с МЭК 870-5-101
        /// <summary>
        /// The model always gets its own new MAC_adr instead of sharing the view model's object,
        /// and only the string is copied.
        /// </summary>
        public virtual void VModelToModelUdpPortMac(TPORT_udp udp, UdpPort udpPort)
        {
            udp.MAC_broadcast = new MAC_adr();
            // A missing broadcast MAC on the view-model port is replaced there by an empty
            // MAC_adr, so the copy below never reads through null; this changes the view model as
            // a side effect.
            if (udpPort.MAC_broadcast == null) { udpPort.MAC_broadcast = new MAC_adr(); }
            udp.MAC_broadcast.MACstring = udpPort.MAC_broadcast.MACstring;
        }

        public virtual void VModelToModelUdpPortVlan(TPORT_udp udp, UdpPort udpPort)
        {
            udp.use_vlan = Convert.ToByte(udpPort.UseVlan);
            udp.VLAN = udpPort.Vlan;
        }

        public virtual void VModelToModelUdpPortIp(TPORT_udp udp, UdpPort udpPort)
        {
            udp.IP_broadcast = new IpAddress2();
            // Same null guard as for the MAC: an absent view-model IP is created in place before
            // its string is copied into the model's fresh IpAddress2.
            if (udpPort.IP_broadcast == null) { udpPort.IP_broadcast = new IpAddress2(); }
            udp.IP_broadcast.IPstring = udpPort.IP_broadcast.IPstring;
        }

        public virtual void VModelToModelUdpPortPortOpros(TPORT_udp udp, UdpPort udpPort)
        {
            udp.udp_remote_port_opros = udpPort.RemotePort;
            udp.udp_local_port_opros = udpPort.LocalPort;
        }

        public virtual void VModelToModelUdpPortSynh(TPORT_udp udp, UdpPort udpPort)
        {
            udp.send_synh_on_port = Convert.ToByte(udpPort.Synhronization);
        }

        public virtual void VModelToModelUdpPortTuning(TPORT_udp udp, UdpPort udpPort)
        {
            // A new Ttuning replaces any previous one. Convert.ToByte throws OverflowException
            // instead of wrapping when a length lies outside 0..255.
            udp.tuning = new Ttuning();
            udp.tuning.Len_of_chanel_adress = Convert.ToByte(udpPort.LenChannelAddress);
            udp.tuning.Len_of_ASDU_adress = Convert.ToByte(udpPort.LenAsduAddress);
            udp.tuning.Len_of_COT = Convert.ToByte(udpPort.LenCOT);
            udp.tuning.Len_of_element_adress = Convert.ToByte(udpPort.LenElementAddress);
        }

        /// <summary>
        /// Fills the VLAN, polling ports and tuning of one UDP port; the MAC, IP and
        /// synchronization helpers are separate steps.
        /// </summary>
        public virtual void VModelToModelUdpPort(TPORT_udp udp, UdpPort udpPort)
        {
            VModelToModelUdpPortVlan(udp, udpPort);

            VModelToModelUdpPortPortOpros(udp, udpPort);

            VModelToModelUdpPortTuning(udp, udpPort);
        }

        /// <summary>
        /// Always produces exactly three UDP entries; for example, with two view-model ports
        /// entries 0 and 1 are filled and entry 2 stays a default TPORT_udp.
        /// </summary>
        public virtual void VModelToModelUdp()
        {
            _model.Port_udp = new List<TPORT_udp>();
            for (int i = 0; i < 3; i++)
            {
                _model.Port_udp.Add(new TPORT_udp());
                var udp = _model.Port_udp[i];

                //Если данный порт есть в Модели, то его заполняем
                if (i < _viewModel.UdpPorts.ListUdpPorts.Count)
                {
                    var udpPort = _viewModel.UdpPorts.ListUdpPorts[i];
                    VModelToModelUdpPort(udp, udpPort);
                }
            }
        }
        #endregion

        #region Общее

        public virtual void VModelToModelCommonAskTime()
        {
            _model.common_ask_time = _viewModel.Common.CommonAskTime;
        }
        #endregion

        #region Описание объектов

        /// <summary>
        /// SumInternal, InternalDevice and InternalDIDevice get the fixed port 6 without a list
        /// lookup; every other type is resolved through the interface port list built for the
        /// device.
        /// </summary>
        public virtual void VModelToModelDevicePort(Theading_device heading_device, Device device)
        {
            if (device.Type == TypePollingDeviceEnum.SumInternal)
            {
                heading_device.port.Port = 6;
                return;
            }

            if (device.Type == TypePollingDeviceEnum.InternalDevice || device.Type == TypePollingDeviceEnum.InternalDIDevice)
            {
                heading_device.port.Port = 6;
                return;
            }

            // Общий случай: получаем список интерфейсных портов и находим индекс порта устройства
            var list = EnmuFeatures.GetListDeviceInterfacePort(_viewModel, device);
            // IndexOf relies on the port type's equality and returns -1 when device.Port is not in
            // the list.
            int selectedIndex = list.IndexOf(device.Port);

            // Устанавливаем порт или 0, если порт не найден в списке
            heading_device.port.Port = (byte)(selectedIndex >= 0 ? list[selectedIndex].Index : 0);
        }


        public virtual void VModelToModelDeviceTimeoutAfterReceive(Theading_device heading_device, Device device)
        {
            heading_device.port.timeout_after_receive = device.TimeoutAfterReceiveModel;
        }

        public virtual void VModelToModelDeviceDisablePoll(Theading_device heading_device, Device device)
        {
            heading_device.port.disable_opros = Convert.ToByte(device.DisablePoll);
        }

        public virtual void VModelToModelDeviceEnable101(Theading_device heading_device, Device device)
        {
            heading_device.port.enable101 = Convert.ToByte(device.Enable101);
        }

        /// <summary>
        /// First throws InvalidOperationException when the polling device list has no entry of this
        /// type; if several match, the first one's TypeIndex is used.
        /// </summary>
        public virtual void VModelToModelDeviceType(Theading_device heading_device, Device device)
        {
            var listTypes = EnmuFeatures.GetListPollingDevices(_viewModel);
            heading_device.type_device = listTypes.Where(x => x.Type == device.Type).First().TypeIndex;
        }

        public virtual void VModelToModelDeviceSynch(Theading_device heading_device, Device device)
        {
            // The flag is inverted: EnableSynch true writes disable_synh 0, and false writes 1.
            heading_device.port.disable_synh = Convert.ToByte(!device.EnableSynch);
        }

        public virtual void VModelToModelDeviceFarDeviceMaskOr(Theading_device heading_device, Device device)
        {
            heading_device.port.far_device_mask_OR = Convert.ToByte(device.FarDeviceMaskOr);
        }

        public virtual void VModelToModelDeviceDisableTsOprosa(Theading_device heading_device, Device device)
        {
            // Sepam and Bmrz devices always get 1 here, whatever DisableTsOprosa holds.
            if (device.Type == TypePollingDeviceEnum.Sepam ||
                device.Type == TypePollingDeviceEnum.Bmrz)
            {
                heading_device.port.TC_opr_disable = 1;
            }
            else
                heading_device.port.TC_opr_disable = Convert.ToByte(device.DisableTsOprosa);
        }

        public virtual void VModelToModelDeviceDescription(Theading_device heading_device, Device device)
        {
            heading_device.Description = device.Description;
        }

        public virtual void VModelToModelDeviceIec101Address(Theading_device heading_device, Device device)
        {
            heading_device.link_tuning.address_device = device.DeviceAddress;
        }

        public virtual void VModelToModelDeviceIec101AsduAddress(Theading_device heading_device, Device device)
        {
            // Only IEC 101 and IEC 103 IED types carry their own ASDU address; all other types get
            // 0.
            if (device.Type == TypePollingDeviceEnum.Iec101Ied || device.Type == TypePollingDeviceEnum.Iec103Ied)
            {
                heading_device.link_tuning.ASDU_address = device.AsduAddress;
            }
            else
            {
                heading_device.link_tuning.ASDU_address = 0;
            }
        }

        /// <summary>
        /// For a TCP port all four lengths are forced to 1 and the view-model values are ignored.
        /// Otherwise each length is narrowed with Convert.ToByte, which throws if it is outside
        /// 0..255, and then widened to UInt16.
        /// </summary>
        public virtual void VModelToModelDeviceIec101LengthTuning(Theading_device heading_device, Device device)
        {
            heading_device.link_tuning.tuning = new Ttuning();
            heading_device.link_tuning.tuning.Len_of_chanel_adress = (UInt16)(!device.IsTcpPort ? Convert.ToByte(device.LenChannelAddress) : 1);
            heading_device.link_tuning.tuning.Len_of_ASDU_adress = (UInt16)(!device.IsTcpPort ? Convert.ToByte(device.LenAsduAddress) : 1);
            heading_device.link_tuning.tuning.Len_of_COT = (UInt16)(!device.IsTcpPort ? Convert.ToByte(device.LenCOT) : 1);
            heading_device.link_tuning.tuning.Len_of_element_adress = (UInt16)(!device.IsTcpPort ? Convert.ToByte(device.LenElementAddress) : 1);
        }

        public virtual void VModelToModelDeviceIec101(Theading_device heading_device, Device device)
        {
            // The three setters below dereference link_tuning, so it has to be created before they
            // run; any earlier link tuning is replaced.
            heading_device.link_tuning = new Tlink_tuning();
            VModelToModelDeviceIec101Address(heading_device, device);

            VModelToModelDeviceIec101AsduAddress(heading_device, device);

            VModelToModelDeviceIec101LengthTuning(heading_device, device);
        }

        public virtual void VModelToModelDeviceReserve(Theading_device heading_device, Device device, Device mainDevice)
        {
            if (device.ReserveDevice != null && _viewModel.Devices.ListDevices.IndexOf(device.ReserveDevice) >= 0)
                mainDevice = device.ReserveDevice;
        }

        public virtual void VModelToModelDeviceStartAdrTs(Theading_device heading_device, Device device, Device mainDevice)
        {
            // Start addresses come from mainDevice, not from device; the device argument is not
            // read by these setters.
            heading_device.TC_start_adr = mainDevice.StartAdrTs;
        }

        public virtual void VModelToModelDeviceStartAdrTsOprosa(Theading_device heading_device, Device device, Device mainDevice)
        {
            heading_device.TCoprosa_start_adr = mainDevice.StartAdrTsOprosa;
        }

        public virtual void VModelToModelDeviceStartAdrTi(Theading_device heading_device, Device device, Device mainDevice)
        {
            heading_device.TI_start_adr = mainDevice.StartAdrTi;
        }

        public virtual void VModelToModelDeviceStartAdrTu(Theading_device heading_device, Device device, Device mainDevice)
        {
            heading_device.TU_start_adr = mainDevice.StartAdrTu;
        }

        /// <summary>
        /// Copies the Ts, Ts oprosa and Ti start addresses from mainDevice, in that order.
        /// </summary>
        public virtual void VModelToModelDeviceStartAdrParameters(Theading_device heading_device, Device device, Device mainDevice)
        {
            VModelToModelDeviceStartAdrTs(heading_device, device, mainDevice);

            VModelToModelDeviceStartAdrTsOprosa(heading_device, device, mainDevice);

            VModelToModelDeviceStartAdrTi(heading_device, device, mainDevice);
        }

        /// <summary>
        /// Each count includes only parameters of that type with IsUse set. For example, four Ti
        /// parameters of which three are used give num_TI 3.
        /// </summary>
        public virtual void VModelToModelDeviceNumParameters(Theading_device heading_device, Device device, Device mainDevice)
        {
            // Количество параметров от Ts
            heading_device.num_TC = (UInt16)mainDevice.Parameters.Where(c => c.ParameterType == ParameterTypeEnum.Ts).Where(p => p.IsUse).ToList().Count;

            // Количество параметров от Ts опроса
            var tsOprosaCount = (UInt16)mainDevice.Parameters.Where(c => c.ParameterType == ParameterTypeEnum.TsOprosa).Where(p => p.IsUse).ToList().Count;
            // The used TsOprosa count is stored one lower, so 5 such parameters give 4. An empty
            // list stays 0 instead of wrapping to 65535.
            heading_device.num_TCoprosa = (UInt16)(tsOprosaCount == 0 ? 0 : tsOprosaCount - 1);


            // Количество параметров от Ti
            heading_device.num_TI = (UInt16)mainDevice.Parameters.Where(c => c.ParameterType == ParameterTypeEnum.Ti).Where(p => p.IsUse).ToList().Count;

            // Количество параметров от Tu
            heading_device.num_TU = (UInt16)mainDevice.Parameters.Where(c => c.ParameterType == ParameterTypeEnum.Tu).Where(p => p.IsUse).ToList().Count;
        }

        public virtual void VModelToModelDeviceIP(Theading_device heading_device, Device device)
        {
            // The model gets a new IpAddress2 holding the copied string. Unlike the UDP port
            // helpers, device.IP is dereferenced without a null check.
            heading_device.IP = new IpAddress2();
            heading_device.IP.IPstring = device.IP.IPstring;
        }

        /// <summary>
        /// The password is always rebuilt to exactly eight entries: a three-entry password a, b, c
        /// becomes a, b, c, 0, 0, 0, 0, 0, and entries past the eighth are dropped.
        /// </summary>
        public virtual void VModelToModelDevicePassword(Theading_device heading_device, Device device)
        {
            heading_device.password.Clear();
            for (int i = 0; i < 8; i++)
            {
                if (i < device.Password.Count)
                {
                    heading_device.password.Add(device.Password[i]);
                }
                else
                {
                    heading_device.password.Add(0);
                }
            }
        }

        /// <summary>
        /// Unlike the counts, these lists hold one flag for every Ts and Ti parameter, used or not,
        /// in list order, and they are read from device rather than mainDevice. For example, Ts use
        /// flags true, false, true give select_TC 1, 0, 1, while num_TC would be 2.
        /// </summary>
        public virtual void VModelToModelDeviceParameters(Theading_device heading_device, Device device)
        {
            var parsTs = device.Parameters.Where(c => c.ParameterType == ParameterTypeEnum.Ts).ToList();
            heading_device.select_TC.Clear();
            for (int i = 0; i < parsTs.Count; i++)
            {
                if (parsTs[i].IsUse)
                    heading_device.select_TC.Add(1);
                else
                    heading_device.select_TC.Add(0);
            }
            var parsTi = device.Parameters.Where(c => c.ParameterType == ParameterTypeEnum.Ti).ToList();
            heading_device.select_TI.Clear();
            for (int i = 0; i < parsTi.Count; i++)
            {
                if (parsTi[i].IsUse)
                    heading_device.select_TI.Add(1);
                else
                    heading_device.select_TI.Add(0);
            }

        }

        public virtual void VModelToModelDeviceGooseSubscriber(Theading_device heading_device, GooseDevice Device)
        {
            // A new subscriber object replaces any earlier one, which also drops previously built
            // external parameter lists.
            heading_device.GooseSubscriber = new TGooseSubscriber();
            heading_device.GooseSubscriber.IedName = Device.Ied;
            heading_device.GooseSubscriber.LogicalDevice = Device.Ld;
            heading_device.GooseSubscriber.Name = Device.GoCBName;
            heading_device.GooseSubscriber.DataSet = Device.DataSet;
            heading_device.GooseSubscriber.GooseId = Device.GoID;
            heading_device.GooseSubscriber.ConfRev = Device.ConfRev;
            heading_device.GooseSubscriber.DstAddress = new TDstAddress();
            // BitConverter reads MAC bytes 4 and 5 in the machine's byte order, so on
            // little-endian hardware bytes 0x01, 0x02 give 0x0201. The MAC must have at least six
            // bytes, otherwise ArgumentException is thrown.
            heading_device.GooseSubscriber.DstAddress.Addr = BitConverter.ToUInt16(Device.DstAddressAddr.MAC.ToArray(), 4);
            // The low 12 bits hold the VLAN ID and bits 13 to 15 hold the priority, with bit 12
            // left clear. For example, VLAN 100 with priority 4 gives 100 | 32768 = 32868
            // (0x8064). Out-of-range inputs are masked, so VLAN 0x1005 keeps only 0x005.
            heading_device.GooseSubscriber.DstAddress.VLAN = (UInt16)((Device.DstAddressVLAN & 0x0fff) | ((Device.DstAddressPriority & 7) << 13));
            heading_device.GooseSubscriber.DstAddress.APPID = Device.DstAddressAPPID;
            heading_device.GooseSubscriber.ignorVLAN = Convert.ToByte(Device.IgnoreVlan);
            heading_device.GooseSubscriber.useSrcAddr = Convert.ToByte(Device.UseSrcAddr);
            heading_device.GooseSubscriber.SrcAddr = new MAC_adr();
            heading_device.GooseSubscriber.SrcAddr.MACstring = Device.SrcAddr.MACstring;
            heading_device.GooseSubscriber.enableTestMode = Convert.ToByte(Device.EnableTestMode);
            heading_device.GooseSubscriber.checkTime = Convert.ToByte(Device.CheckTime);
            heading_device.GooseSubscriber.checkTest = Convert.ToByte(Device.CheckTest);
        }

        /// <summary>
        /// Each of the four parts (structure, stVal, q, t) is handled on its own. When its enable
        /// flag is set, the index and path are copied; otherwise 255 is written with an empty path.
        /// </summary>
        public virtual void VModelToModelDeviceGooseSubscriberExternalParameter(GooseSubscriberParameterAddress ExtDI, TExternalParameter ExternalDI)
        {
            ExternalDI.Id = ExtDI.Id.EnumIndex;
            if (ExtDI.StructureDataSetIndexEnable)
            {
                ExternalDI.Structure_DataSetParameterIndex = ExtDI.StructureDataSetIndex;
                ExternalDI.ObjectPath = ExtDI.ObjectPath;
            }
            else
            {
                ExternalDI.Structure_DataSetParameterIndex = 255;
                ExternalDI.ObjectPath = string.Empty;
            }

            if (ExtDI.StValDataSetIndexEnable)
            {
                ExternalDI.StVal_DataSetParameterIndex = ExtDI.StValDataSetIndex;
                ExternalDI.ValuePath = ExtDI.ValuePath;
            }
            else
            {
                ExternalDI.StVal_DataSetParameterIndex = 255;
                ExternalDI.ValuePath = string.Empty;
            }

            if (ExtDI.qDataSetIndexEnable)
            {
                ExternalDI.q_DataSetParameterIndex = ExtDI.qDataSetIndex;
                ExternalDI.QualityPath = ExtDI.QualityPath;
            }
            else
            {
                ExternalDI.q_DataSetParameterIndex = 255;
                ExternalDI.QualityPath = string.Empty;
            }

            if (ExtDI.tDataSetIndexEnable)
            {
                ExternalDI.t_DataSetParameterIndex = ExtDI.tDataSetIndex;
                ExternalDI.TimePath = ExtDI.TimePath;
            }
            else
            {
                ExternalDI.t_DataSetParameterIndex = 255;
                ExternalDI.TimePath = string.Empty;
            }
        }

        public virtual void VModelToModelDeviceGooseSubscriberExternalParameters(Theading_device heading_device, GooseDevice Device)
        {
            // Nothing is written unless VModelToModelDeviceGooseSubscriber has already created the
            // subscriber, so that call must come first.
            if (heading_device.GooseSubscriber == null)
                return;

            heading_device.GooseSubscriber.ExternalDI = new System.Collections.Generic.List<TExternalParameter>();
            // Only used Ts parameters become ExternalDI entries, in list order.
            var ExtDIs = Device.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ts).Where(p => p.IsUse).ToList();
            for (int i = 0; i < ExtDIs.Count; i++)
            {
                // The cast throws InvalidCastException if a used parameter is not a
                // GooseSubscriberParameterAddress.
                var ExtDI = (GooseSubscriberParameterAddress)ExtDIs[i];
                var ExternalDI = new TExternalParameter();
                VModelToModelDeviceGooseSubscriberExternalParameter(ExtDI, ExternalDI);
                heading_device.GooseSubscriber.ExternalDI.Add(ExternalDI);
            }

            heading_device.GooseSubscriber.ExternalAI = new System.Collections.Generic.List<TExternalParameter>();
            // Used Ti parameters become ExternalAI entries through the same per-parameter
            // conversion.
            var ExtAIs = Device.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ti).Where(p => p.IsUse).ToList();
            for (int i = 0; i < ExtAIs.Count; i++)
            {
                var ExtAI = (GooseSubscriberParameterAddress)ExtAIs[i];
                var ExternalAI = new TExternalParameter();
                VModelToModelDeviceGooseSubscriberExternalParameter(ExtAI, ExternalAI);
                heading_device.GooseSubscriber.ExternalAI.Add(ExternalAI);
            }

        }

        public virtual void VModelToModelDeviceModbusIed(Theading_device heading_device, ModbusDevice Device)
        {

        }

        public virtual void VModelToModelDeviceA1800(Theading_device heading_device, A1800Device Device)
        {
            heading_device.port.ignorVLAN = Convert.ToByte(Device.A1800SynchMode);
        }

        public virtual void VModelToModelDevice_Iec101(Theading_device heading_device, Iec101Device device)
        {
            heading_device.port.enable100_gr1 = Convert.ToByte(device.Enable100Group);
            // The group number is stored one lower: Number100Group 1 is written as 0. A value
            // whose decrement falls outside 0..255 makes Convert.ToByte throw OverflowException.
            heading_device.port.nomer100_gr = Convert.ToByte(device.Number100Group - 1);
        }

        public virtual void VModelToModelDeviceSirius(Theading_device heading_device, SiriusDevice Device)
        {
            heading_device.port.ignorVLAN = Device.RegisterOrder;
        }
        #endregion

        #endregion
    }
}
