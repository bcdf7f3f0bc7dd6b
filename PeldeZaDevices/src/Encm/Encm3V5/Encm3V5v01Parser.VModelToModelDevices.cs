/*
 * Copies the editor's view-model into the flat model records for device polling, the periodic TS
 * polling group and NTP. VModelToModelDevices is the entry point for devices: it builds one
 * Theading_device per supported main device through VModelToModelDeviceMain, then one per reserve
 * device through VModelToModelDeviceReserving. VModelToModelDeviceMain fills the shared fields
 * first and then branches on the device type for GOOSE, Modbus, A1800, Sirius, IEC 101, internal
 * and IEC 103 details. Per-parameter conversion appends address masks to a convert table and
 * records second RTU addresses in the reserve tables of _model.convert_adress_table. All methods
 * write into the shared _model and read _viewModel, and they are virtual so a subclass can
 * override any single step.
 */
using PeldeZa.Devices.Encm.Encm3V5;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Encm.Encm3V5
{
    public partial class Encm3V5v01Parser : Encm3V5Parser
    {

        /// <summary>
        /// Each of the four dataset references (structure, stVal, q, t) is handled the same way:
        /// when its enable flag is set, the index and path are copied; otherwise the index becomes
        /// 0xff and the path an empty string. For example, a base with only stVal enabled at index
        /// 3 gives StVal index 3 and 0xff for the other three.
        /// </summary>
        public virtual void VModelToModelDeviceGooseSubscriberExternalParameter(
            ViewModel.GooseSubscriberParameterAddressBase Base,
            Model.TExternalParameter ExternalDI)
        {
            ExternalDI.Id = Base.Id.EnumIndex;
            if (Base.StructureDataSetIndexEnable)
            {
                ExternalDI.Structure_DataSetParameterIndex = Base.StructureDataSetIndex;
                ExternalDI.ObjectPath = Base.ObjectPath;
            }
            else
            {
                ExternalDI.Structure_DataSetParameterIndex = 0xff;
                ExternalDI.ObjectPath = String.Empty;
            }
            if (Base.StValDataSetIndexEnable)
            {
                ExternalDI.StVal_DataSetParameterIndex = Base.StValDataSetIndex;
                ExternalDI.ValuePath = Base.ValuePath;
            }
            else
            {
                ExternalDI.StVal_DataSetParameterIndex = 0xff;
                ExternalDI.ValuePath = String.Empty;
            }
            if (Base.qDataSetIndexEnable)
            {
                ExternalDI.q_DataSetParameterIndex = Base.qDataSetIndex;
                ExternalDI.QualityPath = Base.QualityPath;
            }
            else
            {
                ExternalDI.q_DataSetParameterIndex = 0xff;
                ExternalDI.QualityPath = String.Empty;
            }
            if (Base.tDataSetIndexEnable)
            {
                ExternalDI.t_DataSetParameterIndex = Base.tDataSetIndex;
                ExternalDI.TimePath = Base.TimePath;
            }
            else
            {
                ExternalDI.t_DataSetParameterIndex = 0xff;
                ExternalDI.TimePath = String.Empty;
            }
        }

        /// <summary>
        /// Does nothing unless GooseSubscriber already exists; for GOOSE devices
        /// VModelToModelDeviceMain calls VModelToModelDeviceGooseSubscriber before this method.
        /// ExternalDI and ExternalAI are rebuilt from scratch, one entry per used parameter, in the
        /// same order as device.Parameters.
        /// </summary>
        public virtual void VModelToModelDeviceGooseSubscriberExternalParameters(Model.Theading_device heading_device, ViewModel.GooseDevice device)
        {
            if (heading_device.GooseSubscriber == null)
                return;

            // DI
            heading_device.GooseSubscriber.ExternalDI = new List<Model.TExternalParameter>();
            // Only used Ts parameters go into ExternalDI, and each one must be a
            // GooseSubscriberParameterAddressTs, or the cast below throws InvalidCastException.
            List<ViewModel.ParameterAddress> listTs = device.Parameters.Where(p => p.ParameterType == ViewModel.ParameterTypeEnum.Ts)
                .Where(p => p.IsUse).ToList();
            for (int i = 0; i < listTs.Count; i++)
            {
                var subscriber = (ViewModel.GooseSubscriberParameterAddressTs)listTs[i];
                var external = new Model.TExternalParameter();
                VModelToModelDeviceGooseSubscriberExternalParameter(subscriber.Base, external);
                heading_device.GooseSubscriber.ExternalDI.Add(external);
            }

            // AI
            heading_device.GooseSubscriber.ExternalAI = new List<Model.TExternalParameter>();
            // Used Ti parameters feed ExternalAI; they are cast to GooseSubscriberParameterAddress
            // instead, so they need not be the Ts subclass.
            List<ViewModel.ParameterAddress> listTi = device.Parameters.Where(p => p.ParameterType == ViewModel.ParameterTypeEnum.Ti)
                .Where(p => p.IsUse).ToList();
            for (int i = 0; i < listTi.Count; i++)
            {
                var subscriber = (ViewModel.GooseSubscriberParameterAddress)listTi[i];
                var external = new Model.TExternalParameter();
                VModelToModelDeviceGooseSubscriberExternalParameter(subscriber.Base, external);
                heading_device.GooseSubscriber.ExternalAI.Add(external);
            }
        }

        /// <summary>
        /// Stores three Modbus device settings in the port record as bytes. Convert.ToByte throws
        /// if a value does not fit in a byte.
        /// </summary>
        public virtual void VModelToModelDeviceModbusIed(Model.Theading_device heading_device, ViewModel.ModbusDevice device)
        {
            heading_device.port.ignorVLAN = Convert.ToByte(device.TuType);
            heading_device.port.useSrcAddr = Convert.ToByte(device.TuMode);
            heading_device.port.enableTestMode = Convert.ToByte(device.TuInverse);
        }

        /// <summary>
        /// A1800 devices put their synch mode into the same port field that the Modbus mapping uses
        /// for TuType.
        /// </summary>
        public virtual void VModelToModelDeviceA1800(Model.Theading_device heading_device, ViewModel.A1800Device device)
        {
            heading_device.port.ignorVLAN = Convert.ToByte(device.A1800SynchMode);
        }

        /// <summary>
        /// Sirius devices store the register order directly, with no conversion.
        /// </summary>
        public virtual void VModelToModelDeviceSirius(Model.Theading_device heading_device, ViewModel.SiriusDevice device)
        {
            heading_device.port.ignorVLAN = device.RegisterOrder;
        }

        public virtual void VModelToModelDeviceInternal(Model.Theading_device heading_device, ViewModel.InternalDevice device)
        {
            heading_device.port.ignorVLAN = device.InternalTuType;
        }

        /// <summary>
        /// Creates Iec103Device if missing, so the call order with the Ti setting does not matter.
        /// The Ts setting table always ends up with 64 entries.
        /// </summary>
        public virtual void VModelToModelDeviceIec103AsduTsSetting(ViewModel.Iec103Device device, Model.Theading_device heading_device)
        {
            if (heading_device.Iec103Device == null)
                heading_device.Iec103Device = new Model.TIec103Device();

            heading_device.Iec103Device.asduTsSettings = new Model.TASDU_103TC();
            // Fixed header and identifier values are written for every IEC 103 device, whatever
            // its view-model holds.
            heading_device.Iec103Device.asduTsSettings.zagolovok = 1380;
            heading_device.Iec103Device.asduTsSettings.identifikator = 5;
            // The real number of configured ASDUs is stored separately from the 64-slot list, cast
            // to a byte.
            heading_device.Iec103Device.asduTsSettings.num_ASDU12 = (byte)device.ListAsduTs.Count;

            heading_device.Iec103Device.asduTsSettings.ASDU103_1_2 = new List<Model.TASDU_103_1_2>();
            // Slots past the configured count stay as default TASDU_103_1_2 objects. For example,
            // 3 configured ASDUs fill slots 0 to 2 and leave 61 empty.
            for (int i = 0; i < 64; i++)
            {
                var const103 = new Model.TASDU_103_1_2();
                if (i < device.ListAsduTs.Count)
                {
                    var view103 = device.ListAsduTs[i];
                    const103.ASDU = view103.AsduId;
                    const103.Adr_element = view103.Address;
                }
                heading_device.Iec103Device.asduTsSettings.ASDU103_1_2.Add(const103);
            }
        }

        /// <summary>
        /// Builds the Ti table the same way as the Ts table: a fixed header, the configured count
        /// as a byte, and always 64 slots, with only the first ListAsduTi.Count slots filled.
        /// </summary>
        public virtual void VModelToModelDeviceIec103AsduTiSetting(ViewModel.Iec103Device device, Model.Theading_device heading_device)
        {
            if (heading_device.Iec103Device == null)
                heading_device.Iec103Device = new Model.TIec103Device();

            heading_device.Iec103Device.asduTiSettings = new Model.TASDU_103TI();
            heading_device.Iec103Device.asduTiSettings.zagolovok = 1380;
            heading_device.Iec103Device.asduTiSettings.identifikator = 5;
            heading_device.Iec103Device.asduTiSettings.num_ASDU39 = (byte)device.ListAsduTi.Count;

            heading_device.Iec103Device.asduTiSettings.ASDU103_3_9 = new List<Model.TASDU_103_3_9>();
            for (int i = 0; i < 64; i++)
            {
                var const103 = new Model.TASDU_103_3_9();
                if (i < device.ListAsduTi.Count)
                {
                    var view103 = device.ListAsduTi[i];
                    const103.ASDU = view103.AsduId;
                    const103.num_TI = (byte)view103.ListTi.Count;
                    const103.Adr_element = view103.Address;
                    // A filled slot gets a 64-byte mask, all zeros, then a 1 for each Ti the ASDU
                    // carries. Unfilled slots are left without a mask here.
                    const103.mask = new List<byte>();
                    for (int j = 0; j < 64; j++)
                    {
                        const103.mask.Add(0);
                    }
                    for (int j = 0; j < view103.ListTi.Count; j++)
                    {
                        // Bit is 1-based: Bit 1 sets mask[0] and Bit 64 sets mask[63]. A Ti list
                        // with Bits 2 and 5 gives ones at indexes 1 and 4.
                        const103.mask[view103.ListTi[j].Bit - 1] = 1;
                    }
                }
                heading_device.Iec103Device.asduTiSettings.ASDU103_3_9.Add(const103);
            }

        }

        /// <summary>
        /// Ts settings are converted before Ti settings. Each creates Iec103Device on demand.
        /// </summary>
        public virtual void VModelToModelDeviceIec103(Model.Theading_device heading_device, ViewModel.Iec103Device Device)
        {            
            VModelToModelDeviceIec103AsduTsSetting(Device, heading_device);
            VModelToModelDeviceIec103AsduTiSetting(Device, heading_device);
        }
        /// <summary>
        /// Builds the full record for one device. port is created first because the description,
        /// port and type-specific steps all write into it. The common steps run before the type
        /// switch, and the reserve, address, IP, password and parameter steps run after it.
        /// </summary>
        public virtual void VModelToModelDeviceMain(Model.Theading_device heading_device, ViewModel.Device device)
        {
            heading_device.port = new Model.TDevice();
            VModelToModelDeviceDescription(heading_device, device);
            VModelToModelDevicePort(heading_device, device);
            VModelToModelDeviceTimeoutAfterReceive(heading_device, device);
            VModelToModelDeviceDisablePoll(heading_device, device);
            VModelToModelDeviceEnable101(heading_device, device);
            VModelToModelDeviceSynch(heading_device, device);
            VModelToModelDeviceFarDeviceMaskOr(heading_device, device);
            VModelToModelDeviceDisableTsOprosa(heading_device, device);
            VModelToModelDeviceType(heading_device, device);
            VModelToModelDeviceIec101(heading_device, device);
            // Only one type-specific mapping runs. Types not listed here, such as Iec103Ied, get
            // no extra port settings at this point.
            if (device.Type == ViewModel.TypePollingDeviceEnum.Goose)
                VModelToModelDeviceGooseSubscriber(heading_device, (ViewModel.GooseDevice)device);
            else if (device.Type == ViewModel.TypePollingDeviceEnum.ModbusIed)
                VModelToModelDeviceModbusIed(heading_device, (ViewModel.ModbusDevice)device);
            else if (device.Type == ViewModel.TypePollingDeviceEnum.A1800)
                VModelToModelDeviceA1800(heading_device, (ViewModel.A1800Device)device);
            else if (device.Type == ViewModel.TypePollingDeviceEnum.Sirius)
                VModelToModelDeviceSirius(heading_device, (ViewModel.SiriusDevice)device);
            else if (device.Type == ViewModel.TypePollingDeviceEnum.Iec101)
                VModelToModelDevice_Iec101(heading_device, (ViewModel.Iec101Device)device);
            else if (device.Type == ViewModel.TypePollingDeviceEnum.Internal)
                VModelToModelDeviceInternal(heading_device, (ViewModel.InternalDevice)device);
            
            // The same device is passed as both the device and the reserve-device argument to the
            // next three steps.
            ViewModel.Device reserveDevice = device;
            VModelToModelDeviceReserve(heading_device, device, reserveDevice);
            VModelToModelDeviceStartAdrParameters(heading_device, device, reserveDevice);
            VModelToModelDeviceNumParameters(heading_device, device, reserveDevice);
            VModelToModelDeviceIP(heading_device, device);
            VModelToModelDevicePassword(heading_device, device);
            // IEC 101 devices skip the generic parameter conversion. GOOSE and IEC 103 extras run
            // last, after the common parameters.
            if (device.Type != ViewModel.TypePollingDeviceEnum.Iec101)
                VModelToModelDeviceParameters(heading_device, device);
            if (device.Type == ViewModel.TypePollingDeviceEnum.Goose)
                VModelToModelDeviceGooseSubscriberExternalParameters(heading_device, (ViewModel.GooseDevice)device);
            if (device.Type == ViewModel.TypePollingDeviceEnum.Iec103Ied)
                VModelToModelDeviceIec103(heading_device, (ViewModel.Iec103Device)device);
        }

        /// <summary>
        /// name_device stays 0 unless some reserve device names this device as its ReserveDevice.
        /// In that case it becomes the 1-based position of this device in ListDevices; the third
        /// device gets 3.
        /// </summary>
        public virtual void VModelToModelDeviceReserved(Model.Theading_device heading_device, ViewModel.Device device)
        {
            heading_device.name_device = 0;
            foreach (ViewModel.Device device_reserve in _viewModel.Devices.ListReserveDevices)
            {
                if (device_reserve.ReserveDevice == device)
                {
                    heading_device.name_device = (ushort)(_viewModel.Devices.ListDevices.IndexOf(device) + 1);
                    return;
                }
            }
        }

        /// <summary>
        /// The reserve device's IP is applied only when its port index is 0. A null Port makes the
        /// comparison false, so no IP is copied.
        /// </summary>
        public virtual void VModelToModelDeviceReservingDeviceIP(Model.Theading_device heading_device, ViewModel.Device device)
        {
            if (device.Port?.EnumIndex == 0)
                VModelToModelDeviceIP(heading_device, device);
        }

        /// <summary>
        /// IndexOf returns -1 when ReserveDevice is not in ListDevices, so the stored number is
        /// then 0. Otherwise it is the 1-based index, matching the numbering used in
        /// VModelToModelDeviceReserved.
        /// </summary>
        public virtual void VModelToModelDeviceReservingReserveDevice(Model.Theading_device heading_device, ViewModel.Device device)
        {
            heading_device.name_device = (ushort)(_viewModel.Devices.ListDevices.IndexOf(device.ReserveDevice) + 1);
        }

        /// <summary>
        /// The record starts as a full copy of the linked main device's settings, via
        /// VModelToModelDeviceMain on device.ReserveDevice. It is then overridden with this reserve
        /// device's own port, IEC 101 address, TS-polling flag, optional IP and a link back to the
        /// main device. The overrides must come after the Main call, because Main replaces port
        /// with a new TDevice.
        /// </summary>
        public virtual void VModelToModelDeviceReserving(Model.Theading_device heading_device, ViewModel.Device device)
        {
            // A reserve device with no main device produces a record that stays at its defaults,
            // yet VModelToModelDevices still adds it to the list.
            if (device.ReserveDevice == null)
                return;

            VModelToModelDeviceMain(heading_device, device.ReserveDevice);
            VModelToModelDevicePort(heading_device, device);
            VModelToModelDeviceIec101Address(heading_device, device);
            VModelToModelDeviceDisableTsOprosa(heading_device, device);
            VModelToModelDeviceReservingDeviceIP(heading_device, device);
            VModelToModelDeviceReservingReserveDevice(heading_device, device);
        }

        /// <summary>
        /// heading_devices is replaced, not appended to. Main devices come first, in ListDevices
        /// order, and reserve devices follow, in ListReserveDevices order.
        /// </summary>
        public virtual void VModelToModelDevices()
        {
            _model.heading_devices = new List<Model.Theading_device>();
            foreach (ViewModel.Device device in _viewModel.Devices.ListDevices)
            {
                // Devices whose type code, cast to a byte, is above the highest type supported by
                // the current settings version are skipped entirely.
                if ((byte)device.Type <= Model.Encm3V5Constants.max_support_type(_viewModel.SettingsVersion))
                {
                    Model.Theading_device heading_device = new Model.Theading_device();
                    VModelToModelDeviceMain(heading_device, device);
                    VModelToModelDeviceReserved(heading_device, device);
                    _model.heading_devices.Add(heading_device);
                }
            }
            foreach (ViewModel.Device port_device in _viewModel.Devices.ListReserveDevices)
            {
                if ((byte)port_device.Type <= Model.Encm3V5Constants.max_support_type(_viewModel.SettingsVersion))
                {
                    Model.Theading_device heading_device = new Model.Theading_device();
                    VModelToModelDeviceReserving(heading_device, port_device);
                    _model.heading_devices.Add(heading_device);
                }
            }
        }

        /// <summary>
        /// First() throws InvalidOperationException when no group has IsTsOprosa set, so exactly
        /// one such group is expected.
        /// </summary>
        public virtual void VModelToModelGroupTsOprosa()
        {
            ViewModel.Group group = _viewModel.GroupsSettings.Groups.Where(g => g.IsTsOprosa).ToList().First();
            _model.TC_opr_descriptor = new Model.TTC_opr_descriptor();
            _model.TC_opr_descriptor.periodic_algoritm = new List<Model.Tperiodic_algoritm>();
            // There are always two periodic algorithm slots. Slot i gets TimeTransmit from
            // PeriodicAlgoritmSettings[i] and a 16-byte mask that marks the set entries whose
            // Index equals i + 1. For Indexes 1, 2, 0, 1, slot 0 gets mask 1,0,0,1 and slot 1 gets
            // 0,1,0,0, both followed by zeros.
            for (int i = 0; i < 2; i++)
            {
                var periodic_algoritm = new Model.Tperiodic_algoritm();
                // A slot with no matching settings entry is added with default time and mask.
                if (i < group.PeriodicAlgoritmSettings.Count)
                {
                    periodic_algoritm.time_transmit = group.PeriodicAlgoritmSettings[i].TimeTransmit;
                    periodic_algoritm.mask = new List<byte>();
                    for (int j = 0; j < 16; j++)
                    {
                        if (j < group.PeriodicAlgoritmSet.Count)
                            periodic_algoritm.mask.Add(Convert.ToByte(group.PeriodicAlgoritmSet[j].Index == (i + 1)));
                        else
                            periodic_algoritm.mask.Add(0);
                    }
                }
                _model.TC_opr_descriptor.periodic_algoritm.Add(periodic_algoritm);
            }
            // Both lists are emptied before refilling, so each ends with exactly 16 entries.
            _model.TC_opr_descriptor.mask_adaptive.Clear();
            _model.TC_opr_descriptor.mask100.Clear();
            for (int i = 0; i < 16; i++)
            {
                if (i < group.AdaptiveAlgoritmSet.Count)
                    _model.TC_opr_descriptor.mask_adaptive.Add((byte)(group.AdaptiveAlgoritmSet[i].Index > 0 ? 1 : 0));
                else
                    _model.TC_opr_descriptor.mask_adaptive.Add(0);
                if (i < group.Command100AlgoritmSet.Count)
                    _model.TC_opr_descriptor.mask100.Add(group.Command100AlgoritmSet[i].Index);
                else
                    _model.TC_opr_descriptor.mask100.Add(0);
            }
        }

        /// <summary>
        /// Always produces two NTP records. Only those with a matching NtpSettings entry are
        /// filled; the others stay default TNTP_adj objects.
        /// </summary>
        public virtual void VModelToModelNtp()
        {
            _model.NTPs_adj = new List<Model.TNTP_adj>();
            for (int j = 0; j < 2; j++)
            {
                _model.NTPs_adj.Add(new Model.TNTP_adj());
                if (j < _viewModel.NtpSettings.Count)
                {
                    _model.NTPs_adj[j].NTPEnableDisable = new Model.TNTPEnableDisable();
                    _model.NTPs_adj[j].NTPEnableDisable.Send_time_request = Convert.ToByte(_viewModel.NtpSettings[j].SendTimeRequest);
                    _model.NTPs_adj[j].NTPEnableDisable.Receive_multicast_NTP_time = Convert.ToByte(_viewModel.NtpSettings[j].ReceiveMulticastNtpTime);
                    _model.NTPs_adj[j].NTPEnableDisable.eth1 = Convert.ToByte(_viewModel.NtpSettings[j].EthPort);
                    // The flag to override the default NTP port is always set to 1, so
                    // Overwrite_NTP_port below is always the port in effect.
                    _model.NTPs_adj[j].NTPEnableDisable.Overwrite_default_NTP_port = 1;

                    // Both NTP records take the same UTC shift from the common settings.
                    _model.NTPs_adj[j].NTPEnableDisable.shift_from_UTC = _viewModel.Common.ShiftFromUtc;
                    _model.NTPs_adj[j].NTP_multicast = new IpAddress2();
                    _model.NTPs_adj[j].NTP_multicast.IPstring = _viewModel.NtpSettings[j].IpMulticast.IPstring;
                    _model.NTPs_adj[j].MAC_multicast = new MAC_adr();
                    _model.NTPs_adj[j].MAC_multicast.MACstring = _viewModel.NtpSettings[j].MacMulticast.MACstring;
                    _model.NTPs_adj[j].time_to_send_time_request = _viewModel.NtpSettings[j].IntervalToSendTimeRequest;
                    _model.NTPs_adj[j].NTP_server = new IpAddress2();
                    _model.NTPs_adj[j].NTP_server.IPstring = _viewModel.NtpSettings[j].IpNtpServer.IPstring;
                    _model.NTPs_adj[j].Overwrite_NTP_port = _viewModel.NtpSettings[j].NtpPort;
                }
            }
        }

        /// <summary>
        /// Appends one address-mask entry for the parameter. AddressesRtu must have at least one
        /// element, since its first item is read unconditionally.
        /// </summary>
        public virtual void VModelToModelDeviceParameterMain(ViewModel.ParameterAddress parameter, Model.Tconvert_table convert_table)
        {
            Model.Tconvert_adress_mask convertAdress = new Model.Tconvert_adress_mask();
            convertAdress.adress = parameter.AddressesRtu[0];
            convertAdress.mask.Clear();
            // The mask always has 16 bytes: the Enable flags of the first 16 channel addresses,
            // padded with zeros.
            for (int j = 0; j < 16; j++)
            {
                if (j < parameter.ChannelAddresses.Count)
                    convertAdress.mask.Add(Convert.ToByte(parameter.ChannelAddresses[j].Enable));
                else
                    convertAdress.mask.Add(0);
            }
            // When no channel is enabled, the address is replaced by 0xffff. A parameter at
            // address 12 with every channel disabled is therefore stored as 0xffff.
            if (convertAdress.mask.Where(a => a == 1).ToList().Count == 0)
                convertAdress.adress = 0xffff;
            convert_table.convert_adress_mask.Add(convertAdress);
        }
        /// <summary>
        /// reserveTable is indexed by the primary RTU address and holds the second address, or
        /// 0xffff when the parameter has only one. Primary address 5 with addresses 5 and 9 writes
        /// 9 into slot 5.
        /// </summary>
        public virtual void VModelToModelDeviceParameterAddressSecondSpecific(ViewModel.ParameterAddress parameter, List<ushort> reserveTable)
        {
            // A primary address of 0xffff is skipped, and so is any address past the end of the
            // table, so the table never grows.
            if (parameter.AddressesRtu[0] == 0xffff)
                return;
            if (parameter.AddressesRtu[0] >= reserveTable.Count)
                return;
            reserveTable[parameter.AddressesRtu[0]] = parameter.AddressesRtu.Count <= 1 ? (ushort)0xffff : parameter.AddressesRtu[1];
        }

        public virtual void VModelToModelDeviceParameterAddressSecond(ViewModel.ParameterAddress parameter)
        {
            switch (parameter.ParameterType)
            {
                case ViewModel.ParameterTypeEnum.Ts:
                    VModelToModelDeviceParameterAddressSecondSpecific(parameter, _model.convert_adress_table.reserv_adress_TC);
                    break;
                case ViewModel.ParameterTypeEnum.TsOprosa:
                    VModelToModelDeviceParameterAddressSecondSpecific(parameter, _model.convert_adress_table.reserv_adress_TC_opr);
                    break;
                case ViewModel.ParameterTypeEnum.Ti:
                    VModelToModelDeviceParameterAddressSecondSpecific(parameter, _model.convert_adress_table.reserv_adress_TI);
                    break;
                // Tu and Sp parameters have no reserve table, so nothing is recorded for them.
                case ViewModel.ParameterTypeEnum.Tu:
                case ViewModel.ParameterTypeEnum.Sp:
                    { }
                    break;
            }
        }

        /// <summary>
        /// The mask entry is appended before the second address is recorded. The two steps write to
        /// different tables, so neither depends on the other.
        /// </summary>
        public virtual void VModelToModelDeviceParameter(ViewModel.ParameterAddress parameter, Model.Tconvert_table convert_table)
        {
            VModelToModelDeviceParameterMain(parameter, convert_table);
            VModelToModelDeviceParameterAddressSecond(parameter);
        }

        /// <summary>
        /// Converts every used parameter of one type, in the order of device.Parameters, appending
        /// one convert-table entry each.
        /// </summary>
        public virtual void VModelToModelDeviceParameters(ViewModel.Device device, ViewModel.ParameterTypeEnum type, Model.Tconvert_table convert_table)
        {
            List<ViewModel.ParameterAddress> listParams = device.Parameters.Where(p => p.ParameterType == type)
                .Where(p => p.IsUse).ToList();
            foreach (ViewModel.ParameterAddress parameter in listParams)
            {
                VModelToModelDeviceParameter(parameter, convert_table);
            }
        }
        /// <summary>
        /// Unlike the other types, at most one TS-polling parameter is converted: the first used
        /// one. Nothing is converted when the device has TS polling disabled.
        /// </summary>
        public virtual void VModelToModelDeviceParametersTsOprosa(ViewModel.Device device, Model.Tconvert_table convert_table)
        {
            if (device.DisableTsOprosa)
                return;

            List<ViewModel.ParameterAddress> listParams = device.Parameters.Where(p => p.ParameterType == ViewModel.ParameterTypeEnum.TsOprosa)
                .Where(p => p.IsUse).ToList();

            if (listParams.Count > 0)
                VModelToModelDeviceParameter(listParams[0], convert_table);
        }
    }
}
