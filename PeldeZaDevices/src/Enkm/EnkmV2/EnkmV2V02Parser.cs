/*
 * Converts an Enkm device configuration in both directions between its stored model and the
 * editable view model. The stored model keeps bytes, fixed-size tables and one-based indices. The
 * Parse overload that takes a model copies it into the view model through ModelToVModel, then
 * rebuilds the navigation nodes when the reCreate flag is set. The overload that takes an
 * initializer starts from a fresh model and fills it through VModelToModel. Both share the _model
 * and _viewModel fields, so most steps take no arguments and read and write through those fields.
 * Steps run in a fixed order because later ones look up objects by position in lists built
 * earlier: ports and groups before devices, groups before channels, answers before commands, and
 * commands before states. With reCreate set, each view model section is replaced by a new object;
 * without it, existing sections are kept and their lists are cleared and refilled.
 */
using PeldeZa.Devices.Enkm.EnkmV2.Model;
using PeldeZa.Devices.Enkm.EnkmV2.ViewModel;
using PeldeZa.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace PeldeZa.Devices.Enkm.EnkmV2
{
    /// <summary>
    /// The two Parse overrides are the entry points; every other member is one mapping step that
    /// they call, either directly or through a grouping step, and each is virtual so a subclass can
    /// change a single field mapping.
    /// </summary>
    public class EnkmV2V02Parser : EnkmV2Parser
    {
        //Конвертирует Model в Vmodel Enkm
       public override EnkmV2ViewModel Parse(EnkmV2ViewModel viewModel, EnkmV2Model encs3m)
        {
            _model = encs3m;
            _viewModel = viewModel;
            ModelToVModel(viewModel);

            // Nodes are rebuilt only after a recreating load; otherwise the existing node tree is
            // kept as it is.
            if (reCreate)
                CreateNodes();

            return _viewModel;
        }

       //Конвертирует Vmodel Enkm в Model
        public override EnkmV2Model Parse(EnkmV2ViewModel viewModel, EnkmV2Initializer initializer)
        {
            _viewModel = viewModel;
            _model = initializer.Init();

            VModelToModel(viewModel);

            return _model;
        }

        /// <summary>
        /// Order matters here. Ports come before Devices because a device's port is looked up in
        /// ListPorts. Groups come before Devices and Channels because parameters and per-channel
        /// algorithm flags refer to groups by position. States load after Modem, so the modem's
        /// no-carrier answer and reset command can only be resolved in InitAnswers and InitCommands
        /// at the end.
        /// </summary>
        public virtual void ModelToVModel(EnkmV2ViewModel viewModel)
        {
            ModelToVModelInfo();
            ModelToVModelCommon();
            ModelToVModelModem();
            ModelToVModelPing();
            ModelToVModelEthernet();
            ModelToVModelGroups();
            ModelToVModelPorts();
            ModelToVModelDevices();
            ModelToVModelChannels();
            ModelToVModelStates();
            // These two run last because they index into the answer and command lists that
            // ModelToVModelStates has just filled.
            InitAnswers();
            InitCommands();
        }

        /// <summary>
        /// Modem must run before Ethernet. VModelToModelModemThroughMode replaces csd_gprs with a
        /// new object, and the Iec104 enable flag written by the Ethernet step lives in that same
        /// object, so the reverse order would lose it. Groups must run before Channels, because
        /// each channel appends its descriptors to the group descriptors that VModelToModelGroups
        /// writes.
        /// </summary>
        public virtual void VModelToModel(EnkmV2ViewModel viewModel)
        {
            VModelToModelVersion();
            VModelToModelCommon();
            VModelToModelModem();
            VModelToModelPing();
            VModelToModelEthernet();
            VModelToModelGroups();
            VModelToModelPorts();
            VModelToModelDevices();
            VModelToModelChannels();
            VModelToModelStates();
        }

        /// <summary>
        /// Fills the header fields the editor shows. The driver is found by casting the stored
        /// firmware version to EnkmV2Version, and DeviceVersion is formatted from the same number,
        /// so version 2 shows as "(v2)". When the model carries no DeviceInformation, one is built
        /// from the version, the serial number and the device ID.
        /// </summary>
        public virtual void ModelToVModelInfo()
        {
            _viewModel.deviceInfo = _model.deviceInfo;
            _viewModel.UpdateDeviceInfo();
            _viewModel.DeviceName = EnkmV2Driver.GetDriver((EnkmV2Version)_model.deviceInfo.version.ver_proshivka).DeviceName;
            _viewModel.DeviceVersion = string.Format("(v{0})", _model.deviceInfo.version.ver_proshivka);

            if (_model.deviceInformation == null)
            {
                _viewModel.deviceInformation = new DeviceInformation(_model.deviceInfo.version);
                _viewModel.deviceInformation.serialNumber = _model.SerialNumber;
                _viewModel.deviceInformation.deviceId = _model.deviceInfo.DeviceID;
                // A zero device ID is replaced by a fixed non-zero default, so this branch never
                // leaves the view model with an ID of zero.
                if (_viewModel.deviceInformation.deviceId == 0)
                {
                    _viewModel.deviceInformation.deviceId = 4096257077;
                }
            }
            else
            {
                _viewModel.deviceInformation = _model.deviceInformation;
            }
            // Runs after deviceInformation is assigned in either branch, so the displayed version
            // reflects the object just chosen.
            _viewModel.UpdateDeviceVersion();
        }

        /// <summary>
        /// The single-field Common steps below write into _viewModel.Common, which must already
        /// exist; ModelToVModelCommon creates it first when reCreate is set.
        /// </summary>
        public virtual void ModelToVModelResetTimeout()
        {
            _viewModel.Common.TcpWithoutReceiveTimeout = _model.TCP_without_receive_Timeout;
        }

        public virtual void ModelToVModelStringOfLocation()
        {
            _viewModel.Common.StringOfLocation = _model.string_of_location;
        }

        public virtual void ModelToVModelPasswordString()
        {
            _viewModel.Common.PasswordString = _model.password_string;
        }

        public virtual void ModelToVModelUserNameString()
        {
            _viewModel.Common.UserNameString = _model.user_name_string;
        }

        /// <summary>
        /// Must run after the command list is filled, which is why ModelToVModelCommands calls it
        /// last. The prefix test needs a name longer than ten characters, so a bare "AT+CGDCONT"
        /// with nothing after it is skipped. When no command matches, GsmAPNString keeps whatever
        /// value it already had.
        /// </summary>
        public virtual void ModelToVModelGsmSAPNString()
        {
            foreach (var c in _viewModel.States.Commands.ListCommands)
            {
                // The APN is taken from the last comma-separated field of an AT+CGDCONT command,
                // when it is quoted, with the quotes removed. For example, a last field "x" gives
                // x. If several such commands exist, the last one wins.
                if (c._name.Length > 10 && c._name.Substring(0, 10) == "AT+CGDCONT")
                {
                    // With no comma in the name, Split returns the whole name as the only field,
                    // so the quote test then looks at the full command text.
                    var arrayOfString = c._name.Split(',');
                    string apnString = arrayOfString[arrayOfString.Length - 1];
                    // The length check keeps a field made of one bare quote from reaching
                    // Substring with a negative length; the inequality only skips assigning a
                    // value that is already set.
                    if (apnString.Length >= 2 && apnString[0] == '"' && apnString[apnString.Length - 1] == '"'
                        && apnString.Substring(1, apnString.Length - 2) != _viewModel.Common.GsmAPNString)
                        _viewModel.Common.GsmAPNString = apnString.Substring(1, apnString.Length - 2);
                }
            }
        }

        /// <summary>
        /// User name first, then password; each is a plain copy from the model.
        /// </summary>
        public virtual void ModelToVModelAuthorization()
        {
            ModelToVModelUserNameString();
            ModelToVModelPasswordString();
        }

        public virtual void ModelToVModelShiftFromUTC()
        {
            _viewModel.Common.ShiftFromUTC = _model.shift_from_UTC;
        }

        public virtual void ModelToVModelDevicesPollingTimeout()
        {
            _viewModel.Common.DevicesPollingTimeout = _model.time_refresh.time_refresh;
        }

        /// <summary>
        /// Without reCreate, the existing CommonSettings instance is kept and updated field by
        /// field by the steps below.
        /// </summary>
        public virtual void ModelToVModelCommon()
        {
            if (reCreate)
                _viewModel.Common = new CommonSettings(_viewModel);

            ModelToVModelResetTimeout();
            ModelToVModelStringOfLocation();
            ModelToVModelAuthorization();
            ModelToVModelShiftFromUTC();
            ModelToVModelDevicesPollingTimeout();
        }

        /// <summary>
        /// Stored flags are bytes. Convert.ToBoolean maps 0 to false and any other value to true,
        /// and the reverse steps write them back as 0 or 1.
        /// </summary>
        public virtual void ModelToVModelPingEnable()
        {
            _viewModel.Ping.Enable = Convert.ToBoolean(_model.Ping.enable_PING);
        }

        public virtual void ModelToVModelPingIpAddress()
        {
            // A new IpAddress2 is made and only its IPstring text is copied, so the view model and
            // the model hold separate address objects.
            _viewModel.Ping.IpAddress = new IpAddress2();
            _viewModel.Ping.IpAddress.IPstring = _model.Ping.PING_adr.IPstring;
        }

        public virtual void ModelToVModelPingTime()
        {
            _viewModel.Ping.Time = _model.Ping.ping_time;
        }

        public virtual void ModelToVModelPingWaitTime()
        {
            _viewModel.Ping.WaitTime = _model.Ping.ping_wait_time;
        }

        public virtual void ModelToVModelPingNumNegAnswerForReset()
        {
            _viewModel.Ping.NumNegAnswerForReset = _model.Ping.unanswer_ping;
        }

        public virtual void ModelToVModelPingResetTime()
        {
            _viewModel.Ping.ResetTime = _model.Ping.reset_time;
        }

        public virtual void ModelToVModelPingProgressiveReset()
        {
            _viewModel.Ping.ProgressiveReset = Convert.ToBoolean(_model.Ping.progressive_reset);
        }

        /// <summary>
        /// As with the other sections, a new PingSettings is made only when reCreate is set; the
        /// seven steps then overwrite every property they cover.
        /// </summary>
        public virtual void ModelToVModelPing()
        {
            if (reCreate)
                _viewModel.Ping = new PingSettings();

            ModelToVModelPingEnable();
            ModelToVModelPingIpAddress();
            ModelToVModelPingTime();
            ModelToVModelPingWaitTime();
            ModelToVModelPingNumNegAnswerForReset();
            ModelToVModelPingResetTime();
            ModelToVModelPingProgressiveReset();
        }

        /// <summary>
        /// Both through-mode flags come from the csd_gprs block; the save side writes them into a
        /// fresh csd_gprs.
        /// </summary>
        public virtual void ModelToVModelModemThroughMode()
        {
            if (reCreate)
                _viewModel.Modem.ThroughMode = new ThroughModeSettings();

            _viewModel.Modem.ThroughMode.DirectGsmTo485With0506 = Convert.ToBoolean(_model.csd_gprs.select0506_skvoznoi);
            _viewModel.Modem.ThroughMode.EnableDirectGsmTo485 = Convert.ToBoolean(_model.csd_gprs.enable_directGSM_485);
        }

        public virtual void ModelToVModelModemLog()
        {
            if (reCreate)
                _viewModel.Modem.Log = new LogSettings();

            _viewModel.Modem.Log.EnableLogPppPackets = Convert.ToBoolean(_model.csd_gprs.enable_log_ppp_packets);
            _viewModel.Modem.Log.EnableLogIpPppPackets = Convert.ToBoolean(_model.csd_gprs.enable_log_IPppp_packets);
        }

        /// <summary>
        /// NoCarrierAnswer is not set here. It needs the answer list and is filled by
        /// InitAnswersModemRingModeNoCarrierAnswer after the states load.
        /// </summary>
        public virtual void ModelToVModelModemRingMode()
        {
            if (reCreate)
                _viewModel.Modem.RingMode = new ModemRingModeSettings();

            _viewModel.Modem.RingMode.RingTimeout = _model.RING_timeout;
            _viewModel.Modem.RingMode.TuWaitRingModem = _model.TU_wait_ring_modem;
        }

        public virtual void ModelToVModelModemAdditianal()
        {
            ModelToVModelModemThroughMode();
            ModelToVModelModemLog();
            ModelToVModelModemRingMode();
        }

        /// <summary>
        /// ResetCommand is not set here. It is resolved from the command list in
        /// InitCommandsModemCommonResetCommand once the commands exist.
        /// </summary>
        public virtual void ModelToVModelModemCommon()
        {
            if (reCreate)
                _viewModel.Modem.Common = new ModemCommonSettings();

            _viewModel.Modem.Common.BaudRateGsm = _model.BaudRateGSM;
            _viewModel.Modem.Common.TimeoutTcpModbus = _model.TIMEOUT_TCP_MODBUS;
            _viewModel.Modem.Common.RepeatAnswer = _model.repeat_answer;
        }

        /// <summary>
        /// The Modem container is recreated before its parts, and each part step again recreates
        /// its own object only when reCreate is set.
        /// </summary>
        public virtual void ModelToVModelModem()
        {
            if (reCreate)
                _viewModel.Modem = new ModemSettings();

            ModelToVModelModemCommon();
            ModelToVModelModemAdditianal();
        }

        /// <summary>
        /// Same separate-copy pattern as the ping address: a fresh IpAddress2 receives only the
        /// text.
        /// </summary>
        public virtual void ModelToVModelEthernetMyIp()
        {
            _viewModel.Ethernet.MyIP = new IpAddress2();
            _viewModel.Ethernet.MyIP.IPstring = _model.MyIP_Eth.IPstring;
        }

        public virtual void ModelToVModelEthernetClientsSettings()
        {
            // Unlike the other sections, ClientsSettings is also created when it is null, so a
            // kept Ethernet object that never had one still gets filled.
            if (reCreate || _viewModel.Ethernet.ClientsSettings == null)
                _viewModel.Ethernet.ClientsSettings = new ClientsSettings();

            _viewModel.Ethernet.ClientsSettings.EphemeralPortStart = _model.EPHEMERAL_PORT_START;
            _viewModel.Ethernet.ClientsSettings.EphemeralPortEnd = _model.EPHEMERAL_PORT_END;
        }

        /// <summary>
        /// enable_104 is read from csd_gprs rather than from an Ethernet block; K, W and T1 to T3
        /// come from top-level model fields.
        /// </summary>
        public virtual void ModelToVModelEthernetIec104Settings()
        {
            if (reCreate)
                _viewModel.Ethernet.Iec104Settings = new Iec104Settings();

            _viewModel.Ethernet.Iec104Settings.Enable = Convert.ToBoolean(_model.csd_gprs.enable_104);
            _viewModel.Ethernet.Iec104Settings.K = _model.max_numbr_of_message;
            _viewModel.Ethernet.Iec104Settings.W = _model.numbr_of_uncon_message;
            _viewModel.Ethernet.Iec104Settings.T1 = _model.TIMER1;
            _viewModel.Ethernet.Iec104Settings.T2 = _model.TIMER2;
            _viewModel.Ethernet.Iec104Settings.T3 = _model.TIMER3;
        }

        public virtual void ModelToVModelEthernet()
        {
            if (reCreate)
                _viewModel.Ethernet = new EthernetSettings();

            ModelToVModelEthernetMyIp();
            ModelToVModelEthernetClientsSettings();
            ModelToVModelEthernetIec104Settings();
        }

        /// <summary>
        /// ListPorts is rebuilt on every load, even without reCreate, so old PortSettings objects
        /// are dropped and device ports must be looked up afterwards against the new list. Exactly
        /// two ports are made, so BaudRate485 must hold at least two rates.
        /// </summary>
        public virtual void ModelToVModelPorts()
        {
            if (reCreate)
                _viewModel.Ports = new PortsSettings();

            _viewModel.Ports.ListPorts = new System.Collections.ObjectModel.ObservableCollection<PortSettings>();
            for (int i = 0; i < 2; i++)
            {
                var port = new PortSettings();
                // Each name joins the localized port word and a one-based number, so index 0 ends
                // in "-1" and index 1 ends in "-2".
                port.Name = string.Format("{0}-{1}", Localization.Port, i + 1);
                port.Baudrate = _model.BaudRate485[i];
                _viewModel.Ports.ListPorts.Add(port);
            }
        }

        public virtual void ModelToVModelGroupName(Group group, Tgroup_descriptor group_descriptor)
        {
            group.Name = group_descriptor.GroupName;
        }

        public virtual void ModelToVModelGroupType(Group group, Tgroup_descriptor group_descriptor)
        {
            group.Type = EnkmV2Features.GetGroupType(group_descriptor);
        }

        public virtual void ModelToVModelGroupSign(Group group, Tgroup_descriptor group_descriptor)
        {
            group.Sign = Convert.ToBoolean(group_descriptor.common_descriptor.sign);
        }

        /// <summary>
        /// TI holds one byte per frame kind in a fixed order: periodic, background, adaptive,
        /// command 100, command 101. At least five bytes are needed; VModelToModelGroupKadrTypes
        /// writes exactly five in the same order.
        /// </summary>
        public virtual void ModelToVModelGroupKadrTypes(Group group, Tgroup group_settings)
        {
            List<byte> TI_list = group_settings.TI;
            // A new KadrTypesSettings is made for the group on each load and is tied to that group
            // through the constructor argument.
            group.KadrTypes = new KadrTypesSettings(group);
            group.KadrTypes.PeriodicKadrType = EnkmV2Features.GetKadrType(TI_list[0]);
            group.KadrTypes.BackgroundKadrType = EnkmV2Features.GetKadrType(TI_list[1]);
            group.KadrTypes.AdaptiveKadrType = EnkmV2Features.GetKadrType(TI_list[2]);
            group.KadrTypes.Command100KadrType = EnkmV2Features.GetKadrType(TI_list[3]);
            group.KadrTypes.Command101KadrType = EnkmV2Features.GetKadrType(TI_list[4]);

        }

        public virtual void ModelToVModelGroupAlgoritmAdaptiveDeltaAbsolut(AlgoritmAdaptiveSettings adaptiveAlgoritm, Tgroup group_settings)
        {
            adaptiveAlgoritm.DeltaAbsolut = group_settings.delta_absolut;
        }

        public virtual void ModelToVModelGroupAlgoritmAdaptiveDeltaRelative(AlgoritmAdaptiveSettings adaptiveAlgoritm, Tgroup group_settings)
        {
            adaptiveAlgoritm.DeltaRelative = group_settings.delta_relative;
        }

        public virtual void ModelToVModelGroupAlgoritmAdaptiveUpperBound(AlgoritmAdaptiveSettings adaptiveAlgoritm, Tgroup group_settings)
        {
            adaptiveAlgoritm.UpperBound = group_settings.upper_bound;
        }

        public virtual void ModelToVModelGroupAlgoritmAdaptiveLowerBound(AlgoritmAdaptiveSettings adaptiveAlgoritm, Tgroup group_settings)
        {
            adaptiveAlgoritm.LowerBound = group_settings.lower_bound;
        }

        /// <summary>
        /// The four adaptive fields are copied into a new settings object, one virtual step each,
        /// so a subclass can change a single field.
        /// </summary>
        public virtual void ModelToVModelGroupAlgoritmAdaptiveSettings(Group group, Tgroup group_settings)
        {
            group.AdaptiveAlgoritm = new AlgoritmAdaptiveSettings();
            ModelToVModelGroupAlgoritmAdaptiveDeltaAbsolut(group.AdaptiveAlgoritm, group_settings);
            ModelToVModelGroupAlgoritmAdaptiveDeltaRelative(group.AdaptiveAlgoritm, group_settings);
            ModelToVModelGroupAlgoritmAdaptiveUpperBound(group.AdaptiveAlgoritm, group_settings);
            ModelToVModelGroupAlgoritmAdaptiveLowerBound(group.AdaptiveAlgoritm, group_settings);
        }

        /// <summary>
        /// TimeTransmit comes from time_transmit.minute and TimeShift from time_transmit.shift,
        /// into a new settings object.
        /// </summary>
        public virtual void ModelToVModelGroupAlgoritmPeriodicSettings(Group group, Tgroup group_settings)
        {
            group.PeriodicAlgoritm = new AlgoritmPeriodicSettings();
            group.PeriodicAlgoritm.TimeTransmit = group_settings.time_transmit.minute;
            group.PeriodicAlgoritm.TimeShift = group_settings.time_transmit.shift;
        }

        public virtual void ModelToVModelGroupAlgoritms(Group group, Tgroup_descriptor group_descriptor, Tgroup group_settings)
        {
            ModelToVModelGroupAlgoritmAdaptiveSettings(group, group_settings);
            ModelToVModelGroupAlgoritmPeriodicSettings(group, group_settings);
        }

        /// <summary>
        /// Name, type and sign come from the descriptor; frame kinds and algorithms come from the
        /// group settings. Both lists are indexed by the same group position.
        /// </summary>
        public virtual void ModelToVModelGroup(Group group, Tgroup_descriptor group_descriptor, Tgroup group_settings)
        {
            ModelToVModelGroupName(group, group_descriptor);
            ModelToVModelGroupType(group, group_descriptor);
            ModelToVModelGroupSign(group, group_descriptor);
            ModelToVModelGroupKadrTypes(group, group_settings);
            ModelToVModelGroupAlgoritms(group, group_descriptor, group_settings);
        }

        /// <summary>
        /// Without reCreate, the algorithm list and the group list are emptied and refilled in
        /// place. CurrentAlgoritm is set to the first allowed algorithm, and First throws if
        /// EnkmV2Features supplies none.
        /// </summary>
        public virtual void ModelToVModelGroups()
        {
            if (reCreate)
                _viewModel.Groups = new GroupsSettings(_viewModel);
            else
            {
                _viewModel.Groups.Algoritms.Clear();
                _viewModel.Groups.ListGroups.Clear();
            }

            var allowAlgoritms = EnkmV2Features.GetListAlgoritms();
            foreach (var v in allowAlgoritms)
            {
                _viewModel.Groups.Algoritms.Add(v);
            }

            _viewModel.Groups.CurrentAlgoritm = _viewModel.Groups.Algoritms.First();

            // At most 62 groups are loaded. An amount_of_group of 70 still yields 62, while 5
            // yields five groups taken from the first five entries of group_descriptors and
            // groups, which must both be at least that long.
            for (int groupIndex = 0; groupIndex < 62; groupIndex++)
            {
                if (groupIndex < _model.amount_of_group)
                {
                    var group = new Group(_viewModel, false);
                    ModelToVModelGroup(group, _model.group_descriptors[groupIndex], _model.groups[groupIndex]);
                    _viewModel.Groups.ListGroups.Add(group);
                }
            }
        }

        /// <summary>
        /// Example: a stored port of 2 selects ListPorts[1], the second port; a stored 0 leaves the
        /// device with no port.
        /// </summary>
        public virtual void ModelToVModelDevicePort(Device device, Theading_device heading_device)
        {
            // The stored port is one-based, and 0 means no port; the ports must already be loaded.
            device.Port = heading_device.port.port > 0 ? _viewModel.Ports.ListPorts[heading_device.port.port - 1] : null;
        }

        public virtual void ModelToVModelDeviceDisablePoll(Device device, Theading_device heading_device)
        {
            device.DisablePoll = Convert.ToBoolean(heading_device.port.disable_opros);
        }

        public virtual void ModelToVModelDeviceSynch(Device device, Theading_device heading_device)
        {
            // The stored flag is inverted: disable_synh 0 loads as EnableSynch true, and 1 loads
            // as false.
            device.EnableSynch = !Convert.ToBoolean(heading_device.port.disable_synh);
        }

        public virtual void ModelToVModelDeviceAddress(Device device, Theading_device heading_device)
        {
            device.DeviceAddress = heading_device.address_device;
        }

        /// <summary>
        /// The existing Password collection is cleared and refilled rather than replaced, so the
        /// device keeps its own collection instance.
        /// </summary>
        public virtual void ModelToVModelDevicePassword(Device device, Theading_device heading_device)
        {
            device.Password.Clear();
            for (int i = 0; i < heading_device.password.Count; i++)
                device.Password.Add(heading_device.password[i]);
        }

        /// <summary>
        /// Only parameters that are not TU are matched, by position, against convert_table: entry i
        /// assigns a group to the i-th such parameter. Only the group index is used here; the
        /// stored parameter number serves only to spot empty entries. Entries past the device's
        /// parameter count, or pointing past the loaded groups, are ignored and leave the
        /// parameter's group unchanged.
        /// </summary>
        public virtual void ModelToVModelDeviceParameters(Device device, Theading_device heading_device)
        {
            var parameters = device.Parameters.Where(p => !p.IsTu).ToList();
            for (int i = 0; i < heading_device.convert_table.Count; i++)
            {
                var groupIndex = heading_device.convert_table[i].group;
                var parameterIndex = heading_device.convert_table[i].parameters;

                // The pair 63 and 1023 is the empty marker that VModelToModelDeviceParameters
                // writes for unused or ungrouped slots, so such entries assign nothing.
                if (groupIndex == 63 && parameterIndex == 1023)
                    continue;

                if (parameters.Count > i && _viewModel.Groups.ListGroups.Count > groupIndex)
                {
                    parameters[i].Group = _viewModel.Groups.ListGroups[groupIndex];
                }
            }
        }

        /// <summary>
        /// The port is mapped first. The A1800 commercial synch flag is read only for that type and
        /// relies on CreateDevice returning an A1800Device for it.
        /// </summary>
        public virtual void ModelToVModelDeviceMain(Device device, Theading_device heading_device)
        {
            ModelToVModelDevicePort(device, heading_device);

            if (device.Type == TypePollingDeviceEnum.A1800)
                ((A1800Device)device).A1800SynchMode = Convert.ToBoolean(heading_device.port.commercial_synh);

            ModelToVModelDeviceDisablePoll(device, heading_device);
            ModelToVModelDeviceSynch(device, heading_device);
            ModelToVModelDeviceAddress(device, heading_device);
            ModelToVModelDevicePassword(device, heading_device);
            ModelToVModelDeviceParameters(device, heading_device);
        }

        /// <summary>
        /// Devices and ChannelsAdressing are handled together: both are either recreated or cleared
        /// before any device is added. Each device is built from its stored type, mapped, and asked
        /// to update its parameters before it joins the list. The context menu and channel
        /// addressing refresh once, after all devices are in.
        /// </summary>
        public virtual void ModelToVModelDevices()
        {
            if (reCreate)
                _viewModel.Devices = new DevicesSettings(_viewModel);
            else
                _viewModel.Devices.ListDevices.Clear();

            if (reCreate)
                _viewModel.ChannelsAdressing = new ChannelsAdressing(_viewModel);
            else
                _viewModel.ChannelsAdressing.ParametersAdressing.Clear();

            for (int i = 0; i < _model.port_devices.Count; i++)
            {
                // The stored type byte is cast directly to TypePollingDeviceEnum to choose which
                // device CreateDevice builds.
                Device device = EnkmV2Features.CreateDevice((TypePollingDeviceEnum)_model.port_devices[i].type_device, _viewModel);
                ModelToVModelDeviceMain(device, _model.port_devices[i]);
                device.UpdateParameters();
                _viewModel.Devices.ListDevices.Add(device);
            }

            _viewModel.Devices.UpdateDeviceContextMenu();
            _viewModel.ChannelsAdressing.UpdateParameters();
        }

        /// <summary>
        /// The name uses the position in the stored table, not in the channel list. If socket 2 of
        /// 4 is disabled, the stored third socket becomes the second listed channel but is still
        /// named "Socket-3".
        /// </summary>
        public virtual void ModelToVModelChannelName(Channel Channel, Thead_chanel head_chanel, int index)
        {
            Channel.InterfaceName = string.Format("Socket-{0}", (index + 1));
        }

        public virtual void ModelToVModelChannelInterface(Channel Channel, Thead_chanel head_chanel)
        {
            // The interface is picked by its Index matching Select_eth_port. When none matches,
            // the first entry of InterfacePortList is used, so that list must not be empty.
            var interfaceList = Channel.InterfacePortList.Where(i => i.Index == head_chanel.enable.Select_eth_port).ToList();
            Channel.InterfacePort = interfaceList.Count > 0 ? interfaceList.First() : Channel.InterfacePortList.First();
        }

        public virtual void ModelToVModelChannelEthernet(Channel Channel, Thead_chanel head_chanel)
        {
            Channel.IP = new IpAddress2();
            Channel.IP.IPstring = head_chanel.enable_IP.IPstring;
            Channel.Port = head_chanel.port;
            // SocketState is a direct cast of the stored byte, the inverse of the byte cast in
            // VModelToModelChannelEthernet.
            Channel.SocketState = (SocketStateEnum)head_chanel.enable.active_socket;
        }

        public virtual void ModelToVModelChannelIec104(Channel Channel, Thead_chanel head_chanel)
        {
            Channel.AsduAddress = head_chanel.chanel_address;
        }

        public virtual void ModelToVModelChannelAllow(Channel Channel, Thead_chanel head_chanel)
        {
            Channel.EnableTU = Convert.ToBoolean(head_chanel.enable.enable_TU);
            Channel.EnableProgramming = Convert.ToBoolean(head_chanel.enable.enable_programming);
            Channel.EnableSynhTime = Convert.ToBoolean(head_chanel.enable.enable_synh_time);
            Channel.EnableSverhadaptive = Convert.ToBoolean(head_chanel.enable.enable_sverhadaptive);
        }

        public virtual void ModelToVModelChannelProtocol(Channel Channel, Thead_chanel head_chanel)
        {
            // Same pick-or-first rule as the interface, keyed on SeqIndex against select_protocol;
            // a stored value with no match selects the first protocol.
            var protocolList = Channel.ProtocolList.Where(i => i.SeqIndex == head_chanel.enable.select_protocol).ToList();
            Channel.Protocol = protocolList.Count > 0 ? protocolList.First() : Channel.ProtocolList.First();
        }

        public virtual void ModelToVModelChannelAddressing(Channel Channel, Thead_chanel head_chanel)
        {
            // Bit counts are stored minus one, so a stored adr of 7 shows as 8 address bits; the
            // save side subtracts one again.
            Channel.ParameterAddressBitsCount = (byte)(head_chanel.enable.adr + 1);
            Channel.ParameterGroupBitsCount = (byte)(head_chanel.enable.group + 1);
            Channel.ThroughAddressing = Convert.ToBoolean(head_chanel.enable.compress_adress);
        }

        public virtual void ModelToVModelChannelThroughMode(Channel Channel, Thead_chanel head_chanel)
        {
            Channel.CloseSessionAfte10MinOfSilence = Convert.ToBoolean(head_chanel.enable.close_afte10min_of_silence);
            Channel.SendBusy = Convert.ToBoolean(head_chanel.enable.send_Busy);
        }

        /// <summary>
        /// Loads this channel's per-group algorithm switches from channel_descriptor. The channel
        /// is found by its position in ListChannels, so it must already be in the list;
        /// ModelToVModelChannels ensures this by adding it before mapping. The descriptor list is
        /// read at that same position, matching the save side, which appends one descriptor per
        /// saved channel in list order.
        /// </summary>
        public virtual void ModelToVModelChannelGroupAlgoritmsEnable(Channel channel, Thead_chanel head_chanel, int groupIndex)
        {
            int channelIndex = _viewModel.Channels.ListChannels.IndexOf(channel);
            Tchanel_descriptor chanel_descriptor = _model.group_descriptors[groupIndex].channel_descriptor[channelIndex];

            Group group = _viewModel.Groups.ListGroups[groupIndex];

            // Each algorithm set must already hold an entry for this channel; First throws if it
            // does not.
            var channelSet = group.AbsoluteAdaptiveAlgoritmSet.Where(g => g.Channel == channel).First();
            channelSet.Index = chanel_descriptor.absolut_adaptiv_algoritm;

            channelSet = group.RelativeAdaptiveAlgoritmSet.Where(g => g.Channel == channel).First();
            channelSet.Index = chanel_descriptor.relative_adaptiv_algoritm;

            channelSet = group.LimitAdaptiveAlgoritmSet.Where(g => g.Channel == channel).First();
            channelSet.Index = chanel_descriptor.limit_adaptiv_algoritm;

            channelSet = group.PeriodicAlgoritmSet.Where(g => g.Channel == channel).First();
            channelSet.Index = chanel_descriptor.periodic_algoritm;

            channelSet = group.BackgroundAlgoritmSet.Where(g => g.Channel == channel).First();
            channelSet.Index = chanel_descriptor.background_algoritm;

            // Commands 100 and 101 share the single stored request_100_101_enabled. A set whose
            // command is not available for the group is forced to 0 instead of taking that shared
            // value.
            channelSet = group.Command100AlgoritmSet.Where(g => g.Channel == channel).First();
            if (group.Command100Available)
                channelSet.Index = chanel_descriptor.request_100_101_enabled;
            else
                channelSet.Index = 0;

            channelSet = group.Command101AlgoritmSet.Where(g => g.Channel == channel).First();
            if (group.Command101Available)
                channelSet.Index = chanel_descriptor.request_100_101_enabled;
            else
                channelSet.Index = 0;
        }

        public virtual void ModelToVModelChannelGroupsAlgoritmsEnable(Channel channel, Thead_chanel head_chanel)
        {
            List<Group> groups = _viewModel.Groups.ListGroups.ToList();

            for (int i = 0; i < groups.Count; i++)
            {
                ModelToVModelChannelGroupAlgoritmsEnable(channel, head_chanel, i);
            }
        }

        /// <summary>
        /// Runs after the enable step and corrects its flags against the channel's transmit
        /// element, read at the channel's list position. Group positions are stored one-based, so
        /// group 0 appears as member 1. If any of the three adaptive flags is on and the group is
        /// missing from adaptive_composition, all three are turned off.
        /// </summary>
        public virtual void ModelToVModelChannelGroupAlgoritmsTransmit(Channel channel, int groupIndex, Thead_chanel head_chanel)
        {
            Group group = _viewModel.Groups.ListGroups[groupIndex];
            int channelIndex = _viewModel.Channels.ListChannels.IndexOf(channel);
            Tadj_tx_element tadj_tx = _model.transmit_elements[channelIndex];

            var groupSet = group.AbsoluteAdaptiveAlgoritmSet.Where(g => g.Channel == channel).First();
            var groupSet1 = group.RelativeAdaptiveAlgoritmSet.Where(g => g.Channel == channel).First();
            var groupSet2 = group.LimitAdaptiveAlgoritmSet.Where(g => g.Channel == channel).First();
            if (groupSet.Index == 1 || groupSet1.Index == 1 || groupSet2.Index == 1)
            {
                if (tadj_tx.adaptive_composition.member.IndexOf((byte)(groupIndex + 1)) < 0)
                {
                    groupSet.Index = 0;
                    groupSet1.Index = 0;
                    groupSet2.Index = 0;
                }
            }
            // Periodic and background flags are checked the same way, each against its own
            // composition.
            groupSet = group.PeriodicAlgoritmSet.Where(g => g.Channel == channel).First();
            if (groupSet.Index == 1)
            {
                if (tadj_tx.periodic_composition.member.IndexOf((byte)(groupIndex + 1)) < 0)
                {
                    groupSet.Index = 0;
                }
            }
            groupSet = group.BackgroundAlgoritmSet.Where(g => g.Channel == channel).First();
            if (groupSet.Index == 1)
            {
                if (tadj_tx.background_composition.member.IndexOf((byte)(groupIndex + 1)) < 0)
                {
                    groupSet.Index = 0;
                }
            }

            // Command 100 has 16 sets: set 0 follows common100_composition, and sets 1 to 15
            // follow group_100[i - 1]. Command 101 has five sets, each following group_101[i].
            // Missing sets are added to the group first, and this channel's entry in each set is
            // then set to 0 or 1.
            const int max_100_sets = 16;
            const int max_101_sets = 5;
            for (int i = 0; i < max_100_sets; i++)
            {
                if (i >= group.Command100SetsAlgoritm.Count)
                    group.Command100SetsAlgoritm.Add(new ChannelAlgoritmGroup());

                var groupSetItem = group.Command100SetsAlgoritm[i].ListSetAlgoritm.Where(g => g.Channel == channel).First();
                if (i == 0)
                {
                    if (tadj_tx.common100_composition.member.IndexOf((byte)(groupIndex + 1)) < 0)
                    {
                        groupSetItem.Index = 0;
                    }
                    else
                    {
                        groupSetItem.Index = 1;
                    }
                }
                else if ((i - 1) < tadj_tx.group_100.Count)
                {
                    // Example: with two stored group_100 entries, set 1 reads group_100[0] and set
                    // 2 reads group_100[1], while sets 3 to 15 fall to the branch below and get 0.
                    if (tadj_tx.group_100[i - 1].member.IndexOf((byte)(groupIndex + 1)) < 0)
                    {
                        groupSetItem.Index = 0;
                    }
                    else
                    { groupSetItem.Index = 1; }
                }
                else
                {
                    groupSetItem.Index = 0;
                }
            }
            // Same as the command-100 loop, without the common entry: set i reads group_101[i]
            // when it exists and is 0 otherwise.
            for (int i = 0; i < max_101_sets; i++)
            {
                if (i >= group.Command101SetsAlgoritm.Count)
                    group.Command101SetsAlgoritm.Add(new ChannelAlgoritmGroup());

                var groupSetItem = group.Command101SetsAlgoritm[i].ListSetAlgoritm.Where(g => g.Channel == channel).First();
                if (i < tadj_tx.group_101.Count)
                {
                    if (tadj_tx.group_101[i].member.IndexOf((byte)(groupIndex + 1)) < 0)
                    {
                        groupSetItem.Index = 0;
                    }
                    else
                    { groupSetItem.Index = 1; }
                }
                else
                {
                    groupSetItem.Index = 0;
                }
            }
        }

        public virtual void ModelToVModelChannelGroupsAlgoritmsTransmit(Channel channel, Thead_chanel head_chanel)
        {
            List<Group> groups = _viewModel.Groups.ListGroups.ToList();

            for (int i = 0; i < groups.Count; i++)
            {
                ModelToVModelChannelGroupAlgoritmsTransmit(channel, i, head_chanel);
            }
        }

        /// <summary>
        /// Interface and protocol are chosen from lists the channel already carries from
        /// CreateNewChannel. The enable step must come before the transmit step, because the
        /// transmit step reads and narrows the flags the enable step set.
        /// </summary>
        public virtual void ModelToVModelChannelMain(Channel Channel, Thead_chanel head_chanel)
        {
            ModelToVModelChannelInterface(Channel, head_chanel);
            ModelToVModelChannelEthernet(Channel, head_chanel);
            ModelToVModelChannelIec104(Channel, head_chanel);
            ModelToVModelChannelAllow(Channel, head_chanel);
            ModelToVModelChannelProtocol(Channel, head_chanel);
            ModelToVModelChannelAddressing(Channel, head_chanel);
            ModelToVModelChannelThroughMode(Channel, head_chanel);
            ModelToVModelChannelGroupsAlgoritmsEnable(Channel, head_chanel);
            ModelToVModelChannelGroupsAlgoritmsTransmit(Channel, head_chanel);
        }

        /// <summary>
        /// At most four stored sockets are read. A channel object is created for each, but only
        /// sockets whose disable_socket is zero are added. They are added before naming and mapping
        /// so that the later IndexOf lookups find them. The channel updates run once after the
        /// loop.
        /// </summary>
        public virtual void ModelToVModelChannels()
        {
            if (reCreate)
                _viewModel.Channels = new ChannelsSettings(_viewModel);
            else
                _viewModel.Channels.ListChannels.Clear();

            for (int i = 0; i < 4; i++)
            {
                if (i < _model.head_chanels.Count)
                {
                    Thead_chanel head_chanel = _model.head_chanels[i];
                    Channel Channel = _viewModel.Channels.CreateNewChannel();
                    if (!Convert.ToBoolean(head_chanel.enable.disable_socket))
                    {
                        _viewModel.Channels.AddChannelWithoutUpdate(Channel);
                        ModelToVModelChannelName(Channel, head_chanel, i);
                        ModelToVModelChannelMain(Channel, head_chanel);
                    }
                }
            }
            _viewModel.Channels.UpdateNewChannels();
            _viewModel.Channels.UpdateChannels();
        }

        /// <summary>
        /// Each answer is built from its stored text in order, so list position i matches the
        /// stored one-based answer number i + 1.
        /// </summary>
        public virtual void ModelToVModelAnswers()
        {
            if (reCreate)
                _viewModel.States.Answers = new AnswersSettings();
            else
                _viewModel.States.Answers.ListAnswers.Clear();

            for (int i = 0; i < _model.Answers.Count; i++)
            {
                var answer = new Answer(_model.Answers[i].answer_rec);
                _viewModel.States.Answers.ListAnswers.Add(answer);
            }
        }

        /// <summary>
        /// Each command's next-state entries are read until the first entry whose num_answer and
        /// new_status are both 0, the shape of the closing entry that VModelToModelCommands
        /// appends. Answers must already be loaded, since the entries link to them.
        /// </summary>
        public virtual void ModelToVModelCommands()
        {
            if (reCreate)
                _viewModel.States.Commands = new CommandsSettings(_viewModel);
            else
                _viewModel.States.Commands.ListCommands.Clear();

            for (int i = 0; i < _model.Commands.Count; i++)
            {
                var command = new Command(_viewModel.States, _viewModel.States.Commands);
                command.RealyName = _model.Commands[i].command_send;
                command.CountToReset = _model.Commands[i].count_to_reset;
                command.Timeout = _model.Commands[i].command_timeout;
                for (int j = 0; j < _model.Commands[i].select_next_state.Count; j++)
                {
                    if (_model.Commands[i].select_next_state[j].num_answer == 0 &&
                       _model.Commands[i].select_next_state[j].new_status == 0)
                        break;
                    var answerIndex = _model.Commands[i].select_next_state[j].num_answer;
                    // num_answer is one-based: 3 selects ListAnswers[2], and 0 or a number past
                    // the list gives a next state with no answer.
                    var answer = (answerIndex > 0 && answerIndex - 1 < _viewModel.States.Answers.ListAnswers.Count) ? _viewModel.States.Answers.ListAnswers[answerIndex - 1] : null;
                    var socketState = new SocketNextState(answer, command);
                    socketState.TimeToNextCommand = _model.Commands[i].select_next_state[j].time_to_next_command;
                    socketState.NewStatus = _model.Commands[i].select_next_state[j].new_status;
                    command.SocketNextStates.Add(socketState);
                }
                _viewModel.States.Commands.ListCommands.Add(command);
            }

            // Derives the APN from the command list just built.
            ModelToVModelGsmSAPNString();
        }

        public virtual void ModelToVModelMessages()
        {
            if (reCreate)
                _viewModel.States.Messages = new MessagesSettings();
            else
                _viewModel.States.Messages.ListMessages.Clear();

            for (int i = 0; i < _model.Messages.Count; i++)
            {
                var message = new Message();
                message.Name = _model.Messages[i].Mess.answer_rec;
                message.NewStatus = _model.Messages[i].new_status;
                message.Timeout = _model.Messages[i].message_timeout;
                _viewModel.States.Messages.ListMessages.Add(message);
            }
        }

        /// <summary>
        /// Always builds 32 states. Slots within command_doing get a one-based Index and the
        /// command at that one-based number; 0, or a number past the command list, gives no
        /// command. Slots beyond command_doing keep State's defaults. The 255 that the save side
        /// writes for unused slots loads as no command as long as fewer than 255 commands exist.
        /// </summary>
        public virtual void ModelToVModelStatesCommon()
        {
            if (reCreate)
                _viewModel.States.States = new StatesCommonSettings();

            _viewModel.States.States.PPPState = _model.programming_Wismo.PPP_state;
            _viewModel.States.States.RINGState = _model.programming_Wismo.RING_state;
            _viewModel.States.States.CloseSocketState = _model.programming_Wismo.close_soket;
            _viewModel.States.States.WaitRingState = _model.programming_Wismo.wait_Ring_state;
            _viewModel.States.States.Timeout = _model.programming_Wismo.timeout_min;

            if (reCreate)
                _viewModel.States.States.ListStates = new System.Collections.ObjectModel.ObservableCollection<State>();
            else
                _viewModel.States.States.ListStates.Clear();


            for (int i = 0; i < 32; i++)
            {
                var state = new State(_viewModel.States);
                if (i < _model.programming_Wismo.command_doing.Count)
                {
                    state.Index = i + 1;
                    state.Command = _model.programming_Wismo.command_doing[i] == 0 || _model.programming_Wismo.command_doing[i] > _viewModel.States.Commands.ListCommands.Count
                  ? null : _viewModel.States.Commands.ListCommands[_model.programming_Wismo.command_doing[i] - 1];
                }
                _viewModel.States.States.ListStates.Add(state);
            }
        }

        /// <summary>
        /// Answers load before commands because next states link to answers, and commands load
        /// before the common states because each state links to a command.
        /// </summary>
        public virtual void ModelToVModelStates()
        {
            if (reCreate)
                _viewModel.States = new StatesSettings();

            ModelToVModelAnswers();
            ModelToVModelCommands();
            ModelToVModelMessages();
            ModelToVModelStatesCommon();
        }

        /// <summary>
        /// Unlike the other references, the no-carrier answer is stored zero-based: 0 selects the
        /// first answer. If States or Answers is null, the lifted comparison is false and nothing
        /// is set; an index at or past the count also leaves the current value in place.
        /// </summary>
        public virtual void InitAnswersModemRingModeNoCarrierAnswer()
        {
            if (_model.NO_CARRIER_answer < _viewModel.States?.Answers?.ListAnswers.Count)
                _viewModel.Modem.RingMode.NoCarrierAnswer = _viewModel.States.Answers.ListAnswers[_model.NO_CARRIER_answer];
        }

        public virtual void InitAnswers()
        {
            InitAnswersModemRingModeNoCarrierAnswer();
        }

        /// <summary>
        /// The reset command is stored one-based, with 0 meaning none: 2 selects ListCommands[1].
        /// Null sections make the comparison false, as in the answer case.
        /// </summary>
        public virtual void InitCommandsModemCommonResetCommand()
        {
            if (_model.reset_command > 0 && _model.reset_command <= _viewModel.States?.Commands?.ListCommands.Count)
                _viewModel.Modem.Common.ResetCommand = _viewModel.States.Commands.ListCommands[_model.reset_command - 1];
        }

        public virtual void InitCommands()
        {
            InitCommandsModemCommonResetCommand();
        }

        /// <summary>
        /// The version and device ID are taken from deviceInformation, which the editor shows, and
        /// overwrite those fields of the copied deviceInfo; the serial number also comes from
        /// deviceInformation.
        /// </summary>
        public virtual void VModelToModelVersion()
        {
            _model.deviceInfo = _viewModel.deviceInfo;
            _model.deviceInfo.version = _viewModel.deviceInformation.firmwareVersion;

            _model.deviceInfo.DeviceID = _viewModel.deviceInformation.deviceId;
            _model.SerialNumber = _viewModel.deviceInformation.serialNumber;
        }

        public virtual void VModelToModelResetTimeout()
        {
            _model.TCP_without_receive_Timeout = _viewModel.Common.TcpWithoutReceiveTimeout;
        }

        public virtual void VModelToModelStringOfLocation()
        {
            _model.string_of_location = _viewModel.Common.StringOfLocation;
        }

        public virtual void VModelToModelAuthorization()
        {
            _model.user_name_string = _viewModel.Common.UserNameString;
            _model.password_string = _viewModel.Common.PasswordString;
        }

        public virtual void VModelToModelShiftFromUTC()
        {
            _model.shift_from_UTC = _viewModel.Common.ShiftFromUTC;
        }

        /// <summary>
        /// time_refresh is replaced with a new object, so only its time_refresh field comes from
        /// the view model.
        /// </summary>
        public virtual void VModelToModelDevicesPollingTimeout()
        {
            _model.time_refresh = new Ttime_refresh();
            _model.time_refresh.time_refresh = _viewModel.Common.DevicesPollingTimeout;
        }

        public virtual void VModelToModelCommon()
        {
            VModelToModelResetTimeout();
            VModelToModelStringOfLocation();
            VModelToModelAuthorization();
            VModelToModelShiftFromUTC();
            VModelToModelDevicesPollingTimeout();
        }

        public virtual void VModelToModelPingEnable()
        {
            _model.Ping.enable_PING = Convert.ToByte(_viewModel.Ping.Enable);
        }

        public virtual void VModelToModelPingIpAddress()
        {
            _model.Ping.PING_adr = new IpAddress2();
            _model.Ping.PING_adr.IPstring = _viewModel.Ping.IpAddress.IPstring;
        }

        public virtual void VModelToModelPingTime()
        {
            _model.Ping.ping_time = _viewModel.Ping.Time;
        }

        public virtual void VModelToModelPingWaitTime()
        {
            _model.Ping.ping_wait_time = _viewModel.Ping.WaitTime;
        }

        public virtual void VModelToModelPingNumNegAnswerForReset()
        {
            _model.Ping.unanswer_ping = _viewModel.Ping.NumNegAnswerForReset;
        }

        public virtual void VModelToModelPingResetTime()
        {
            _model.Ping.reset_time = _viewModel.Ping.ResetTime;
        }

        public virtual void VModelToModelPingProgressiveReset()
        {
            _model.Ping.progressive_reset = Convert.ToByte(_viewModel.Ping.ProgressiveReset);
        }

        /// <summary>
        /// Ping is rebuilt from a new TPing, so any TPing field not set by the seven steps below
        /// takes its constructed default rather than the initializer's value.
        /// </summary>
        public virtual void VModelToModelPing()
        {
            _model.Ping = new TPing();

            VModelToModelPingEnable();
            VModelToModelPingIpAddress();
            VModelToModelPingTime();
            VModelToModelPingWaitTime();
            VModelToModelPingNumNegAnswerForReset();
            VModelToModelPingResetTime();
            VModelToModelPingProgressiveReset();
        }

        /// <summary>
        /// reset_command is the one-based position of ResetCommand: the second command gives 2, and
        /// no selection gives IndexOf -1 plus 1, which is 0, the value the loader reads as none.
        /// </summary>
        public virtual void VModelToModelModemCommon()
        {
            _model.BaudRateGSM = _viewModel.Modem.Common.BaudRateGsm;
            _model.TIMEOUT_TCP_MODBUS = _viewModel.Modem.Common.TimeoutTcpModbus;
            _model.repeat_answer = _viewModel.Modem.Common.RepeatAnswer;
            _model.reset_command = (byte)(_viewModel.States.Commands.ListCommands.IndexOf(_viewModel.Modem.Common.ResetCommand) + 1);
        }

        /// <summary>
        /// csd_gprs is replaced here, so this step must come before VModelToModelModemLog and
        /// VModelToModelEthernetIec104Settings, which write more flags into the new object.
        /// </summary>
        public virtual void VModelToModelModemThroughMode()
        {
            _model.csd_gprs = new Tcsd_gprs();

            _model.csd_gprs.select0506_skvoznoi = Convert.ToByte(_viewModel.Modem.ThroughMode.DirectGsmTo485With0506);
            _model.csd_gprs.enable_directGSM_485 = Convert.ToByte(_viewModel.Modem.ThroughMode.EnableDirectGsmTo485);
        }

        public virtual void VModelToModelModemLog()
        {
            _model.csd_gprs.enable_log_ppp_packets = Convert.ToByte(_viewModel.Modem.Log.EnableLogPppPackets);
            _model.csd_gprs.enable_log_IPppp_packets = Convert.ToByte(_viewModel.Modem.Log.EnableLogIpPppPackets);
        }

        public virtual void VModelToModelModemRingMode()
        {
            _model.RING_timeout = _viewModel.Modem.RingMode.RingTimeout;
            // Stored zero-based, with no +1, to match InitAnswersModemRingModeNoCarrierAnswer.
            _model.NO_CARRIER_answer = (byte)_viewModel.States.Answers.ListAnswers.IndexOf(_viewModel.Modem.RingMode.NoCarrierAnswer);
            _model.TU_wait_ring_modem = _viewModel.Modem.RingMode.TuWaitRingModem;
        }

        public virtual void VModelToModelModemAdditianal()
        {
            VModelToModelModemThroughMode();
            VModelToModelModemLog();
            VModelToModelModemRingMode();
        }

        public virtual void VModelToModelModem()
        {
            VModelToModelModemCommon();
            VModelToModelModemAdditianal();
        }

        public virtual void VModelToModelEthernetMyIp()
        {
            _model.MyIP_Eth = new IpAddress2();
            _model.MyIP_Eth.IPstring = _viewModel.Ethernet.MyIP.IPstring;
        }

        public virtual void VModelToModelEthernetClientsSettings()
        {
            _model.EPHEMERAL_PORT_START = _viewModel.Ethernet.ClientsSettings.EphemeralPortStart;
            _model.EPHEMERAL_PORT_END = _viewModel.Ethernet.ClientsSettings.EphemeralPortEnd;
        }

        /// <summary>
        /// enable_104 goes into the csd_gprs object created by the modem step; the remaining values
        /// are top-level model fields.
        /// </summary>
        public virtual void VModelToModelEthernetIec104Settings()
        {
            _model.csd_gprs.enable_104 = Convert.ToByte(_viewModel.Ethernet.Iec104Settings.Enable);
            _model.max_numbr_of_message = _viewModel.Ethernet.Iec104Settings.K;
            _model.numbr_of_uncon_message = _viewModel.Ethernet.Iec104Settings.W;
            _model.TIMER1 = _viewModel.Ethernet.Iec104Settings.T1;
            _model.TIMER2 = _viewModel.Ethernet.Iec104Settings.T2;
            _model.TIMER3 = _viewModel.Ethernet.Iec104Settings.T3;
        }

        public virtual void VModelToModelEthernet()
        {
            VModelToModelEthernetMyIp();
            VModelToModelEthernetClientsSettings();
            VModelToModelEthernetIec104Settings();
        }

        /// <summary>
        /// Always stores exactly two baud rates, taken from the first two ports, so ListPorts must
        /// hold at least two entries.
        /// </summary>
        public virtual void VModelToModelPorts()
        {
            _model.BaudRate485 = new List<uint>();

            for (int i = 0; i < 2; i++)
            {
                _model.BaudRate485.Add(_viewModel.Ports.ListPorts[i].Baudrate);
            }
        }

        public virtual void VModelToModelGroupName(Group group, Tgroup_descriptor group_descriptor)
        {
            group_descriptor.GroupName = group.Name;
        }

        /// <summary>
        /// common_descriptor is created here, which is why VModelToModelGroup calls this step
        /// before Sign and AmountParameters, both of which write into it.
        /// </summary>
        public virtual void VModelToModelGroupType(Group group, Tgroup_descriptor group_descriptor)
        {
            group_descriptor.common_descriptor = new Tgroup_common_descriptor();
            group_descriptor.common_descriptor.type = EnkmV2Features.GetGroupTypeIndex((GroupTypeEnum)(group.Type.EnumIndex));
        }

        public virtual void VModelToModelGroupSign(Group group, Tgroup_descriptor group_descriptor)
        {
            group_descriptor.common_descriptor.sign = Convert.ToByte(group.Sign);
        }

        /// <summary>
        /// Counts, across every device, the parameters whose Group is this group, and stores the
        /// total as a ushort.
        /// </summary>
        public virtual void VModelToModelGroupAmountParameters(Group group, Tgroup_descriptor group_descriptor)
        {
            ushort num = 0;
            foreach (var v in _viewModel.Devices.ListDevices)
            {
                num += (ushort)v.Parameters.Where(p => p.Group == group).ToList().Count;
            }
            group_descriptor.common_descriptor.amount_parameters = num;
        }

        /// <summary>
        /// Writes the five frame kinds in the order ModelToVModelGroupKadrTypes reads them; an
        /// unset kind is stored as 0.
        /// </summary>
        public virtual void VModelToModelGroupKadrTypes(Group group, Tgroup group_settings)
        {
            group_settings.TI = new List<byte>();
            group_settings.TI.Add(group.KadrTypes.PeriodicKadrType != null ? group.KadrTypes.PeriodicKadrType.ShortDescription : (byte)0);
            group_settings.TI.Add(group.KadrTypes.BackgroundKadrType != null ? group.KadrTypes.BackgroundKadrType.ShortDescription : (byte)0);
            group_settings.TI.Add(group.KadrTypes.AdaptiveKadrType != null ? group.KadrTypes.AdaptiveKadrType.ShortDescription : (byte)0);
            group_settings.TI.Add(group.KadrTypes.Command100KadrType != null ? group.KadrTypes.Command100KadrType.ShortDescription : (byte)0);
            group_settings.TI.Add(group.KadrTypes.Command101KadrType != null ? group.KadrTypes.Command101KadrType.ShortDescription : (byte)0);
        }

        public virtual void VModelToModelGroupAdaptiveAlgoritmDeltaAbsolut(Group group, AlgoritmAdaptiveSettings adaptiveSettings, Tgroup group_settings)
        {
            group_settings.delta_absolut = adaptiveSettings.DeltaAbsolut;
        }

        public virtual void VModelToModelGroupAdaptiveAlgoritmDeltaRelative(Group group, AlgoritmAdaptiveSettings adaptiveSettings, Tgroup group_settings)
        {
            group_settings.delta_relative = adaptiveSettings.DeltaRelative;
        }

        public virtual void VModelToModelGroupAdaptiveAlgoritmUpperBound(Group group, AlgoritmAdaptiveSettings adaptiveSettings, Tgroup group_settings)
        {
            group_settings.upper_bound = adaptiveSettings.UpperBound;
        }

        public virtual void VModelToModelGroupAdaptiveAlgoritmLowerBound(Group group, AlgoritmAdaptiveSettings adaptiveSettings, Tgroup group_settings)
        {
            group_settings.lower_bound = adaptiveSettings.LowerBound;
        }

        /// <summary>
        /// Each adaptive field gets its own virtual step, mirroring the load side.
        /// </summary>
        public virtual void VModelToModelGroupAdaptiveAlgoritmsSettings(Group group, Tgroup group_settings)
        {
            AlgoritmAdaptiveSettings adaptiveSettings = group.AdaptiveAlgoritm;
            VModelToModelGroupAdaptiveAlgoritmDeltaAbsolut(group, adaptiveSettings, group_settings);
            VModelToModelGroupAdaptiveAlgoritmDeltaRelative(group, adaptiveSettings, group_settings);
            VModelToModelGroupAdaptiveAlgoritmUpperBound(group, adaptiveSettings, group_settings);
            VModelToModelGroupAdaptiveAlgoritmLowerBound(group, adaptiveSettings, group_settings);
        }

        /// <summary>
        /// time_transmit is created here; minute and shift come from TimeTransmit and TimeShift.
        /// </summary>
        public virtual void VModelToModelGroupPeriodicAlgoritmSettings(Group group, Tgroup group_settings)
        {
            AlgoritmPeriodicSettings periodicSettings = group.PeriodicAlgoritm;
            group_settings.time_transmit = new Ttime_transmit();
            group_settings.time_transmit.minute = periodicSettings.TimeTransmit;
            group_settings.time_transmit.shift = periodicSettings.TimeShift;
        }

        public virtual void VModelToModelGroupAlgoritms(Group group, Tgroup group_settings)
        {
            VModelToModelGroupAdaptiveAlgoritmsSettings(group, group_settings);
            VModelToModelGroupPeriodicAlgoritmSettings(group, group_settings);
        }

        /// <summary>
        /// Order within the group matters: the type step creates common_descriptor, which the sign
        /// and parameter-count steps then fill.
        /// </summary>
        public virtual void VModelToModelGroup(Group group, Tgroup_descriptor group_descriptor, Tgroup group_settings)
        {
            VModelToModelGroupName(group, group_descriptor);
            VModelToModelGroupType(group, group_descriptor);
            VModelToModelGroupSign(group, group_descriptor);
            VModelToModelGroupAmountParameters(group, group_descriptor);
            VModelToModelGroupKadrTypes(group, group_settings);
            VModelToModelGroupAlgoritms(group, group_settings);
        }

        /// <summary>
        /// Descriptors and settings are appended in ListGroups order, so stored position i is
        /// ListGroups[i], the position that device convert tables and channel compositions refer
        /// to. The channel steps later add channel descriptors to these descriptors.
        /// </summary>
        public virtual void VModelToModelGroups()
        {
            _model.group_descriptors = new List<Tgroup_descriptor>();
            _model.groups = new List<Tgroup>();
            _model.amount_of_group = (ushort)_viewModel.Groups.ListGroups.Count;

            foreach (var group in _viewModel.Groups.ListGroups)
            {
                var group_descriptor = new Tgroup_descriptor();
                var group_setting = new Tgroup();

                VModelToModelGroup(group, group_descriptor, group_setting);

                _model.group_descriptors.Add(group_descriptor);
                _model.groups.Add(group_setting);
            }
        }

        /// <summary>
        /// Inverse of ModelToVModelDevicePort: the second port is stored as 2, and a device with no
        /// port, or with a port not in ListPorts, is stored as 0.
        /// </summary>
        public virtual void VModelToModelDevicePort(Theading_device heading_device, Device device)
        {
            int portIndex = _viewModel.Ports.ListPorts.IndexOf(device.Port);
            heading_device.port.port = (byte)((portIndex < 0) ? 0 : portIndex + 1);
        }

        public virtual void VModelToModelDeviceDisablePoll(Theading_device heading_device, Device device)
        {
            heading_device.port.disable_opros = Convert.ToByte(device.DisablePoll);
        }

        public virtual void VModelToModelDeviceSynch(Theading_device heading_device, Device device)
        {
            // Inverted back: EnableSynch true is stored as disable_synh 0.
            heading_device.port.disable_synh = Convert.ToByte(!device.EnableSynch);
        }

        /// <summary>
        /// The stored type is the TypeIndex of the polling device descriptor whose Type matches;
        /// First throws if EnkmV2Features lists none for this device type.
        /// </summary>
        public virtual void VModelToModelDeviceType(Theading_device heading_device, Device device)
        {
            List<PollingDeviceDescriptor> pollingDevicesList = EnkmV2Features.GetListPollingDevices(_viewModel);
            heading_device.type_device = pollingDevicesList.Where(x => x.Type == device.Type).First().TypeIndex;
        }

        public virtual void VModelToModelDeviceAddress(Theading_device heading_device, Device device)
        {
            heading_device.address_device = device.DeviceAddress;
        }

        /// <summary>
        /// Always stores eight bytes: a three-byte password is followed by five zeros, and bytes
        /// past the eighth are dropped.
        /// </summary>
        public virtual void VModelToModelDevicePassword(Theading_device heading_device, Device device)
        {
            heading_device.password = new List<byte>();
            for (int i = 0; i < 8; i++)
            {
                if (i < device.Password.Count)
                    heading_device.password.Add(device.Password[i]);
                else
                    heading_device.password.Add(0);
            }
        }

        /// <summary>
        /// Always writes 60 entries, one per non-TU parameter position, padded with the empty pair
        /// 63 and 1023. A grouped parameter stores its group position and its one-based rank among
        /// all non-TU parameters in that group, counted device by device in list order. Example: if
        /// device A has two parameters in group 0 and device B has one, B's parameter is stored as
        /// group 0, parameter 3.
        /// </summary>
        public virtual void VModelToModelDeviceParameters(Theading_device heading_device, Device device)
        {
            var parameters = device.Parameters.Where(p => !p.IsTu).ToList();
            heading_device.convert_table = new List<Tadress>();

            for (int i = 0; i < 60; i++)
            {
                Tadress tadress = new Tadress();
                if (parameters.Count > i)
                {
                    var Parameter = parameters[i];
                    int groupIndex = _viewModel.Groups.ListGroups.IndexOf(Parameter.Group);
                    // A group not found in ListGroups is stored as 63, the empty group marker the
                    // loader skips.
                    tadress.group = (byte)((groupIndex < 0) ? 63 : groupIndex);
                    if (Parameter.Group == null)
                    {
                        // An ungrouped parameter gets 1023, forming the pair 63 and 1023 that
                        // ModelToVModelDeviceParameters ignores.
                        tadress.parameters = 1023;
                    }
                    else
                    {
                        List<ParameterAddress> parametersInGroup = new List<ParameterAddress>();
                        foreach (var device1 in _viewModel.Devices.ListDevices)
                            parametersInGroup.AddRange(device1.Parameters.Where(p => !p.IsTu).Where(p => p.Group == Parameter.Group).ToList());
                        int paramaterIndex = parametersInGroup.IndexOf(Parameter);
                        tadress.parameters = (byte)((paramaterIndex < 0) ? 1023 : (paramaterIndex + 1));
                    }
                }
                else
                {
                    tadress.group = 63;
                    tadress.parameters = 1023;
                }
                heading_device.convert_table.Add(tadress);
            }
        }

        /// <summary>
        /// port is created first because the port, synch, poll and A1800 flags are all written into
        /// it.
        /// </summary>
        public virtual void VModelToModelDevice(Theading_device heading_device, Device device)
        {
            heading_device.port = new TDevice();
            VModelToModelDevicePort(heading_device, device);

            if (device.Type == TypePollingDeviceEnum.A1800)
                heading_device.port.commercial_synh = Convert.ToByte(((A1800Device)device).A1800SynchMode);

            VModelToModelDeviceDisablePoll(heading_device, device);
            VModelToModelDeviceSynch(heading_device, device);
            VModelToModelDeviceType(heading_device, device);
            VModelToModelDeviceAddress(heading_device, device);
            VModelToModelDevicePassword(heading_device, device);
            VModelToModelDeviceParameters(heading_device, device);
        }

        /// <summary>
        /// Devices are stored in list order together with their count, each written into a new
        /// heading record.
        /// </summary>
        public virtual void VModelToModelDevices()
        {
            _model.amount_devices = (byte)(_viewModel.Devices.ListDevices.Count);
            _model.port_devices = new List<Theading_device>();

            foreach (var device in _viewModel.Devices.ListDevices)
            {
                var head_device = new Theading_device();
                VModelToModelDevice(head_device, device);
                _model.port_devices.Add(head_device);
            }
        }

        /// <summary>
        /// Select_eth_port gets the interface's Index only when its EnumIndex is 0; otherwise, or
        /// when there is no interface, 0 is stored.
        /// </summary>
        public virtual void VModelToModelChannelInterface(Thead_chanel head_chanel, Channel Channel)
        {
            head_chanel.enable.Select_eth_port = (Channel.InterfacePort != null && Channel.InterfacePort.EnumIndex == 0) ? Channel.InterfacePort.Index : (byte)0;
        }

        /// <summary>
        /// overwrite_default_port is always set to 1 on save, and SocketState is stored as its byte
        /// value.
        /// </summary>
        public virtual void VModelToModelChannelEthernet(Thead_chanel head_chanel, Channel Channel)
        {
            head_chanel.enable_IP = new IpAddress2();
            head_chanel.enable_IP.IPstring = Channel.IP.IPstring;
            head_chanel.port = Channel.Port;

            head_chanel.enable.overwrite_default_port = 1;
            head_chanel.enable.active_socket = (byte)Channel.SocketState;
        }

        public virtual void VModelToModelChannelProtocol(Thead_chanel head_chanel, Channel Channel)
        {
            // A channel with no protocol is stored as 0.
            head_chanel.enable.select_protocol = (Channel.Protocol != null) ? Channel.Protocol.SeqIndex : (byte)0;
        }

        public virtual void VModelToModelChannelIec104(Thead_chanel head_chanel, Channel Channel)
        {
            head_chanel.chanel_address = Channel.AsduAddress;
            head_chanel.enable.NT = Convert.ToByte(Channel.NT);
            head_chanel.enable.IV = Convert.ToByte(Channel.IV);
        }

        public virtual void VModelToModelChannelAllow(Thead_chanel head_chanel, Channel Channel)
        {
            head_chanel.enable.enable_TU = Convert.ToByte(Channel.EnableTU);
            head_chanel.enable.enable_programming = Convert.ToByte(Channel.EnableProgramming);
            head_chanel.enable.enable_synh_time = Convert.ToByte(Channel.EnableSynhTime);
            head_chanel.enable.enable_sverhadaptive = Convert.ToByte(Channel.EnableSverhadaptive);
        }

        public virtual void VModelToModelChannelAddressing(Thead_chanel head_chanel, Channel Channel)
        {
            // Stored minus one, so 8 address bits become 7.
            head_chanel.enable.adr = (byte)(Channel.ParameterAddressBitsCount - 1);
            head_chanel.enable.group = (byte)(Channel.ParameterGroupBitsCount - 1);
            head_chanel.enable.compress_adress = Convert.ToByte(Channel.ThroughAddressing);
        }

        public virtual void VModelToModelChannelThroughMode(Thead_chanel head_chanel, Channel Channel)
        {
            head_chanel.enable.close_afte10min_of_silence = Convert.ToByte(Channel.CloseSessionAfte10MinOfSilence);
            head_chanel.enable.send_Busy = Convert.ToByte(Channel.SendBusy);
        }

        /// <summary>
        /// The sets are indexed directly by the channel's list position, while the load side
        /// searches them by Channel, so each set list must be ordered like ListChannels.
        /// </summary>
        public virtual void VModelToModelChannelGroupAlgoritmsEnable(Tchanel_descriptor chanel_descriptor, Group Group, Channel Channel)
        {
            int channelIndex = _viewModel.Channels.ListChannels.IndexOf(Channel);
            chanel_descriptor.absolut_adaptiv_algoritm = Group.AbsoluteAdaptiveAlgoritmSet[channelIndex].Index;
            chanel_descriptor.relative_adaptiv_algoritm = Group.RelativeAdaptiveAlgoritmSet[channelIndex].Index;
            chanel_descriptor.limit_adaptiv_algoritm = Group.LimitAdaptiveAlgoritmSet[channelIndex].Index;
            chanel_descriptor.periodic_algoritm = Group.PeriodicAlgoritmSet[channelIndex].Index;
            chanel_descriptor.background_algoritm = Group.BackgroundAlgoritmSet[channelIndex].Index;

            if (Group.Command100Available)
            {
                chanel_descriptor.request_100_101_enabled = Group.Command100AlgoritmSet[channelIndex].Index;
            }
            // Both commands share request_100_101_enabled. When both are available, the
            // command-101 value is written last and is the one stored.
            if (Group.Command101Available)
            {
                chanel_descriptor.request_100_101_enabled = Group.Command101AlgoritmSet[channelIndex].Index;
            }
        }

        /// <summary>
        /// Appends one channel descriptor to each group descriptor. Channels are saved in list
        /// order, so descriptor k of every group belongs to the k-th channel, which is the position
        /// the load side reads.
        /// </summary>
        public virtual void VModelToModelChannelGroupsAlgoritmsEnable(Channel Channel)
        {
            for (int i = 0; i < _model.group_descriptors.Count; i++)
            {
                var descriptor = _model.group_descriptors[i];
                if (descriptor.channel_descriptor == null)
                    descriptor.channel_descriptor = new List<Tchanel_descriptor>();

                if (i < _viewModel.Groups.ListGroups.Count)
                {
                    var group = _viewModel.Groups.ListGroups[i];
                    var chanel_descriptor = new Tchanel_descriptor();

                    VModelToModelChannelGroupAlgoritmsEnable(chanel_descriptor, group, Channel);

                    descriptor.channel_descriptor.Add(chanel_descriptor);
                }
            }
        }

        /// <summary>
        /// Members are one-based group positions, so ListGroups[0] becomes 1; amount is the number
        /// of groups passed in.
        /// </summary>
        public virtual void VModelToModelChannelGroupsAlgoritmTransmit(Textended_group_composition extended_group_composition, List<Group> Groups)
        {
            extended_group_composition.amount = (byte)Groups.Count;
            extended_group_composition.member = new List<byte>();

            foreach (var group in Groups)
            {
                extended_group_composition.member.Add((byte)(_viewModel.Groups.ListGroups.IndexOf(group) + 1));
            }
        }

        public virtual void VModelToModelChannelGroupsAlgoritmTransmit(Tstandart_group_composition standart_group_composition, List<Group> Groups)
        {
            standart_group_composition.amount = (byte)Groups.Count;
            standart_group_composition.member = new List<byte>();

            foreach (var group in Groups.Take(15))
            {
                standart_group_composition.member.Add((byte)(_viewModel.Groups.ListGroups.IndexOf(group)));
            }
        }

        /// <summary>
        /// Builds the channel's transmit element from the groups' flags at this channel's list
        /// position. The adaptive composition lists a group when any of its three adaptive flags is
        /// set; periodic, background and command-100 set 0 each use their own flag.
        /// </summary>
        public virtual void VModelToModelChannelGroupsAlgoritmsTransmitMain(Tadj_tx_element adj_tx_element, Channel Channel)
        {
            int channelIndex = _viewModel.Channels.ListChannels.IndexOf(Channel);

            var groups = _viewModel.Groups.ListGroups.Where(g => g.AbsoluteAdaptiveAlgoritmSet[channelIndex].Index > 0 || g.RelativeAdaptiveAlgoritmSet[channelIndex].Index > 0 || g.LimitAdaptiveAlgoritmSet[channelIndex].Index > 0).ToList();
            adj_tx_element.adaptive_composition = new Textended_group_composition();
            VModelToModelChannelGroupsAlgoritmTransmit(adj_tx_element.adaptive_composition, groups);

            groups = _viewModel.Groups.ListGroups.Where(g => g.PeriodicAlgoritmSet[channelIndex].Index > 0).ToList();
            adj_tx_element.periodic_composition = new Textended_group_composition();
            VModelToModelChannelGroupsAlgoritmTransmit(adj_tx_element.periodic_composition, groups);

            groups = _viewModel.Groups.ListGroups.Where(g => g.BackgroundAlgoritmSet[channelIndex].Index > 0).ToList();
            adj_tx_element.background_composition = new Textended_group_composition();
            VModelToModelChannelGroupsAlgoritmTransmit(adj_tx_element.background_composition, groups);

            groups = _viewModel.Groups.ListGroups.Where(g => g.Command100SetsAlgoritm[0].ListSetAlgoritm[channelIndex].Index > 0).ToList();
            adj_tx_element.common100_composition = new Textended_group_composition();
            VModelToModelChannelGroupsAlgoritmTransmit(adj_tx_element.common100_composition, groups);

            // Command-100 sets 1 to 15 become 15 tables, each with 15 one-based member slots
            // padded with 0. amount holds the full count, though only the first 15 groups are
            // listed. amount_100_group ends as one more than the highest non-empty set: if only
            // sets 1 and 4 have groups, it is 5.
            adj_tx_element.group_100 = new List<Tstandart_group_composition>();
            for (int i = 1; i < 16; i++)
            {
                groups = _viewModel.Groups.ListGroups.Where(g => g.Command100SetsAlgoritm[i].ListSetAlgoritm[channelIndex].Index > 0).ToList();
                var standart_group_composition = new Tstandart_group_composition();
                standart_group_composition.amount = (byte)groups.Count;
                standart_group_composition.member = new List<byte>();
                if (groups.Count > 0)
                {
                    adj_tx_element.amount_100_group = (byte)(i + 1);
                }
                for (int j = 0; j < 15; j++)
                {
                    standart_group_composition.member.Add(0);
                    if (groups.Count > j)
                        standart_group_composition.member[j] = (byte)(_viewModel.Groups.ListGroups.IndexOf(groups[j]) + 1);
                }
                adj_tx_element.group_100.Add(standart_group_composition);
            }

            // The five command-101 sets follow the same pattern. amount_101_group is one more than
            // the highest non-empty set, so groups only in set 2 give 3. If no set has groups, the
            // amount keeps its default.
            adj_tx_element.group_101 = new List<Tstandart_group_composition>();
            for (int i = 0; i < 5; i++)
            {
                groups = _viewModel.Groups.ListGroups.Where(g => g.Command101SetsAlgoritm[i].ListSetAlgoritm[channelIndex].Index > 0).ToList();
                var standart_group_composition = new Tstandart_group_composition();
                standart_group_composition.amount = (byte)groups.Count;
                standart_group_composition.member = new List<byte>();
                if (groups.Count > 0)
                {
                    adj_tx_element.amount_101_group = (byte)(i + 1);
                }
                for (int j = 0; j < 15; j++)
                {
                    standart_group_composition.member.Add(0);
                    if (groups.Count > j)
                        standart_group_composition.member[j] = (byte)(_viewModel.Groups.ListGroups.IndexOf(groups[j]) + 1);
                }
                adj_tx_element.group_101.Add(standart_group_composition);
            }
        }

        /// <summary>
        /// Builds an all-empty element: empty compositions, plus 15 command-100 and 5 command-101
        /// tables of 15 zero slots each, giving unused positions the same layout as a real element.
        /// </summary>
        public virtual void VModelToModelChannelGroupsAlgoritmsTransmitMainDefault(Tadj_tx_element adj_tx_element, int channelIndex)
        {
            adj_tx_element.adaptive_composition = new Textended_group_composition();
            adj_tx_element.adaptive_composition.member = new List<byte>();

            adj_tx_element.periodic_composition = new Textended_group_composition();
            adj_tx_element.periodic_composition.member = new List<byte>();

            adj_tx_element.background_composition = new Textended_group_composition();
            adj_tx_element.background_composition.member = new List<byte>();

            adj_tx_element.common100_composition = new Textended_group_composition();
            adj_tx_element.common100_composition.member = new List<byte>();

            adj_tx_element.group_100 = new List<Tstandart_group_composition>();
            for (int i = 1; i < 16; i++)
            {
                var standart_group_composition = new Tstandart_group_composition();
                standart_group_composition.member = new List<byte>();
                for (int j = 0; j < 15; j++)
                {
                    standart_group_composition.member.Add(0);
                }
                adj_tx_element.group_100.Add(standart_group_composition);
            }

            adj_tx_element.group_101 = new List<Tstandart_group_composition>();
            for (int i = 0; i < 5; i++)
            {
                var standart_group_composition = new Tstandart_group_composition();
                standart_group_composition.member = new List<byte>();
                for (int j = 0; j < 15; j++)
                {
                    standart_group_composition.member.Add(0);
                }
                adj_tx_element.group_101.Add(standart_group_composition);
            }
        }

        public virtual void VModelToModelChannelGroupsAlgoritmsTransmit(Channel Channel)
        {
            // Each channel appends the element at its own position, and the last channel also
            // appends the all-empty default for positions with no channel, so the stored table
            // keeps a fixed length of four.
            int channelIndex = _viewModel.Channels.ListChannels.IndexOf(Channel);
            // Example: with two channels, channel 0 adds only position 0, and channel 1 adds
            // position 1 plus defaults for positions 2 and 3, giving four elements in order. With
            // no channels this method never runs and the table stays empty.
            for (int i = 0; i < 4; i++)
            {
                // For positions that have a channel, only the matching channel proceeds; for
                // positions past the list, only the last channel does.
                if (i < _viewModel.Channels.ListChannels.Count ? i != channelIndex : channelIndex != _viewModel.Channels.ListChannels.Count - 1)
                    continue;

                var adj_tx_element = new Tadj_tx_element();

                if (i < _viewModel.Channels.ListChannels.Count)
                {
                    VModelToModelChannelGroupsAlgoritmsTransmitMain(adj_tx_element, Channel);
                }
                else
                {
                    VModelToModelChannelGroupsAlgoritmsTransmitMainDefault(adj_tx_element, i);
                }

                _model.transmit_elements.Add(adj_tx_element);
            }
        }

        /// <summary>
        /// Descriptors first, then the transmit element; both read the channel's position in
        /// ListChannels.
        /// </summary>
        public virtual void VModelToModelChannelGroupsAlgoritms(Channel Channel)
        {
            VModelToModelChannelGroupsAlgoritmsEnable(Channel);
            VModelToModelChannelGroupsAlgoritmsTransmit(Channel);
        }

        public virtual void VModelToModelChannelMain(Thead_chanel head_chanel, Channel Channel)
        {
            VModelToModelChannelInterface(head_chanel, Channel);
            VModelToModelChannelEthernet(head_chanel, Channel);
            VModelToModelChannelProtocol(head_chanel, Channel);
            VModelToModelChannelIec104(head_chanel, Channel);
            VModelToModelChannelAllow(head_chanel, Channel);
            VModelToModelChannelAddressing(head_chanel, Channel);
            VModelToModelChannelThroughMode(head_chanel, Channel);
            VModelToModelChannelGroupsAlgoritms(Channel);
        }

        /// <summary>
        /// Saves up to four channels in list order. head_chanels and transmit_elements are reset
        /// here, and each channel step appends to transmit_elements. Only listed channels are
        /// saved, so every saved socket has disable_socket 0.
        /// </summary>
        public virtual void VModelToModelChannels()
        {
            _model.head_chanels = new List<Thead_chanel>();
            _model.transmit_elements = new List<Tadj_tx_element>();

            for (int i = 0; i < 4; i++)
            {
                if (i < _viewModel.Channels.ListChannels.Count)
                {
                    _model.head_chanels.Add(new Thead_chanel());
                    Channel Channel = _viewModel.Channels.ListChannels[i];
                    Thead_chanel head_chanel = _model.head_chanels[i];
                    // enable is created before mapping because most of the channel steps write
                    // their flags into it.
                    head_chanel.enable = new TEnableDisable();

                    VModelToModelChannelMain(head_chanel, Channel);
                    head_chanel.enable.disable_socket = 0;
                }
            }
        }

        public virtual void VModelToModelAnswers()
        {
            _model.Answers = new List<TAnswer>();
            for (int i = 0; i < _viewModel.States.Answers.ListAnswers.Count; i++)
            {
                var Answer = new TAnswer();
                Answer.answer_rec = _viewModel.States.Answers.ListAnswers[i].Name;
                _model.Answers.Add(Answer);
            }
        }

        /// <summary>
        /// Each command's next states are stored with one-based answer numbers, and a blank entry
        /// is appended after them. The loader stops reading at an entry whose answer number and new
        /// status are both 0.
        /// </summary>
        public virtual void VModelToModelCommands()
        {
            _model.Commands = new List<TCommand>();

            for (int i = 0; i < _viewModel.States.Commands.ListCommands.Count; i++)
            {
                TCommand command = new TCommand();
                command.command_send = _viewModel.States.Commands.ListCommands[i].RealyName;
                command.count_to_reset = _viewModel.States.Commands.ListCommands[i].CountToReset;
                command.command_timeout = _viewModel.States.Commands.ListCommands[i].Timeout;
                command.select_next_state = new List<Tselect_state_sokets>();

                for (int j = 0; j < _viewModel.States.Commands.ListCommands[i].SocketNextStates.Count; j++)
                {
                    var select_next_state = new Tselect_state_sokets();
                    // An answer not in the list gives -1 plus 1, stored as 0, which loads back as
                    // no answer; Convert.ToByte throws if the sum exceeds 255.
                    select_next_state.num_answer = Convert.ToByte(_viewModel.States.Answers.ListAnswers.IndexOf(_viewModel.States.Commands.ListCommands[i].SocketNextStates[j].Answer) + 1);
                    select_next_state.time_to_next_command = _viewModel.States.Commands.ListCommands[i].SocketNextStates[j].TimeToNextCommand;
                    select_next_state.new_status = _viewModel.States.Commands.ListCommands[i].SocketNextStates[j].NewStatus;
                    command.select_next_state.Add(select_next_state);
                }
                command.select_next_state.Add(new Tselect_state_sokets());

                _model.Commands.Add(command);
            }
        }

        public virtual void VModelToModelMessages()
        {
            _model.Messages = new List<TMessage>();
            for (int i = 0; i < _viewModel.States.Messages.ListMessages.Count; i++)
            {
                var message = new TMessage();
                message.Mess = new TAnswer();
                message.Mess.answer_rec = _viewModel.States.Messages.ListMessages[i].Name;
                message.new_status = _viewModel.States.Messages.ListMessages[i].NewStatus;
                message.message_timeout = _viewModel.States.Messages.ListMessages[i].Timeout;
                _model.Messages.Add(message);
            }
        }

        /// <summary>
        /// Always stores 32 command numbers: the one-based position of each state's command, 0 for
        /// a state without a command, and 255 for positions beyond ListStates. Example: a state
        /// pointing at the third command is stored as 3.
        /// </summary>
        public virtual void VModelToModelStatesCommon()
        {
            _model.programming_Wismo = new Tprogramming_Wismo();
            _model.programming_Wismo.PPP_state = _viewModel.States.States.PPPState;
            _model.programming_Wismo.RING_state = _viewModel.States.States.RINGState;
            _model.programming_Wismo.close_soket = _viewModel.States.States.CloseSocketState;
            _model.programming_Wismo.wait_Ring_state = _viewModel.States.States.WaitRingState;
            _model.programming_Wismo.timeout_min = _viewModel.States.States.Timeout;
            _model.programming_Wismo.command_doing = new List<byte>();

            for (int i = 0; i < 32; i++)
            {
                if (i < _viewModel.States.States.ListStates.Count)
                {
                    _model.programming_Wismo.command_doing.Add((byte)(_viewModel.States.Commands.ListCommands.IndexOf(_viewModel.States.States.ListStates[i].Command) + 1));
                }
                else
                {
                    _model.programming_Wismo.command_doing.Add(255);
                }
            }
        }

        public virtual void VModelToModelStates()
        {
            VModelToModelAnswers();
            VModelToModelCommands();
            VModelToModelMessages();
            VModelToModelStatesCommon();
        }

        /// <summary>
        /// Clears the node list and rebuilds it section by section, in the order the sections
        /// appear.
        /// </summary>
        public virtual void CreateNodes()
        {
            _viewModel.Nodes.Clear();
            _viewModel.CreateNodes_Common();
            _viewModel.CreateNodes_Network();
            _viewModel.CreateNodes_Modem();
            _viewModel.CreateNodes_Ports();
            _viewModel.CreateNodes_Groups();
            _viewModel.CreateNodes_Devices();
            _viewModel.CreateNodes_Channels();
        }
    }
}
