/*
 * Converts an Encs3mV2 device configuration between the binary model (_model) and the editable
 * view model (_viewModel), overriding and extending the section converters of the V2 parser.
 * ModelToVModel runs a fixed chain of section readers, and VModelToModel runs a chain of writers
 * that rebuild the model's tables from view-model collections. The shared flag reCreate decides
 * whether reader containers are replaced or reused and cleared. Writers emit fixed-size tables,
 * padding missing entries with defaults: two LANs, sixteen routes, two NTP servers and sixteen AVR
 * mask bytes. The AVR steps run last in both directions because they resolve devices, parameters
 * and channels already present in the view model.
 */
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    /// <summary>
    /// Third-generation parser for the Encs3mV2 format; it changes only the sections listed below
    /// and inherits every other step from Encs3mV2V2Parser.
    /// </summary>
    public class Encs3mV2V3Parser : Encs3mV2V2Parser
    {

        #region Encs3mV2ViewModel)

        /// <summary>
        /// /конвертирует Model в ViewModel 
        /// </summary>
        public override void ModelToVModel(Encs3mV2ViewModel viewModel)
        {
            // Each step reads from _model and writes into _viewModel; the viewModel argument is
            // passed on only to the AVR step.
            ModelToVModelInfo();
            ModelToVModelGroups();
            ModelToVModelCommon();
            ModelToVModelNetWork();
            ModelToVModelUarts();
            ModelToVModelUdp();
            ModelToVModelNtp();
            ModelToVModelIec104();
            ModelToVModelChannels();
            ModelToVModelClients();
            ModelToVModelDevices();
            ModelToVModelDeviceParameters();
            // Runs after the device and channel steps, because it indexes into
            // _viewModel.Devices.ListDevices and _viewModel.ChannelsSetting.Channels and needs
            // them filled from this same model.
            ModelToVModelAvr(viewModel);

        }

        /// <summary>
        /// Конвертит ViewModel в Model
        /// </summary>
        public override void VModelToModel(Encs3mV2ViewModel viewModel)
        {
            // Writers rebuild the _model sections from _viewModel; the AVR step comes last and
            // reads device indexes and per-channel AVR flags from the view model.
            VModelToModelVersion();              // Версия заголовка бинарного файла  
            VModelToModelMyIP();
            VModelToModelGlobalEnableDisable();  // Глобальные параметры
            VModelToModelPassword();
            VModelToModelInfoString();           // Строка Описания
            VModelToModelEthernetDefine();       // Настройки сетевого подключения
            VModelToModelRouting();              // Настройки маршрутизации
            VModelToModelIec104();               // Параметры сервера МЭК104
            VModelToModelTuWaitRingModem();      // Параметры для телефонного модема ТУ HangUp
            VModelToModelEphemeralPort();
            VModelToModelChannels();             // Параметры каналов
            VModelToModelUarts();
            VModelToModelUdp();
            VModelToModelCommonAskTime();        // Периодичность опросов по времени
            VModelToModelDevices();              // Параметры устройств
            VModelToModelGroupTsOprosa();
            VModelToModelNtp();
            VModelToModelParameters();
            VModelToModelGroups();
            VModelToModelAvr();

        }
        #endregion



        #region Конвертит Model в Common ViewModel

        public override void ModelToVModelCommonReserving()
        {
            // Convert.ToBoolean maps any nonzero MAIN value to true and zero to false;
            // VModelToModelGlobalEnableDisableReserving writes it back as 1 or 0.
            _viewModel.Common.MainReserving = Convert.ToBoolean(_model.EnableDisable.MAIN);
        }

        /// <summary>
        /// Конвертирует Model в двухканальный IP и Маску в ViewModel&MyIP
        /// </summary>
        public override void ModelToVModelMyIP()
        {
            // With reCreate the LAN container is replaced; otherwise the existing container is
            // kept and only its list is cleared. Either way the list ends up holding only the
            // entries read here.
            if (reCreate) _viewModel.NetWorkLans = new NetWorkLans(_viewModel);
            _viewModel.NetWorkLans.ListNetWorkLans.Clear();

            // One LAN per MyIP entry, and ethernet_define is read at the same index, so it must
            // hold at least as many entries as MyIP. Index 0 reads the NBNS1/DEFAULT_NAME1/DHCP1
            // flags and every later index reads the ...2 flags. Names are one-based: index 0
            // becomes "LAN-1".
            for (int index = 0; index < _model.MyIP.Count; index++)
            {
                // считывание двух Ethernet интерфейсов

                var lan = new NetWorkLan(_viewModel)
                {
                    Name = $"LAN-{index + 1}",

                    MyIP = new IpAddress2 { IPstring = _model.MyIP[index].IPstring },
                    Subnet = new IpAddress2 { IPstring = _model.ethernet_define[index].SubnetMask.IPstring },
                    Gateway = new IpAddress2 { IPstring = _model.ethernet_define[index].GatewayIP.IPstring },
                    NetBiosName = _model.ethernet_define[index].nb_name_lan,

                    EnableNetBiosName = Convert.ToBoolean(index == 0 ? _model.EnableDisable.IP_ENABLE_NBNS1 : _model.EnableDisable.IP_ENABLE_NBNS2),
                    DefaultNetBiosName = Convert.ToBoolean(index == 0 ? _model.EnableDisable.IP_DEFAULT_NAME1 : _model.EnableDisable.IP_DEFAULT_NAME2),
                    EnableDHCP = Convert.ToBoolean(index == 0 ? _model.EnableDisable.IP_ENABLE_DHCP1 : _model.EnableDisable.IP_ENABLE_DHCP2)
                };

                // Each address is copied through IPstring into a new IpAddress2, so the view model
                // does not share address objects with _model.
                _viewModel.NetWorkLans.ListNetWorkLans.Add(lan);
            }
        }

        /// <summary>
        /// Конвертирует Model в маршрутизацию в ViewModel&RoutingSettings
        /// </summary>
        public virtual void ModelToVModelRouting()
        {
            // Same reCreate pattern as the LAN list: either a new RoutingSettings or the existing
            // one with its items cleared.
            if (reCreate) _viewModel.RoutingSettings = new RoutingSettings();
            _viewModel.RoutingSettings.ListRoutingItems.Clear();

            for (int index = 0; index < _model.Routing_Table.Count; index++)
            {

                var routingItem = new RoutingItem(_viewModel.RoutingSettings)
                {
                    DstNet = new IpAddress2 { IPstring = _model.Routing_Table[index].Dst_net.IPstring },
                    NetMask = new IpAddress2 { IPstring = _model.Routing_Table[index].net_mask.IPstring },
                    Gateway = new IpAddress2 { IPstring = _model.Routing_Table[index].GatewayIP.IPstring },
                    Use = Convert.ToBoolean(_model.Routing_Table[index].use)
                };
                // interface_ is used directly as a position in InterfaceList and must be below its
                // length. VModelToModelRouting stores this position back through IndexOf.
                routingItem.Interface = routingItem.InterfaceList[_model.Routing_Table[index].interface_];
                _viewModel.RoutingSettings.ListRoutingItems.Add(routingItem);
            }
        }


        /// <summary>
        /// Network settings are read in two parts: per-LAN addressing first, then the routing
        /// table.
        /// </summary>
        public override void ModelToVModelNetWork()
        {
            ModelToVModelMyIP();
            ModelToVModelRouting();
        }

        #endregion

        #region Конвертит Model в NTP ViewModel

        public override void ModelToVModelNtp()
        {
            // Replaced with reCreate, otherwise cleared, so the loop below always adds one fresh
            // entry per model NTP record.
            if (reCreate) _viewModel.NtpSettings = new ObservableCollection<Ntp>();
            _viewModel.NtpSettings.Clear();
            // NTP-клиент поддерживает одновременно 2 SNTP-сервера (приоритетный и запасной)
            for (int index = 0; index < _model.NTPs_adj.Count; index++)
            {
                TNTP_adj ntp = _model.NTPs_adj[index];
                Ntp ntpView = new Ntp(_viewModel);

                if (!reCreate && (index < _viewModel.NtpSettings.Count)) ntpView = _viewModel.NtpSettings[index];

                ntpView.Name = $"SNTP Server-{index + 1}";
                ntpView.SendTimeRequest = Convert.ToBoolean(ntp.NTPEnableDisable.Send_time_request); //отправлять широковещательные запросы
                ntpView.ReceiveMulticastNtpTime = Convert.ToBoolean(ntp.NTPEnableDisable.Receive_multicast_NTP_time);//принимать широковещательный ответ 
                // Selects the port whose Index equals eth1. When none matches, EthPort is null,
                // and VModelToModelNtp then writes 0 for it.
                ntpView.EthPort = ntpView.EthPortList.Where(x => x.Index == (byte)ntp.NTPEnableDisable.eth1).FirstOrDefault();
                // смещение часового пояса - только для основного сервера
                if (index == 0) _viewModel.Common.ShiftFromUtc = ntp.NTPEnableDisable.shift_from_UTC;
                // The multicast IP and MAC, the server IP and the port are copied as new value
                // objects or plain numbers, so later edits in the view do not touch _model.
                ntpView.IpMulticast = new IpAddress2 { IPstring = ntp.NTP_multicast.IPstring }; //IP для широковещательных запросов/ответов 
                ntpView.MacMulticast = new MAC_adr { MACstring = ntp.MAC_multicast.MACstring };//MAC для широковещательных запросов/ответов 
                ntpView.IntervalToSendTimeRequest = ntp.time_to_send_time_request; //интервал между запросами ВРЕМЯ
                ntpView.IpNtpServer = new IpAddress2 { IPstring = ntp.NTP_server.IPstring }; //IP-адрес SNTP-сервера
                ntpView.NtpPort = ntp.Overwrite_NTP_port;//порт SNTP-сервера
                _viewModel.NtpSettings.Add(ntpView);
            }
        }

        #endregion

        #region Конвертит Model в Devices ViewModel

        public virtual void ModelToVModelDeviceFarDeviceMaskOr(Device device, Model.Theading_device heading_device)
        {
            // Model byte to flag: nonzero gives true. The reverse is
            // VModelToModelDeviceFarDeviceMaskOr.
            device.FarDeviceMaskOr = Convert.ToBoolean(heading_device.port.far_device_mask_OR);
        }

        public virtual void ModelToVModelDeviceDisableTsOprosa(Device device, Model.Theading_device heading_device)
        {
            // Mirrors VModelToModelDeviceDisableTsOprosa; a nonzero TC_opr_disable byte sets the
            // flag.
            device.DisableTsOprosa = Convert.ToBoolean(heading_device.port.TC_opr_disable);
        }

        /// <summary>
        /// Applies the device header in a fixed order. The parameter count is read only for
        /// EncsDevice and ModbusIed types; other types keep the count they already have.
        /// UpdateParameters runs last, once the start address and count are set.
        /// </summary>
        public override void ModelToVModelDeviceMain(Device device, Model.Theading_device heading_device)
        {
            ModelToVModelDevicePort(device, heading_device);
            ModelToVModelDeviceTimeoutAfterReceive(device, heading_device);
            ModelToVModelDeviceDisablePoll(device, heading_device);
            ModelToVModelDeviceEnable101(device, heading_device);
            ModelToVModelDeviceSynch(device, heading_device);
            ModelToVModelDeviceFarDeviceMaskOr(device, heading_device);
            ModelToVModelDeviceDisableTsOprosa(device, heading_device);
            ModelToVModelDeviceIec101(device, heading_device);
            ModelToVModelDeviceReserve(device, heading_device);
            // Guarded by device type: for any other TypePollingDeviceEnum value the header's
            // parameter count is not applied.
            if (device.Type == TypePollingDeviceEnum.EncsDevice || device.Type == TypePollingDeviceEnum.ModbusIed) ModelToVModelDeviceNumParameters(device, heading_device);
            ModelToVModelDeviceStartAdrParameters(device, heading_device);
            ModelToVModelDeviceIP(device, heading_device);
            ModelToVModelDevicePassword(device, heading_device);
            device.UpdateParameters();
        }

        #endregion

        #region Конвертит Model в Channels ViewModel

        public override void ModelToVModelChannelEthernet(Channel Channel, Thead_chanel head_chanel)
        {
            // The IP is copied through IPstring. The port and channel timeout are taken as stored.
            Channel.IP = new IpAddress2 { IPstring = head_chanel.IP.IPstring };
            Channel.Port = head_chanel.port;
            Channel.TimeoutChannel = head_chanel.timeout_chanel;
            // The raw active_socket byte is cast to SocketStateEnum without range checking.
            // VModelToModelChannelEthernet casts it back to a byte.
            Channel.SocketState = (SocketStateEnum)head_chanel.enable.active_socket;
        }

        public override void ModelToVModelChannelAllowDirectTu(Channel Channel, Thead_chanel head_chanel)
        {
            Channel.EnableDirectTu = Convert.ToBoolean(head_chanel.enable.enable_direct_TU); //Разрешить прямое передачу ТУ
        }

        public override void ModelToVModelChannelInterface(Channel Channel, Thead_chanel head_chanel)
        {
            // Picks the interface whose Index equals the stored select_interface. If none matches,
            // it falls back to the first list entry, so InterfaceList must not be empty.
            var sel = Channel.InterfaceList.Where(i => i.Index == (int)head_chanel.enable.select_interface).ToList();
            Channel.Interface = sel.Count > 0 ? sel.First() : Channel.InterfaceList.First(); //Выбор порта

            // Same lookup and fallback for the port: no Index match selects the first entry of
            // InterfacePortList, which must not be empty either.
            var sel1 = Channel.InterfacePortList.Where(i => i.Index == (int)head_chanel.enable.Select_port).ToList();
            Channel.InterfacePort = sel1.Count > 0 ? sel1.First() : Channel.InterfacePortList.First();
        }

        public override void ModelToVModelChannelAlgoritms(Channel Channel, Thead_chanel head_chanel)
        {
            // The view flags for background TI, background TS and background quality are the
            // negation of the model's Disable_* bytes. For example, Disable_background_TI = 1
            // gives DisableBackgroundTi = false, and VModelToModelChannelAlgoritms writes !false
            // back as 1, so the value survives a round trip.
            Channel.DisableBackgroundTi = !Convert.ToBoolean(head_chanel.enable.Disable_background_TI);//Разрешить фоновый ТИ
            Channel.DisableBackgroundTs = !Convert.ToBoolean(head_chanel.enable.Disable_background_TC);// Часто-опрашиваемый фоновый ТС
            Channel.EnableCompressTxAlgoritm = Convert.ToBoolean(head_chanel.enable.Enable_compress_tx_algoritm);// Уменьшенные категории ТИ
            Channel.EnableAdaptiveTsOprosa = Convert.ToBoolean(head_chanel.enable.enable_adaptive_tc_oprosa); //Адаптивный опрос ТС			
            Channel.DisableBackgroundQuality = !Convert.ToBoolean(head_chanel.enable.Disable_background_quality); ////Передавать фоновые ТИ с разными категориями
        }

        public virtual void ModelToVModelChannelFar(Channel Channel, Thead_chanel head_chanel)
        {
            Channel.FarChanelMaskAnd = Convert.ToBoolean(head_chanel.enable.far_chanel_mask_AND);// Управление фильтром "И" удалённых устройств
            Channel.FarChanelMaskOr = Convert.ToBoolean(head_chanel.enable.far_chanel_mask_OR); //Управление фильтром "ИЛИ" удалённых устройств
        }

        public virtual void ModelToVModelChannelModbus(Channel Channel, Thead_chanel head_chanel)
        {
            // The stored value is kept as a number, not converted to a flag, so values other than
            // 0 and 1 pass through unchanged.
            Channel.ModbusLongSend = (byte)head_chanel.enable.modbus_long_send; //Длинные посылки
        }

        /// <summary>
        /// Applies the channel header in a fixed order; the Far and Modbus steps are the ones this
        /// class adds.
        /// </summary>
        public override void ModelToVModelChannelMain(Channel Channel, Thead_chanel head_chanel)
        {
            ModelToVModelChannelEthernet(Channel, head_chanel);
            ModelToVModelChannelIec101(Channel, head_chanel);
            ModelToVModelChannelAllow(Channel, head_chanel);
            ModelToVModelChannelInterface(Channel, head_chanel);
            ModelToVModelChannelProtocol(Channel, head_chanel);
            ModelToVModelChannelAlgoritms(Channel, head_chanel);
            ModelToVModelChannelAddressing(Channel, head_chanel);
            ModelToVModelChannelFar(Channel, head_chanel);
            ModelToVModelChannelModbus(Channel, head_chanel);
            ModelToVModelChannelGroupAlgoritm(Channel, head_chanel);
            ModelToVModelChannelGroupKadrType(Channel, head_chanel); // Вид кадра
        }



        #endregion

        #region Конвертит Model в AVR ViewModel

        /// <summary>
        /// Конвертирует Model в AVR ТС ViewModel
        /// </summary>
        public virtual TsAvr ModelToVModelAvrTs(Encs3mV2ViewModel viewModel, AvrTcSettings TC_avr, string str, string desc)
        {
            // lokal_adr_device is a position in the view model's device list. A value at or beyond
            // the list length gives no device. For example, with three devices, 3 gives null.
            TsAvr Ts_avr = new TsAvr(viewModel)
            {
                Name = str,
                Description = desc,
                DeviceRef = (TC_avr.lokal_adr_device >= _viewModel.Devices.ListDevices.Count) ? null :
                            _viewModel.Devices.ListDevices[TC_avr.lokal_adr_device],
            };
            // Without a device there is no TS parameter to resolve, so Ts is cleared.
            if (Ts_avr.DeviceRef == null)
            {
                Ts_avr.Ts = null;
            }
            else
            {
                // lokal_TC_of_device counts only Ts-type parameters of the device, in list order.
                // For example, 2 selects the third Ts parameter even if Tu or other parameters
                // come before it. An out-of-range value gives null.
                var pars = Ts_avr.DeviceRef.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ts).ToList();
                Ts_avr.Ts = (TC_avr.lokal_TC_of_device >= pars.Count) ? null : pars[TC_avr.lokal_TC_of_device];
            }

            // Each logic byte becomes true when nonzero. VModelToModelAvrTs writes them back as 1
            // or 0.
            Ts_avr.LogicXor = Convert.ToBoolean(TC_avr.xor); //XOR
            Ts_avr.LogicAnd = Convert.ToBoolean(TC_avr.And); //And
            Ts_avr.LogicOr = Convert.ToBoolean(TC_avr.Or); ; //Or
            Ts_avr.LogicUse = Convert.ToBoolean(TC_avr.use); //Not


            return Ts_avr;
        }

        /// <summary>
        /// Конвертирует Model в AVR ТУ ViewModel
        /// </summary>
        public virtual TuAvr ModelToVModelAvrTu(Encs3mV2ViewModel viewModel, AvrTuSettings TU_avr, string str, string desc)
        {
            // The TU is not stored by device position. Instead, every device is searched for a Tu
            // parameter whose first RTU address equals TU_out_adr.
            TuAvr Tu_avr = new TuAvr(viewModel)
            {
                Name = str,
                Description = desc
            };

            // Later devices overwrite earlier matches, so when several devices have a Tu with that
            // address, the last device in list order wins, using its first matching parameter. If
            // nothing matches, DeviceRef and Tu are not assigned here.
            foreach (Device d in _viewModel.Devices.ListDevices)
            {
                var parList = d.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Tu).ToList();
                if (parList.Count >= 1)
                {
                    var pars = parList.Where(p => p.AddressesRtu[0] == TU_avr.TU_out_adr).ToList();
                    if (pars.Count > 0)
                    {
                        Tu_avr.DeviceRef = pars[0].ParentDevice;
                        Tu_avr.Tu = pars[0];
                    }
                }
            };
            // command indexes TypeList directly and must be a valid position.
            Tu_avr.Type = Tu_avr.TypeList[TU_avr.command];
            // For command 0, Dsc is used as the StateList position. For any other command, Dsc 1
            // maps to position 0 and every other Dsc to position 1. For example, command 1 with
            // Dsc 2 gives state 1, and VModelToModelAvrTu turns state 1 back into Dsc 2.
            Tu_avr.State = Tu_avr.StateList[(TU_avr.command == 0) ? TU_avr.Dsc : (TU_avr.Dsc == 1 ? 0 : 1)];
            // Qu is used as a position in TimeList. Timeout is copied as a number.
            Tu_avr.Time = Tu_avr.TimeList[TU_avr.Qu];
            Tu_avr.Timeout = TU_avr.timeout;

            return Tu_avr;
        }


        /// <summary>
        /// Конвертирует Model в AVR ViewModel
        /// </summary>
        public virtual void ModelToVModelAvr(Encs3mV2ViewModel viewModel)
        {
            if (reCreate)
            {
                // With reCreate a new AvrSettings with empty TS and TU lists is created; otherwise
                // the existing lists are cleared below.
                _viewModel.AvrSettings = new AvrSettings(viewModel)
                {
                    ListTsAvr = new ObservableCollection<TsAvr>(),
                    ListTuAvr = new ObservableCollection<TuAvr>()
                };
            }

            _viewModel.AvrSettings.ListTsAvr.Clear();
            // The five TS entries are added in a fixed order. VModelToModelAvr reads ListTsAvr[0]
            // to [4] back in this same order, so the order must not change.
            _viewModel.AvrSettings.ListTsAvr.Add(ModelToVModelAvrTs(viewModel, _model.AVR_adj.TC_svn, "TC СВН", "TC СВН (секционный выключатель)"));
            _viewModel.AvrSettings.ListTsAvr.Add(ModelToVModelAvrTs(viewModel, _model.AVR_adj.TC_shvn_a, "TC ШВН А", "TC ШВН А (шинный выключатель)"));
            _viewModel.AvrSettings.ListTsAvr.Add(ModelToVModelAvrTs(viewModel, _model.AVR_adj.TC_shvn_b, "TC ШВН Б", "TC ШВН Б (шинный выключатель)"));
            _viewModel.AvrSettings.ListTsAvr.Add(ModelToVModelAvrTs(viewModel, _model.AVR_adj.TC_avr_not_ready, "TC АВР не готов", "TC АВР не готов"));
            _viewModel.AvrSettings.ListTsAvr.Add(ModelToVModelAvrTs(viewModel, _model.AVR_adj.TC_oc, "TC ОЦ", "TC ОЦ (оперативные цепи)"));

            _viewModel.AvrSettings.ListTuAvr.Clear();
            // The five TU entries follow the same rule: their positions 0 to 4 are what
            // VModelToModelAvr maps back to the TU_* model fields.
            _viewModel.AvrSettings.ListTuAvr.Add(ModelToVModelAvrTu(viewModel, _model.AVR_adj.TU_svn_otkl, "Отключить СВН", "Команда отключения СВН (секционный выключатель)"));
            _viewModel.AvrSettings.ListTuAvr.Add(ModelToVModelAvrTu(viewModel, _model.AVR_adj.TU_shvn_a_vkl, "Включить ШВН А", "Команда включения ШВН А (шинный выключатель)"));
            _viewModel.AvrSettings.ListTuAvr.Add(ModelToVModelAvrTu(viewModel, _model.AVR_adj.TU_shvn_b_vkl, "Включить ШВН Б", "Команда включения ШВН Б (шинный выключатель)"));
            _viewModel.AvrSettings.ListTuAvr.Add(ModelToVModelAvrTu(viewModel, _model.AVR_adj.TU_oc_vkl, "Включить ОЦ", "Команда включения ОЦ (оперативные цепи)"));
            _viewModel.AvrSettings.ListTuAvr.Add(ModelToVModelAvrTu(viewModel, _model.AVR_adj.TU_oc_otkl, "Отключить ОЦ", "Команда отключения ОЦ (оперативные цепи)"));

            // ipos counts only model channels that exist in head_chanels and are not disabled, so
            // mask bit ien goes to the ipos-th view channel. For example, with channel 0 enabled,
            // 1 disabled and 2 enabled, mask[0] goes to Channels[0] and mask[2] to Channels[1].
            // This assumes the view model lists exactly the enabled channels in model order.
            byte ipos = 0;
            for (int ien = 0; ien < _model.AVR_adj.mask.Count; ien++)
            {
                if ((ien < _model.head_chanels.Count) && !Convert.ToBoolean(_model.head_chanels[ien].enable.disable_chanel))
                {
                    _viewModel.ChannelsSetting.Channels[ipos].EnableAvr = Convert.ToBoolean(_model.AVR_adj.mask[ien]);
                    ipos++;
                }
            }

        }



        #endregion






        #region Конвертит CommonViewModel в Model

        public override void VModelToModelGlobalEnableDisableReserving()
        {
            // The reserving flag becomes the byte 1 or 0.
            _model.EnableDisable.MAIN = Convert.ToByte(_viewModel.Common.MainReserving); // "RESERV"
        }


        /// <summary>
        /// Конвертирует из ViewModel&ethernet1&2 в Model 
        /// </summary>
        public virtual void VModelToModelEthernetDefine()
        {
            // Always rebuilds exactly two entries. View LANs beyond the second are not written,
            // and a missing LAN leaves default addresses and no NetBIOS name. The LAN IP itself is
            // not written here.
            _model.ethernet_define = new List<Tethernet_define>();
            for (int index = 0; index < 2; index++)
            {
                _model.ethernet_define.Add(new Tethernet_define
                {
                    SubnetMask = new IpAddress2(),
                    GatewayIP = new IpAddress2()
                });

                if (index < _viewModel.NetWorkLans.ListNetWorkLans.Count)
                {
                    // A null Subnet or Gateway keeps the freshly created default IpAddress2 rather
                    // than clearing the entry.
                    if (_viewModel.NetWorkLans.ListNetWorkLans[index].Subnet != null) _model.ethernet_define[index].SubnetMask.IPstring = _viewModel.NetWorkLans.ListNetWorkLans[index].Subnet.IPstring;
                    if (_viewModel.NetWorkLans.ListNetWorkLans[index].Gateway != null) _model.ethernet_define[index].GatewayIP.IPstring = _viewModel.NetWorkLans.ListNetWorkLans[index].Gateway.IPstring;
                    _model.ethernet_define[index].nb_name_lan = _viewModel.NetWorkLans.ListNetWorkLans[index].NetBiosName;
                };
            }
        }

        public virtual void VModelToModelRouting()
        {
            // With no routing settings, the existing Routing_Table is left untouched.
            if (_viewModel.RoutingSettings != null)
            {
                _model.Routing_Table = new List<TRouting_Table>();
                // The table is always sixteen rows long. View items beyond sixteen are dropped,
                // and missing ones stay as default rows.
                for (int i = 0; i < 16; i++)
                {
                    _model.Routing_Table.Add(new TRouting_Table { Dst_net = new IpAddress2(), net_mask = new IpAddress2(), GatewayIP = new IpAddress2() });
                    if (i < _viewModel.RoutingSettings.ListRoutingItems.Count)
                    {
                        _model.Routing_Table[i].Dst_net.IPstring = _viewModel.RoutingSettings.ListRoutingItems[i].DstNet.IPstring;
                        _model.Routing_Table[i].net_mask.IPstring = _viewModel.RoutingSettings.ListRoutingItems[i].NetMask.IPstring;
                        _model.Routing_Table[i].GatewayIP.IPstring = _viewModel.RoutingSettings.ListRoutingItems[i].Gateway.IPstring;
                        _model.Routing_Table[i].use = Convert.ToByte(_viewModel.RoutingSettings.ListRoutingItems[i].Use);
                        // The selected interface is stored as its position in InterfaceList. If it
                        // is not found (-1), 0 is stored. This is the position
                        // ModelToVModelRouting reads back.
                        var ind = _viewModel.RoutingSettings.ListRoutingItems[i].InterfaceList.IndexOf(_viewModel.RoutingSettings.ListRoutingItems[i].Interface);
                        _model.Routing_Table[i].interface_ = (byte)(ind < 0 ? 0 : ind);
                    }
                }
            }
        }

        #endregion

        #region Конвертит NTP VM в Model

        public override void VModelToModelNtp()
        {
            // Always writes two NTP records. A record with no matching view entry is a bare new
            // TNTP_adj whose fields are not set here.
            _model.NTPs_adj = new List<TNTP_adj>();
            // NTP-клиент поддерживает одновременно 2 SNTP-сервера (приоритетный и запасной)
            for (int index = 0; index < 2; index++)
            {
                _model.NTPs_adj.Add(new TNTP_adj());
                if (index < _viewModel.NtpSettings.Count)
                {
                    _model.NTPs_adj[index].NTPEnableDisable = new TNTPEnableDisable
                    {
                        Send_time_request = Convert.ToByte(_viewModel.NtpSettings[index].SendTimeRequest),
                        Receive_multicast_NTP_time = Convert.ToByte(_viewModel.NtpSettings[index].ReceiveMulticastNtpTime),
                        eth1 = Convert.ToByte(_viewModel.NtpSettings[index].EthPort?.Index),
                        Overwrite_default_NTP_port = 1,
                        shift_from_UTC = _viewModel.Common.ShiftFromUtc
                    };
                    _model.NTPs_adj[index].NTP_multicast = new IpAddress2 { IPstring = _viewModel.NtpSettings[index].IpMulticast.IPstring };
                    _model.NTPs_adj[index].MAC_multicast = new MAC_adr { MACstring = _viewModel.NtpSettings[index].MacMulticast.MACstring };
                    _model.NTPs_adj[index].time_to_send_time_request = _viewModel.NtpSettings[index].IntervalToSendTimeRequest;
                    _model.NTPs_adj[index].NTP_server = new IpAddress2 { IPstring = _viewModel.NtpSettings[index].IpNtpServer.IPstring };
                    _model.NTPs_adj[index].Overwrite_NTP_port = _viewModel.NtpSettings[index].NtpPort;
                }
            }
        }
        #endregion



        #region Конвертит Devices VM в Model

        public virtual void VModelToModelDeviceFarDeviceMaskOr(Model.Theading_device heading_device, Device device)
        {
            // Flag to byte, 1 or 0; the reverse of ModelToVModelDeviceFarDeviceMaskOr.
            heading_device.port.far_device_mask_OR = Convert.ToByte(device.FarDeviceMaskOr); // Если маску "ИЛИ" всех удаленных устройств наружу считать не удалённым
        }

        public virtual void VModelToModelDeviceDisableTsOprosa(Model.Theading_device heading_device, Device device)
        {
            // Stored as 1 or 0 and read back by ModelToVModelDeviceDisableTsOprosa.
            heading_device.port.TC_opr_disable = Convert.ToByte(device.DisableTsOprosa); //Запретить вычитывать TC из данных при опросе устройства, в качестве TC использовать только передаваемые
        }

        public override void VModelToModelDeviceMain(Model.Theading_device heading_device, Device device)
        {
            // Starts from a fresh TDevice, so header fields that no step below sets keep their
            // defaults instead of old values.
            heading_device.Port = new TDevice();
            VModelToModelDevicePort(heading_device, device);
            VModelToModelDeviceTimeoutAfterReceive(heading_device, device);
            VModelToModelDeviceDisablePoll(heading_device, device);
            VModelToModelDeviceEnable101(heading_device, device);
            VModelToModelDeviceSynch(heading_device, device);
            VModelToModelDeviceFarDeviceMaskOr(heading_device, device);
            VModelToModelDeviceDisableTsOprosa(heading_device, device);
            VModelToModelDeviceType(heading_device, device);
            VModelToModelDeviceIec101(heading_device, device);
            Device mainDevice = device;
            // The reserve step may replace mainDevice through ref. The start address and parameter
            // count are then taken from that device, not necessarily from the one passed in.
            VModelToModelDeviceReserve(heading_device, device, ref mainDevice);
            VModelToModelDeviceStartAdrParameters(heading_device, device, mainDevice);
            VModelToModelDeviceNumParameters(heading_device, device, mainDevice);
            VModelToModelDeviceIP(heading_device, device);
            VModelToModelDevicePassword(heading_device, device);
            VModelToModelDeviceSpecific(heading_device, device);
        }

        public override void VModelToModelDeviceReserving(Model.Theading_device heading_device, Device device)
        {
            // Without a reserve device, nothing is written.
            if (device.ReserveDevice == null) return;
            // Writes the full header from the reserve device first. The calls that follow
            // overwrite the port, IEC101 address and TS-polling flag with the primary device's
            // values, so their order matters. The reserving IP and link are written last.
            VModelToModelDeviceMain(heading_device, device.ReserveDevice);
            VModelToModelDevicePort(heading_device, device);
            VModelToModelDeviceIec101Address(heading_device, device);
            VModelToModelDeviceDisableTsOprosa(heading_device, device);
            VModelToModelDeviceReservingDeviceIP(heading_device, device);
            VModelToModelDeviceReservingReserveDevice(heading_device, device);
        }

        #endregion

        #region Конвертит Channel VM в Model

        public override void VModelToModelChannelEthernet(Thead_chanel head_chanel, Channel Channel)
        {
            head_chanel.IP = new IpAddress2 { IPstring = Channel.IP.IPstring };
            head_chanel.port = Channel.Port;
            head_chanel.timeout_chanel = Channel.TimeoutChannel;
            // Always marks the port as overridden, so the stored port value is the one in effect.
            head_chanel.enable.overwrite_default_port = 1;
            // The enum is cast to a byte, the inverse of the cast in ModelToVModelChannelEthernet.
            head_chanel.enable.active_socket = (byte)Channel.SocketState;
        }

        public override void VModelToModelChannelAllowDirectTu(Thead_chanel head_chanel, Channel Channel)
        {
            head_chanel.enable.enable_direct_TU = Convert.ToByte(Channel.EnableDirectTu); // Разрешить прямое передачу ТУ
        }

        public override void VModelToModelChannelInterface(Thead_chanel head_chanel, Channel Channel)
        {
            // A null interface or port is stored as index 0.
            head_chanel.enable.select_interface = (byte)(Channel.Interface != null ? Channel.Interface.Index : 0); //Выбор порта
            head_chanel.enable.Select_port = (byte)(Channel.InterfacePort != null ? Channel.InterfacePort.Index : 0);
        }

        public override void VModelToModelChannelAlgoritms(Thead_chanel head_chanel, Channel Channel)
        {
            // The negation mirrors ModelToVModelChannelAlgoritms: the view stores "disable", the
            // model byte is written as its inverse, so a read followed by a write keeps the
            // original 0 or 1.
            head_chanel.enable.Disable_background_TI = Convert.ToByte(!Channel.DisableBackgroundTi); //Разрешить фоновый ТИ
            head_chanel.enable.Disable_background_TC = Convert.ToByte(!Channel.DisableBackgroundTs); //Часто-опрашиваемый фоновый ТС
            head_chanel.enable.Enable_compress_tx_algoritm = Convert.ToByte(Channel.EnableCompressTxAlgoritm); // Уменьшенные категории ТИ
            head_chanel.enable.enable_adaptive_tc_oprosa = Convert.ToByte(Channel.EnableAdaptiveTsOprosa); //Адаптивный опрос ТС
            head_chanel.enable.Disable_background_quality = Convert.ToByte(!Channel.DisableBackgroundQuality); //Передавать фоновые ТИ с разными категориями
        }

        public virtual void VModelToModelChannelFar(Thead_chanel head_chanel, Channel Channel)
        {
            // Each filter flag becomes 1 or 0; read back by ModelToVModelChannelFar.
            head_chanel.enable.far_chanel_mask_AND = Convert.ToByte(Channel.FarChanelMaskAnd); // Управление фильтром "И" удалённых устройств
            head_chanel.enable.far_chanel_mask_OR = Convert.ToByte(Channel.FarChanelMaskOr); //Управление фильтром "ИЛИ" удалённых устройств
        }

        public virtual void VModelToModelChannelModbus(Thead_chanel head_chanel, Channel Channel)
        {
            // Written as the raw number, matching the byte cast on read.
            head_chanel.enable.modbus_long_send = Channel.ModbusLongSend; //Длинные посылки                     
        }
        
        public override void VModelToModelChannelMain(Thead_chanel head_chanel, Channel Channel)
        {
            VModelToModelChannelEthernet(head_chanel, Channel);
            VModelToModelChannelIec101(head_chanel, Channel);
            VModelToModelChannelAllow(head_chanel, Channel);
            VModelToModelChannelInterface(head_chanel, Channel);
            VModelToModelChannelProtocol(head_chanel, Channel);
            VModelToModelChannelAlgoritms(head_chanel, Channel);
            VModelToModelChannelAddressing(head_chanel, Channel);
            VModelToModelChannelFar(head_chanel, Channel);
            VModelToModelChannelModbus(head_chanel, Channel);
        }


        #endregion

        #region Конвертит AVR VM в Model

        public virtual void VModelToModelAvrTs(AvrTcSettings TC_avr, TsAvr tsAvr)
        {
            // With no device selected, position 0 is written, which reads back as the first
            // device.
            if (tsAvr.DeviceRef == null)
            {
                TC_avr.lokal_adr_device = 0;
            }
            else
            {
                // A negative DeviceIndex is clamped to 0. Otherwise the index is cast to a byte
                // and read back by ModelToVModelAvrTs as a list position.
                TC_avr.lokal_adr_device = (byte)(tsAvr.DeviceRef.DeviceIndex < 0 ? 0 : tsAvr.DeviceRef.DeviceIndex);
            }

            if (tsAvr.Ts == null)
            {
                TC_avr.lokal_TC_of_device = 0;
            }
            else
            {
                // The position is counted among the Ts-type parameters of the TS's own parent
                // device, matching the lookup in ModelToVModelAvrTs. A TS that is not found gives
                // 0.
                var pars = tsAvr.Ts.ParentDevice.Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ts).ToList();
                TC_avr.lokal_TC_of_device = (byte)(pars.IndexOf(tsAvr.Ts) < 0 ? 0 : pars.IndexOf(tsAvr.Ts));
            }

            // Each logic flag is stored as 1 or 0.
            TC_avr.xor = Convert.ToByte(tsAvr.LogicXor);
            TC_avr.And = Convert.ToByte(tsAvr.LogicAnd);
            TC_avr.Or = Convert.ToByte(tsAvr.LogicOr);
            TC_avr.use = Convert.ToByte(tsAvr.LogicUse);
        }

        public virtual void VModelToModelAvrTu(AvrTuSettings TU_avr, TuAvr tuAvr)
        {
            // The address is taken only when the TU is still in its parent's parameter list;
            // otherwise it is 0.
            TU_avr.TU_out_adr = (ushort)((tuAvr.DeviceRef == null || tuAvr.Tu == null) ? 0 : (ushort)(tuAvr.Tu.ParentDevice.Parameters.IndexOf(tuAvr.Tu) >= 0 ? tuAvr.Tu.AddressesRtu[0] : 0));
            // The type's position in TypeList becomes the command, or 0 if the type is not in the
            // list.
            TU_avr.command = (byte)(tuAvr.TypeList.IndexOf(tuAvr.Type) < 0 ? 0 : tuAvr.TypeList.IndexOf(tuAvr.Type));
            var ind = tuAvr.StateList.IndexOf(tuAvr.State);
            // For command 0 the state position is stored as it is. Otherwise state 0 becomes Dsc 1
            // and any other state becomes Dsc 2, and a missing state also gives 1. For example,
            // state 1 is stored as 2, and ModelToVModelAvrTu maps 2 back to state 1.
            if (TU_avr.command == 0)
            {
                TU_avr.Dsc = (byte)(ind < 0 ? 0 : ind);
            }
            else
            {
                TU_avr.Dsc = (byte)(ind < 0 ? 1 : ind == 0 ? 1 : 2);
            }
            // The time's position in TimeList is stored, or 0 when the time is not in the list.
            TU_avr.Qu = (byte)(tuAvr.TimeList.IndexOf(tuAvr.Time) < 0 ? 0 : tuAvr.TimeList.IndexOf(tuAvr.Time));
            TU_avr.timeout = tuAvr.Timeout;
        }

        public virtual void VModelToModelAvr()
        {
            // With no AVR settings the existing AVR_adj is left as it was. Otherwise it is rebuilt
            // from scratch.
            if (_viewModel.AvrSettings != null)
            {
                _model.AVR_adj = new TAVR();
                _model.AVR_adj.TC_svn = new AvrTcSettings();
                _model.AVR_adj.TC_shvn_a = new AvrTcSettings();
                _model.AVR_adj.TC_shvn_b = new AvrTcSettings();
                _model.AVR_adj.TC_avr_not_ready = new AvrTcSettings();
                _model.AVR_adj.TC_oc = new AvrTcSettings();
                _model.AVR_adj.TU_svn_otkl = new AvrTuSettings();
                _model.AVR_adj.TU_shvn_a_vkl = new AvrTuSettings();
                _model.AVR_adj.TU_shvn_b_vkl = new AvrTuSettings();
                _model.AVR_adj.TU_oc_vkl = new AvrTuSettings();
                _model.AVR_adj.TU_oc_otkl = new AvrTuSettings();

                // Reads ListTsAvr and ListTuAvr by positions 0 to 4. Both lists must hold at least
                // five entries, in the order ModelToVModelAvr adds them.
                VModelToModelAvrTs(_model.AVR_adj.TC_svn, _viewModel.AvrSettings.ListTsAvr[0]);
                VModelToModelAvrTs(_model.AVR_adj.TC_shvn_a, _viewModel.AvrSettings.ListTsAvr[1]);
                VModelToModelAvrTs(_model.AVR_adj.TC_shvn_b, _viewModel.AvrSettings.ListTsAvr[2]);
                VModelToModelAvrTs(_model.AVR_adj.TC_avr_not_ready, _viewModel.AvrSettings.ListTsAvr[3]);
                VModelToModelAvrTs(_model.AVR_adj.TC_oc, _viewModel.AvrSettings.ListTsAvr[4]);

                VModelToModelAvrTu(_model.AVR_adj.TU_svn_otkl, _viewModel.AvrSettings.ListTuAvr[0]);
                VModelToModelAvrTu(_model.AVR_adj.TU_shvn_a_vkl, _viewModel.AvrSettings.ListTuAvr[1]);
                VModelToModelAvrTu(_model.AVR_adj.TU_shvn_b_vkl, _viewModel.AvrSettings.ListTuAvr[2]);
                VModelToModelAvrTu(_model.AVR_adj.TU_oc_vkl, _viewModel.AvrSettings.ListTuAvr[3]);
                VModelToModelAvrTu(_model.AVR_adj.TU_oc_otkl, _viewModel.AvrSettings.ListTuAvr[4]);

                // Always sixteen mask bytes, filled by view channel position: entry ien takes
                // Channels[ien].EnableAvr, and channels past the list get 0.
                _model.AVR_adj.mask = new List<byte>();
                for (int ien = 0; ien < 16; ien++)
                {
                    if (ien < _viewModel.ChannelsSetting.Channels.Count)
                    {
                        _model.AVR_adj.mask.Add(Convert.ToByte(_viewModel.ChannelsSetting.Channels[ien].EnableAvr));
                    }
                    else
                    {
                        _model.AVR_adj.mask.Add(0);
                    }
                }
            }
        }

        #endregion
    }
}
