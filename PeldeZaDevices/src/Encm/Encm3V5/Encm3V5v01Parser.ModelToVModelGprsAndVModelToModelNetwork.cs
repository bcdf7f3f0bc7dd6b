/*
 * Converts device settings between the raw configuration structures in _model and the editable
 * view-model objects in _viewModel, in both directions. The ModelToVModel methods read the AVR and
 * GPRS sections and build or refresh view-model lists. The shared reCreate flag decides whether
 * they construct new objects or reuse and clear the existing ones. In the GPRS path, answers are
 * built before commands, and commands before the modem settings and the state table, because later
 * steps turn 1-based raw numbers into entries of those lists. The VModelToModel methods write back
 * into new model structures: identity and version, IP and enable flags, Ethernet, routing, IEC 104
 * timers, ephemeral ports and per-channel header fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using PeldeZa.Devices.Encm.Encm3V5.Model;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;

namespace PeldeZa.Devices.Encm.Encm3V5
{
    /// <summary>
    /// Класс для преобразования старой модели в новую и обратно
    /// из файла в структуры и обратно
    /// </summary>
    public partial class Encm3V5v01Parser: Encm3V5Parser
    {
        /// <summary>
        /// Builds one AVR command entry from a raw TTU_avr record. It scans the Tu parameters of
        /// every device and links the entry to a parameter whose first RTU address equals
        /// TU_out_adr. The scan does not stop at a match, so the last matching parameter wins. With
        /// no match, DeviceRef and Tu keep whatever the constructor set.
        /// </summary>
        public virtual TuAvr ModelToVModelAvrTu(Encm3V5ViewModel viewModel, TTU_avr TU_avr, string str, string desc)
        {
            TuAvr tuAvr = new TuAvr(viewModel);
            tuAvr.Name = str;
            tuAvr.Description = desc;
            foreach (Device dev in _viewModel.Devices.ListDevices)
            {
                var ListParameter = dev.Parameters.Where((ParameterAddress p) => { return p.ParameterType == ParameterTypeEnum.Tu; }).ToList();  //параметры ТУ этого устройства
                if (ListParameter.Count >= 1)  //если нашли  ТУ у этого устройства
                {
                    // Only the first RTU address of each Tu parameter is compared, so every Tu
                    // parameter is expected to have at least one address.
                    var paramTu = ListParameter.Where((ParameterAddress p) => { return p.AddressesRtu[0] == TU_avr.TU_out_adr; }).ToList();
                    if (paramTu.Count > 0)
                    {
                        tuAvr.DeviceRef = paramTu[0].ParentDevice;
                        tuAvr.Tu = paramTu[0];
                    } 
                }
            }
            
            // The raw command and QU values are used directly as list positions, so they must fall
            // inside TypeList and TimeList.
            tuAvr.Type = tuAvr.TypeList[TU_avr.command];
            // When command is 0, DSC is the state index as is. For any other command DSC is
            // inverted: DSC 1 gives StateList[0] and any other DSC gives StateList[1]. For
            // example, command 1 with DSC 0 selects StateList[1].
            tuAvr.State = tuAvr.StateList[TU_avr.command == 0 ? TU_avr.DSC : (TU_avr.DSC == 1 ? 0 : 1)];
            tuAvr.Time = tuAvr.TimeList[TU_avr.QU];
            tuAvr.Timeout = TU_avr.timeout;
            return tuAvr;
        }
        /// <summary>
        /// With reCreate, a new AvrSettings with empty lists is made. Otherwise the existing
        /// collection objects are cleared and refilled, so anything holding them sees the new
        /// contents.
        /// </summary>
        public virtual void ModelToVModelAvr(Encm3V5ViewModel viewModel)
        {
            if (reCreate)
            {
                _viewModel.AvrSettings = new AvrSettings(viewModel);
                _viewModel.AvrSettings.ListTsAvr = new ObservableCollection<TsAvr>();
                _viewModel.AvrSettings.ListTuAvr = new ObservableCollection<TuAvr>();
            }
            // The TS list is always rebuilt as exactly five entries in this fixed order: СВН, ШВН
            // А, ШВН Б, АВР не готов, ОЦ.
            _viewModel.AvrSettings.ListTsAvr.Clear();
            _viewModel.AvrSettings.ListTsAvr.Add(ModelToVModelAvrTs(viewModel, _model.AVR_adj.TC_svn, "TC СВН", "TC СВН (секционный выключатель)"));
            _viewModel.AvrSettings.ListTsAvr.Add(ModelToVModelAvrTs(viewModel, _model.AVR_adj.TC_shvn_a, "TC ШВН А", "TC ШВН А (шинный выключатель)"));
            _viewModel.AvrSettings.ListTsAvr.Add(ModelToVModelAvrTs(viewModel, _model.AVR_adj.TC_shvn_b, "TC ШВН Б", "TC ШВН Б (шинный выключатель)"));
            _viewModel.AvrSettings.ListTsAvr.Add(ModelToVModelAvrTs(viewModel, _model.AVR_adj.TC_avr_not_ready, "TC АВР не готов", "TC АВР не готов"));
            _viewModel.AvrSettings.ListTsAvr.Add(ModelToVModelAvrTs(viewModel, _model.AVR_adj.TC_oc, "TC ОЦ", "TC ОЦ (оперативные цепи)"));
            // The TU list is likewise always five entries in fixed order, each resolved to a
            // device parameter by ModelToVModelAvrTu.
            _viewModel.AvrSettings.ListTuAvr.Clear();
            _viewModel.AvrSettings.ListTuAvr.Add(ModelToVModelAvrTu(viewModel, _model.AVR_adj.TU_svn_otkl, "Отключить СВН", "Команда отключения СВН (секционный выключатель)"));
            _viewModel.AvrSettings.ListTuAvr.Add(ModelToVModelAvrTu(viewModel, _model.AVR_adj.TU_shvn_a_vkl, "Включить ШВН А", "Команда включения ШВН А (шинный выключатель)"));
            _viewModel.AvrSettings.ListTuAvr.Add(ModelToVModelAvrTu(viewModel, _model.AVR_adj.TU_shvn_b_vkl, "Включить ШВН Б", "Команда включения ШВН Б (шинный выключатель)"));
            _viewModel.AvrSettings.ListTuAvr.Add(ModelToVModelAvrTu(viewModel, _model.AVR_adj.TU_oc_vkl, "Включить ОЦ", "Команда включения ОЦ (оперативные цепи)"));
            _viewModel.AvrSettings.ListTuAvr.Add(ModelToVModelAvrTu(viewModel, _model.AVR_adj.TU_oc_otkl, "Отключить ОЦ", "Команда отключения ОЦ (оперативные цепи)"));
            // The AVR mask is indexed by raw channel number, while ChannelsSetting.Channels holds
            // only enabled channels. This counter therefore advances only on enabled channels.
            // Example: channels 0 and 2 enabled and 1 disabled sends mask[0] to Channels[0] and
            // mask[2] to Channels[1]. Mask entries beyond head_chanels are skipped.
            byte selChannelEnableIndex = 0;
            for (int i = 0; i < _model.AVR_adj.mask.Count; i++)
            {
                if (i < _model.head_chanels.Count)
                    if (!Convert.ToBoolean(_model.head_chanels[i].enable.disable_chanel)) //если канал включен
                    {
                        _viewModel.ChannelsSetting.Channels[selChannelEnableIndex].EnableAvr = Convert.ToBoolean(_model.AVR_adj.mask[i]);
                        ++selChannelEnableIndex;
                    }
            }
        }

        /// <summary>
        /// Fills the general GPRS strings, UTC shift and TCP receive timeout. The GprsCommon object
        /// is created only when reCreate is set or none exists yet.
        /// </summary>
        public virtual void ModelToVModelGprsCommon(TROM_gprs_settings mgprs, Gprs gprs)
        {
            if (reCreate || (gprs.common == null))
            {
                gprs.common = new GprsCommon(_viewModel, gprs);
            }
            gprs.common.StringOfLocation = mgprs.string_of_location;
            gprs.common.PasswordString = mgprs.password_string;
            gprs.common.UserNameString = mgprs.user_name_string;
            gprs.common.ShiftFromUTC = mgprs.shift_from_UTC;
            gprs.common.TcpWithoutReceiveTimeout = mgprs.TCP_without_receive_Timeout;
        }
        public virtual void ModelToVModelGprsPing(TROM_gprs_settings mgprs, Gprs gprs)
        {
            if (reCreate || (gprs.ping == null))
            {
                gprs.ping = new GprsPing();
            }
            // Raw ping fields are stored with offsets and shown with them added. View values are
            // raw+1, raw+5, raw*5+3 and raw+1. For example, unanswer_ping 2 gives 13. The byte
            // casts wrap past 255, so ping_wait_time 251 becomes 0.
            gprs.ping.EnablePing = Convert.ToBoolean(mgprs.Ping.enable_PING);
            gprs.ping.PingTime = (byte)(mgprs.Ping.ping_time + 1);
            gprs.ping.PingWaitTime = (byte)(mgprs.Ping.ping_wait_time + 5);
            gprs.ping.UnanswerPing = (byte)(mgprs.Ping.unanswer_ping * 5 + 3);
            gprs.ping.ProgressiveReset = Convert.ToBoolean(mgprs.Ping.progressive_reset);
            gprs.ping.ResetTime = (byte)(mgprs.Ping.reset_time + 1);
            // The ping address object is kept across calls unless reCreate is set; only its
            // IPstring is overwritten.
            if (reCreate || (gprs.ping.IpPing == null))
                gprs.ping.IpPing = new IpAddress2();
            gprs.ping.IpPing.IPstring = mgprs.Ping.PING_adr.IPstring;
        }

        /// <summary>
        /// Rebuilds the answer list in raw order. An answer's position here is its 1-based raw
        /// number minus one, which commands, the modem's NO CARRIER answer and the next-state
        /// entries rely on. Requires gprs.commands to exist.
        /// </summary>
        public virtual void ModelToVModelGprsAnswers(TROM_gprs_settings mgprs, Gprs gprs)
        {
            if (reCreate || (gprs.commands.Answers == null))
            {
                gprs.commands.Answers = new ObservableCollection<GprsAnswer>();
            }
            else
                gprs.commands.Answers.Clear();   //удаление всех ответов, если не создвние с нуля
            for (int i = 0; i < mgprs.Answers.Count; i++)
            {
                GprsAnswer answer = new GprsAnswer(mgprs.Answers[i].answer_rec);
                gprs.commands.Answers.Add(answer);
            }
        }
        /// <summary>
        /// Rebuilds commands in raw order, and each command's next-state entries in raw order. Must
        /// run after ModelToVModelGprsAnswers, because next states point to answer objects.
        /// </summary>
        public virtual void ModelToVModelGprsCommands(TROM_gprs_settings mgprs, Gprs gprs)
        {
            if (reCreate || (gprs.commands.Commands == null))
            {
                gprs.commands.Commands = new ObservableCollection<GprsCommand>();
            }
            else
                gprs.commands.Commands.Clear();   //удаление всех команд, если не создвние с нуля
            for (int i = 0; i < mgprs.Commands.Count; i++)
            {
                GprsCommand command = new GprsCommand(gprs);
                command.Name = mgprs.Commands[i].command_send;
                command.CountToReset = mgprs.Commands[i].count_to_reset;
                command.Timeout = mgprs.Commands[i].command_timeout;
                for (int a = 0; a < mgprs.Commands[i].select_next_state.Count; a++)
                {
                    byte answerIndex = mgprs.Commands[i].select_next_state[a].num_answer;
                    // num_answer 0 means no answer. A value n links Answers[n-1]. A number past
                    // the end also gives null; for example, num_answer 3 with two answers links
                    // nothing.
                    GprsAnswer answer = (answerIndex > 0 && answerIndex - 1 < gprs.commands.Answers.Count) ? gprs.commands.Answers[answerIndex - 1] : null;
                    GprsSocketNextState next = new GprsSocketNextState(answer, command);
                    next.TimeToNextCommand = mgprs.Commands[i].select_next_state[a].time_to_next_command; 
                    next.NewStatus = mgprs.Commands[i].select_next_state[a].new_status;
                    command.SocketNextStates.Add(next);
                }
                gprs.commands.Commands.Add(command);
            }
        }
        /// <summary>
        /// Rebuilds messages in raw order. Each message takes its text from the embedded answer
        /// record Mess and carries its own status and timeout.
        /// </summary>
        public virtual void ModelToVModelGprsMessages(TROM_gprs_settings mgprs, Gprs gprs)
        {
            if (reCreate || (gprs.commands.Messages == null))
            {
                gprs.commands.Messages = new ObservableCollection<GprsMessage>();
            }
            else
                gprs.commands.Messages.Clear();   //удаление всех сообщений, если не создвние с нуля
            for (int i = 0; i < mgprs.Messages.Count; i++)
            {
                GprsMessage message = new GprsMessage(gprs.commands);
                message.Name = mgprs.Messages[i].Mess.answer_rec;
                message.NewStatus = mgprs.Messages[i].new_status;
                message.Timeout = mgprs.Messages[i].message_timeout; 
                gprs.commands.Messages.Add(message);
            }
        }
        /// <summary>
        /// Ensures the commands container exists, then fills it in a required order. Answers come
        /// first, since command next states look them up, then commands, then messages.
        /// </summary>
        public virtual void ModelToVModelGprsCommandSettings(TROM_gprs_settings mgprs, Gprs gprs)
        {
            if (reCreate || (gprs.commands == null))
            {
                gprs.commands = new GprsCommands(gprs);
            }
            ModelToVModelGprsAnswers(mgprs, gprs);
            ModelToVModelGprsCommands(mgprs, gprs);
            ModelToVModelGprsMessages(mgprs, gprs);
        }

        /// <summary>
        /// Fills modem options. Must run after the command settings, because the reset command and
        /// the NO CARRIER answer are resolved into gprs.commands lists.
        /// </summary>
        public virtual void ModelToVModelGprsModemSettings(TROM_gprs_settings mgprs, Gprs gprs)
        {
            if (reCreate || (gprs.modem == null))
            {
                gprs.modem = new GprsModem(_viewModel);
            }
            if (reCreate || (gprs.modem.CsdGprs == null))
            {
                gprs.modem.CsdGprs = new GprsCsdGprs();
            }
            gprs.modem.CsdGprs.DirectGSMDefault = mgprs.csd_gprs.default_USB_gsmU1;
            gprs.modem.CsdGprs.EnableDirectGSMto485 = mgprs.csd_gprs.enable_directGSM_485;
            gprs.modem.CsdGprs.EnableLogPppPackets = mgprs.csd_gprs.enable_log_ppp_packets;
            gprs.modem.CsdGprs.EnableLogIPpppPackets = mgprs.csd_gprs.enable_log_IPppp_packets;
            gprs.modem.RepeatAnswer = mgprs.repeat_answer;
            // reset_command is 1-based: 0, or a value above the command count, leaves ResetCommand
            // null; 2 selects Commands[1].
            gprs.modem.ResetCommand = ((mgprs.reset_command > 0)&&(mgprs.reset_command <= gprs.commands.Commands.Count)) ? gprs.commands.Commands[mgprs.reset_command - 1] : null;
            // The rate table is replaced on every call with these twelve values. BaudRateGsm below
            // is copied as the raw number with no lookup in this table.
            gprs.modem.BaudRateGsmArray = new uint[]{300, 600, 1200, 2400, 4800, 9600, 14400, 19200, 28800, 38400, 57600, 115200 };
            gprs.modem.BaudRateGsm = mgprs.BaudRateGSM;
            gprs.modem.TimeoutTcpModbus = mgprs.TIMEOUT_TCP_MODBUS;
            gprs.modem.RingTimeout = mgprs.RING_timeout;
            // Same 1-based rule as the reset command, applied to the answer list: 0 or past the
            // end gives null.
            gprs.modem.NoCarrierAnswer = ((mgprs.NO_CARRIER_answer)>0 && (mgprs.NO_CARRIER_answer<=gprs.commands.Answers.Count)) ? gprs.commands.Answers[mgprs.NO_CARRIER_answer - 1] : null;
        }

        /// <summary>
        /// Copies the special state numbers and timeout, then rebuilds the state table. Without
        /// reCreate the existing states collection is cleared, so it must already exist.
        /// </summary>
        public virtual void ModelToVModelGprsStates(TROM_gprs_settings mgprs, Gprs gprs)
        {
            if (reCreate || (gprs.commands.States == null))
            {
                gprs.commands.States = new GprsStates();
            }
            gprs.commands.States.PPPState = mgprs.programming_Wismo.PPP_state;
            gprs.commands.States.RINGState = mgprs.programming_Wismo.RING_state;
            gprs.commands.States.CloseSocketState = mgprs.programming_Wismo.close_soket;
            gprs.commands.States.WaitRingState = mgprs.programming_Wismo.wait_Ring_state;
            gprs.commands.States.Timeout = mgprs.programming_Wismo.timeout_min;
            if (reCreate)
                gprs.commands.States.states = new ObservableCollection<GprsState>();
            else
                gprs.commands.States.states.Clear();
            // Always produces exactly 32 states. Only the first command_doing.Count of them get an
            // Index and a Command. For example, with 20 raw entries, states 1..20 are filled and
            // the last 12 keep the defaults set by the GprsState constructor.
            for (int i = 0; i < 32; i++)
            {
                GprsState state = new GprsState(gprs.commands);
                if (i < (mgprs.programming_Wismo.command_doing.Count))
                {
                    state.Index = i + 1;
                    // A raw value of 0 means no command; a non-zero value n refers to
                    // Commands[n-1]. The upper check compares against the length of Commands, so a
                    // number past the end gives no command.
                    state.Command = ((mgprs.programming_Wismo.command_doing[i] == 0) || (mgprs.programming_Wismo.command_doing[i] > gprs.commands.Commands.Count)) ? null : gprs.commands.Commands[mgprs.programming_Wismo.command_doing[i]-1];
                }
                gprs.commands.States.states.Add(state);
            }
        }

        /// <summary>
        /// Fills the state table from command_doing using the same 0 / 1-based / out-of-range rule
        /// as ModelToVModelGprsStates. With reCreate it appends one new state per raw entry.
        /// Otherwise it updates the existing states at the same positions in place, so the list
        /// must already hold at least as many states as command_doing has entries.
        /// </summary>
        public virtual void ModelToVModelGprsWismo(TROM_gprs_settings mgprs, Gprs gprs)
        {
            for (int i = 0; i < mgprs.programming_Wismo.command_doing.Count; i++)
            {
                GprsState state = new GprsState(gprs.commands);
                if (reCreate == false)
                    state = gprs.commands.States.states[i];
                state.Index = i + 1;
                state.Command = ((mgprs.programming_Wismo.command_doing[i] == 0) || (mgprs.programming_Wismo.command_doing[i] > gprs.commands.Commands.Count)) ? null : gprs.commands.Commands[mgprs.programming_Wismo.command_doing[i] - 1];
                if (reCreate)
                    gprs.commands.States.states.Add(state);
            }
            
        }

        /// <summary>
        /// Runs the GPRS steps in dependency order: commands must exist before the modem settings
        /// and the state table, which resolve indexes into them.
        /// </summary>
        public virtual void ModelToVModelGprsMain(TROM_gprs_settings mgprs, Gprs gprs)
        {
            ModelToVModelGprsCommon(mgprs, gprs);
            ModelToVModelGprsPing(mgprs, gprs);
            ModelToVModelGprsCommandSettings(mgprs, gprs);
            ModelToVModelGprsModemSettings(mgprs, gprs);
            ModelToVModelGprsStates(mgprs, gprs);
        }

        /// <summary>
        /// Only the first Gprs entry is handled. With reCreate a new collection is made and the
        /// freshly filled Gprs is appended. Otherwise the first existing entry is updated in place,
        /// or a new one is added when the list is empty.
        /// </summary>
        public virtual void ModelToVModelGprs()
        {
            Gprs gprs = new Gprs();
            if (reCreate)
                _viewModel.GprsSettings = new ObservableCollection<Gprs>();
            else if (_viewModel.GprsSettings.Count > 0)
                gprs = _viewModel.GprsSettings[0];
            ModelToVModelGprsMain(_model.gprs_settings, gprs);
            if (_viewModel.GprsSettings.Count == 0)
                _viewModel.GprsSettings.Add(gprs);
        }

        /// <summary>
        /// Copies device identity back into the model. The view model's deviceInfo is assigned
        /// first, and then its version and DeviceID are set from deviceInformation.
        /// </summary>
        public virtual void VModelToModelVersion()
        {
            _model.deviceInfo = this._viewModel.deviceInfo;
            _model.deviceInfo.version = _viewModel.deviceInformation.firmwareVersion;
            _model.deviceInfo.DeviceID = _viewModel.deviceInformation.deviceId;
            _model.TypeName = _viewModel.DeviceName;
            _model.SerialNumber = _viewModel.deviceInformation.serialNumber;
        }

        /// <summary>
        /// Always rebuilds MyIP with exactly one address taken from the first LAN. When there is no
        /// LAN, an IpAddress2 with no string set is stored.
        /// </summary>
        public virtual void VModelToModelMyIP()
        {
            _model.MyIP = new List<IpAddress2>();
            for (int i = 0; i < 1; i++)
            {
                IpAddress2 ip = new IpAddress2();
                if (_viewModel.NetWorkLans.ListNetWorkLans.Count > i)
                {
                    ip.IPstring = _viewModel.NetWorkLans.ListNetWorkLans[i].MyIP.IPstring;
                }
                _model.MyIP.Add(ip);
            }
        }

        /// <summary>
        /// The view model's TimeSource value is stored as its numeric byte.
        /// </summary>
        public virtual void VModelToModelGlobalEnableDisableTime()
        {
            _model.EnableDisable.select_GPS_104 = (byte)_viewModel.Common.TimeSource;
        }

        /// <summary>
        /// Only the first LAN is read, so at least one LAN must exist. Each boolean becomes 1 or 0.
        /// </summary>
        public virtual void VModelToModelGlobalEnableDisableMain()
        {
            for (int i = 0; i < 1; i++)
            {
                if (i == 0)
                    _model.EnableDisable.IP_ENABLE_NBNS1 = Convert.ToByte(_viewModel.NetWorkLans.ListNetWorkLans[i].EnableNetBiosName);
                if (i == 0)
                    _model.EnableDisable.IP_DEFAULT_NAME1 = Convert.ToByte(_viewModel.NetWorkLans.ListNetWorkLans[i].DefaultNetBiosName);
                if (i == 0)
                    _model.EnableDisable.IP_ENABLE_DHCP1 = Convert.ToByte(_viewModel.NetWorkLans.ListNetWorkLans[i].EnableDHCP);
            }
        }

        /// <summary>
        /// A new TGlobalEnableDisable is created before the two fillers run, so any field they do
        /// not set holds its default rather than an earlier value.
        /// </summary>
        public virtual void VModelToModelGlobalEnableDisable()
        {
            _model.EnableDisable = new TGlobalEnableDisable();
            VModelToModelGlobalEnableDisableTime();
            VModelToModelGlobalEnableDisableMain();
        }

        public virtual void VModelToModelPassword()
        {
            _model.password = _viewModel.Common.Password;
        }

        public virtual void VModelToModelInfoString()
        {
            _model.info_string = _viewModel.Common.Info;
        }

        /// <summary>
        /// Always builds exactly one Ethernet entry. Mask and gateway start as new address objects
        /// and get a string only when the first LAN exists and the value is not null.
        /// </summary>
        public virtual void VModelToModelEthernetDefine()
        {
            _model.ethernet_define = new List<Tethernet_define>();

            for (int i = 0; i < 1; i++)
            {
                _model.ethernet_define.Add(new Tethernet_define());
                _model.ethernet_define[i].SubnetMask = new IpAddress2();
                _model.ethernet_define[i].GatewayIP = new IpAddress2();
                if (i < _viewModel.NetWorkLans.ListNetWorkLans.Count)
                {
                    if (_viewModel.NetWorkLans.ListNetWorkLans[i].Subnet != null)
                        _model.ethernet_define[i].SubnetMask.IPstring = _viewModel.NetWorkLans.ListNetWorkLans[i].Subnet.IPstring;
                    if (_viewModel.NetWorkLans.ListNetWorkLans[i].Gateway != null)
                        _model.ethernet_define[i].GatewayIP.IPstring = _viewModel.NetWorkLans.ListNetWorkLans[i].Gateway.IPstring;
                    _model.ethernet_define[i].nb_name_lan = _viewModel.NetWorkLans.ListNetWorkLans[i].NetBiosName;
                }
            }
        }

        /// <summary>
        /// When RoutingSettings is null, Routing_Table is left as it was. Otherwise it is rebuilt
        /// as exactly 16 rows. Rows beyond the configured items keep new empty addresses and
        /// default use and interface.
        /// </summary>
        public virtual void VModelToModelRouting()
        {
            if (_viewModel.RoutingSettings != null)
            {
                _model.Routing_Table = new List<TRouting_Table>();

                for (int i = 0; i < 16; i++)
                {
                    _model.Routing_Table.Add(new TRouting_Table());
                    _model.Routing_Table[i].Dst_net = new IpAddress2();
                    _model.Routing_Table[i].net_mask = new IpAddress2();
                    _model.Routing_Table[i].GatewayIP = new IpAddress2();

                    if(i < _viewModel.RoutingSettings.ListRoutingItems.Count)
                    {
                        _model.Routing_Table[i].Dst_net.IPstring = _viewModel.RoutingSettings.ListRoutingItems[i].DstNet.IPstring;
                        _model.Routing_Table[i].net_mask.IPstring = _viewModel.RoutingSettings.ListRoutingItems[i].NetMask.IPstring;
                        _model.Routing_Table[i].GatewayIP.IPstring = _viewModel.RoutingSettings.ListRoutingItems[i].Gateway.IPstring;
                        _model.Routing_Table[i].use = Convert.ToByte(_viewModel.RoutingSettings.ListRoutingItems[i].Use);
                        // The interface is stored as the position of the selected Interface within
                        // InterfaceList, for example 2 for the third entry. When it is not in the
                        // list, 0 is written.
                        int index = _viewModel.RoutingSettings.ListRoutingItems[i].InterfaceList.IndexOf(_viewModel.RoutingSettings.ListRoutingItems[i].Interface);
                        _model.Routing_Table[i].interface_ = (byte)(index < 0 ? 0 : index);

                    }
                }
            }
        }

        /// <summary>
        /// Entry 0 of Channels104Settings feeds the Ethernet IEC 104 parameters and entry 1 feeds
        /// the GPRS ones, so the list needs at least two entries.
        /// </summary>
        public virtual void VModelToModelIec104()
        {
            _model.global_104eth = new Tglobal_104();

            _model.global_104eth.k = _viewModel.Channels104Settings[0].K;
            _model.global_104eth.w = _viewModel.Channels104Settings[0].W;
            _model.global_104eth.T1 = _viewModel.Channels104Settings[0].T1;
            _model.global_104eth.T2 = _viewModel.Channels104Settings[0].T2;
            _model.global_104eth.T3 = _viewModel.Channels104Settings[0].T3;
            _model.global_104gprs = new Tglobal_104();
            _model.global_104gprs.k = _viewModel.Channels104Settings[1].K;
            _model.global_104gprs.w = _viewModel.Channels104Settings[1].W;
            _model.global_104gprs.T1 = _viewModel.Channels104Settings[1].T1;
            _model.global_104gprs.T2 = _viewModel.Channels104Settings[1].T2;
            _model.global_104gprs.T3 = _viewModel.Channels104Settings[1].T3;
        }

        public virtual void VModelToModelTuWaitRingModem()
        {
        }

        /// <summary>
        /// The start and end of the ephemeral port range are copied as they are.
        /// </summary>
        public virtual void VModelToModelEphemeralPort()
        {
            _model.EPHEMERAL_PORT_START = _viewModel.ClientsSettings.EphemeralPortStart;
            _model.EPHEMERAL_PORT_END = _viewModel.ClientsSettings.EphemeralPortEnd;
        }

        /// <summary>
        /// Writes the channel's network endpoint into the header. overwrite_default_port is always
        /// set to 1 so the given port is used, and the socket state is stored as its numeric value.
        /// head_chanel.enable must already exist.
        /// </summary>
        public virtual void VModelToModelChannelEthernet(Thead_chanel head_chanel, Channel Channel)
        {
            head_chanel.IP = new IpAddress2();
            head_chanel.IP.IPstring = Channel.IP.IPstring;
            head_chanel.port = Channel.Port;
            head_chanel.timeout_chanel = Channel.TimeoutChannel;
            head_chanel.enable.overwrite_default_port = 1;
            head_chanel.enable.active_socket = (byte)Channel.SocketState;
        }

        /// <summary>
        /// Creates new tuning lengths. The channel address length is always copied. When a port is
        /// selected and its EnumIndex is 0, the ASDU, COT and element address lengths are forced to
        /// 1 whatever the channel holds. Otherwise they come from the channel.
        /// </summary>
        public virtual void VModelToModelChannelIec101Len(Thead_chanel head_chanel, Channel Channel)
        {
            head_chanel.chanel_tuning.tuning = new Ttuning();
            head_chanel.chanel_tuning.tuning.Len_of_chanel_adress = Convert.ToByte(Channel.LenChannelAddress);
            if ((Channel.InterfacePort != null) && (Channel.InterfacePort.EnumIndex == 0))
            {
                head_chanel.chanel_tuning.tuning.Len_of_ASDU_adress = 1;
                head_chanel.chanel_tuning.tuning.Len_of_COT = 1;
                head_chanel.chanel_tuning.tuning.Len_of_element_adress = 1;
            }
            else
            {
                head_chanel.chanel_tuning.tuning.Len_of_ASDU_adress = Convert.ToByte(Channel.LenAsduAddress);
                head_chanel.chanel_tuning.tuning.Len_of_COT = Convert.ToByte(Channel.LenCOT);
                head_chanel.chanel_tuning.tuning.Len_of_element_adress = Convert.ToByte(Channel.LenElementAddress);
            }
        }

        /// <summary>
        /// Replaces chanel_tuning first, because VModelToModelChannelIec101Len writes into its
        /// tuning member. Calling that method on its own requires chanel_tuning to exist already.
        /// </summary>
        public virtual void VModelToModelChannelIec101(Thead_chanel head_chanel, Channel Channel)
        {
            head_chanel.chanel_tuning = new Tlink_tuning();
            head_chanel.chanel_tuning.address_device = Channel.ChannelAddress;
            head_chanel.chanel_tuning.ASDU_address = Channel.AsduAddress;
            VModelToModelChannelIec101Len(head_chanel, Channel);
            head_chanel.enable.NT = Convert.ToByte(Channel.NT);
            head_chanel.enable.IV = Convert.ToByte(Channel.IV);
        }

        public virtual void VModelToModelChannelAllowDirectTu(Thead_chanel head_chanel, Channel Channel)
        {
            head_chanel.enable.enable_direct_TU = Convert.ToByte(Channel.EnableDirectTu);
        }

        /// <summary>
        /// Copies the permission flags as 1 or 0, including direct TU through its own overridable
        /// method.
        /// </summary>
        public virtual void VModelToModelChannelAllow(Thead_chanel head_chanel, Channel Channel)
        {
            head_chanel.enable.enable_TU = Convert.ToByte(Channel.EnableTU);
            VModelToModelChannelAllowDirectTu(head_chanel, Channel);
            head_chanel.enable.enable_programming = Convert.ToByte(Channel.EnableProgramming);
            head_chanel.enable.enable_synh_time = Convert.ToByte(Channel.EnableSynhTime);
            head_chanel.enable.enable_sverhadaptive = Convert.ToByte(Channel.EnableSverhadaptive);
        }

        public virtual void VModelToModelChannelInterface(Thead_chanel head_chanel, Channel Channel)
        {
            // A missing interface or port is written as 0; otherwise the item's Index is stored.
            head_chanel.enable.select_interface = (byte)(Channel.Interface == null ? 0 : Channel.Interface.Index);
            head_chanel.enable.Select_port = (byte)(Channel.InterfacePort == null ? 0 : Channel.InterfacePort.Index);
        }

        public virtual void VModelToModelChannelProtocol(Thead_chanel head_chanel, Channel Channel)
        {
            // A missing protocol is written as 0; otherwise its Index is stored.
            head_chanel.enable.select_protocol = (byte)(Channel.Protocol == null ? 0 : Channel.Protocol.Index);
        }

        public virtual void VModelToModelChannelAlgoritms(Thead_chanel head_chanel, Channel Channel)
        {
            // The three Disable_background_* raw fields receive the negation of the view model's
            // DisableBackground* values, so DisableBackgroundTi true writes 0. Compression and
            // adaptive polling are copied without inversion.
            head_chanel.enable.Disable_background_TI = Convert.ToByte(!Channel.DisableBackgroundTi);
            head_chanel.enable.Disable_background_TC = Convert.ToByte(!Channel.DisableBackgroundTs);
            head_chanel.enable.Enable_compress_tx_algoritm = Convert.ToByte(Channel.EnableCompressTxAlgoritm);
            head_chanel.enable.enable_adaptive_tc_oprosa = Convert.ToByte(Channel.EnableAdaptiveTsOprosa);
            head_chanel.enable.Disable_background_quality = Convert.ToByte(!Channel.DisableBackgroundQuality);
        }

        /// <summary>
        /// Copies the starting object addresses for TS, TI, polled TS and TU into the channel
        /// header unchanged.
        /// </summary>
        public virtual void VModelToModelChannelAddressing(Thead_chanel head_chanel, Channel Channel)
        {
            head_chanel.start_adress_TC = Channel.StartAdressTs;
            head_chanel.start_adress_TI = Channel.StartAdressTi;
            head_chanel.start_adress_TC_oprosa = Channel.StartAdressTsOprosa;
            head_chanel.start_adress_TU = Channel.StartAdressTu;
        }
    }
}
