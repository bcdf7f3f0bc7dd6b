/*
 * Converts an ENCS device configuration between its data model and its view model, and extends the
 * V31 parser with its own top-level conversion order and its own handling of common settings, UART
 * ports, virtual TCP ports and sync holdover timers. Model-to-view work runs on the _model and
 * _viewModel fields, and the reCreate flag decides whether view-model sections are rebuilt or
 * updated in place. UART ports must be converted before virtual ports, because each virtual port
 * looks up its async port from the list the UART step builds. View-to-model work rebuilds several
 * model lists at fixed lengths.
 */
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    public class Encs3mV3V32Parser : Encs3mV3V31Parser
    {
        /// <summary>
        /// Steps run in sequence against _viewModel; only the AVR and IEC 61850 steps receive the
        /// viewModel argument. ModelToVModelUarts comes before ModelToVModelVirtualPorts because
        /// the latter reads AsyncPorts.ListAsyncPorts.
        /// </summary>
        public override void ModelToVModel(Encs3mV2ViewModel viewModel)
        {
            ModelToVModelInfo();
            ModelToVModelGroups();
            ModelToVModelCommon();
            ModelToVModelNetWork();
            ModelToVModelUarts();
            ModelToVModelVirtualPorts();
            ModelToVModelUdp();
            ModelToVModelUdpSnmpPorts();
            ModelToVModelNtp();
            ModelToVModelIec104();
            ModelToVModelChannels();
            ModelToVModelClients();
            ModelToVModelDevices();
            ModelToVModelDeviceParameters();

            ModelToVModelAvr(viewModel);
            this.ModelToVModelIec61850(viewModel);
        }

        /// <summary>
        /// Each step writes its section of _model from _viewModel; the UART, virtual-port and
        /// sync-timer steps replace their model lists with new ones, so earlier contents of those
        /// lists are discarded.
        /// </summary>
        public override void VModelToModel(Encs3mV2ViewModel viewModel)
        {
            VModelToModelVersion();

            VModelToModelMyIP();

            VModelToModelGlobalEnableDisable();
            VModelToModelPassword();
            VModelToModelInfoString();
            VModelToModelEthernetDefine();
            VModelToModelRouting();
            VModelToModelNat();
            VModelToModelPtp();
            VModelToModelRstp();
            VModelToModelIec104();
            VModelToModelTuWaitRingModem();
            VModelToModelEphemeralPort();

            VModelToModelChannels();

            VModelToModelUarts();
            VModelToModelVirtualPorts();
            VModelToModelUdp();
            VModelToModelUdpSnmpPorts();
            VModelToModelUdpSnmp();

            VModelToModelTimersToSynhOk();
            VModelToModelCommonAskTime();
            VModelToModelDevices();
            VModelToModelGroupTsOprosa();

            VModelToModelNtp();
            VModelToModelParameters();
            VModelToModelGroups();

            VModelToModelAvr();
            VModelToModelCoeff();
            VModelToModelIec61850();
        }

        public override void ModelToVModelCommon()
        {
            // With reCreate set, a new Common replaces the old one; otherwise the existing object
            // keeps any property not assigned below.
            if (reCreate)
            {
                _viewModel.Common = new ViewModel.Common(_viewModel);
            }
            _viewModel.Common.Info = _model.info_string;
            _viewModel.Common.Password = _model.password;
            // The numeric select_GPS_104 value is cast straight to TimeSourceEnum, so the two must
            // share numbering.
            _viewModel.Common.TimeSource = (TimeSourceEnum)_model.EnableDisable.select_GPS_104;
            _viewModel.Common.CommonAskTime = _model.common_ask_time;
            // Index 0 holds the IEC 101 holdover and index 1 the SNTP holdover; a null or short
            // list compares false, so that holdover keeps its current view-model value.
            if (_model.timers_to_synh_ok?.Count > 0 )
                _viewModel.Common.HoldoverDurationIec101 = _model.timers_to_synh_ok[0];
            if (_model.timers_to_synh_ok?.Count > 1)
                _viewModel.Common.HoldoverDurationSntp = _model.timers_to_synh_ok[1];

            ModelToVModelCommonReserving();
        }

        public override void ModelToVModelUarts()
        {
            if (reCreate)
            {
                _viewModel.AsyncPorts = new AsyncPorts(_viewModel);
            }
            // The list is cleared even when not recreated, so ports are rebuilt from uart_roms
            // each time.
            _viewModel.AsyncPorts.ListAsyncPorts.Clear();

            for (int i = 0; i < _model.uart_roms.Count; i++)
            {
                PeldeZa.Devices.Encs.Encs3mV2.Model.TXR16L788_config uart = this._model.uart_roms[i];
                PeldeZa.Devices.Encs.Encs3mV2.ViewModel.AsyncPort asyncPort = new AsyncPort(this._viewModel);
                //порты 485 инициализируем свойства
                if (i < 8)
                {
                    // Indices 0 to 7 are RS-485 ports and get the RS-485 baud list plus visible
                    // delay and RX trigger fields.
                    VModelUartInitBaudrate(asyncPort);
                    asyncPort.RS485delayVisibly = Visibility.Visible;
                    asyncPort.RxTRGVisibly = Visibility.Visible;
                    asyncPort.IsRs485 = true;
                }
                else
                {
                    // Indices 8 and 9 are RS-232 and index 10 onward are virtual; for example 16
                    // entries give 8 RS-485, 2 RS-232 and 6 virtual ports.
                    VModelUartInitBaudrateOther(asyncPort);

                    //порты 232 
                    if (i < 10)
                    {
                        asyncPort.IsRs232 = true;
                    }
                    else
                    {
                        asyncPort.IsVirtual = true; // эти порты работают в режиме виртуального
                    }
                }
                // Settings and names are applied after the port type flags are set.
                ModelToVModelUart(asyncPort, uart);
                ModelToVModelUartName(asyncPort, i);

                _viewModel.AsyncPorts.ListAsyncPorts.Add(asyncPort);
            }
        }

        public virtual void ModelToVModelVirtualPort(VirtualPort virtualPort, TVirtual_Uart_IP uart)
        {
            virtualPort.Enable = Convert.ToBoolean(uart.enable_uart);
            // Select_port is matched against EthPortList Index; with no match the first entry is
            // used, or null if the list is empty.
            virtualPort.EthPort = virtualPort.EthPortList.Where(x => x.Index == uart.Select_port).FirstOrDefault();
            if (virtualPort.EthPort == null)
            {
                virtualPort.EthPort = virtualPort.EthPortList.FirstOrDefault();
            }
            virtualPort.SocketState = (SocketStateEnum)uart.active_socket;
            // A new IpAddress2 filled from the model's IPstring is used, so the view model does
            // not hold the model's IpAddress2 instance.
            virtualPort.IP = new IpAddress2();
            virtualPort.IP.IPstring = uart.IP.IPstring;
            virtualPort.Port = uart.tcp_port;
            virtualPort.KeepAlive = Convert.ToBoolean(uart.enable_keep_alive);
            virtualPort.KeepAliveInterval = uart.keep_alive_timeout;
            virtualPort.DisableFastIP = Convert.ToBoolean(uart.disableFastIP);
            virtualPort.TimeBetweenFrame = uart.time_between_rx_tcp_frame;
        }

        public virtual void ModelToVModelVirtualPorts()
        {
            if (reCreate)
            {
                _viewModel.VirtualPorts = new VirtualPorts(_viewModel);
            }
            _viewModel.VirtualPorts.ListVirtualPorts.Clear();
            for (int i = 0; i < _model.Virtual_Uart_IP.Count; i++)
            {
                PeldeZa.Devices.Encs.Encs3mV2.Model.TVirtual_Uart_IP virtualPort = this._model.Virtual_Uart_IP[i];
                // Virtual port i is first paired with async port i + 10, or null when the async
                // list is shorter.
                PeldeZa.Devices.Encs.Encs3mV2.ViewModel.VirtualPort virtualPortViewModel = new VirtualPort(this._viewModel, 
                    _viewModel.AsyncPorts.ListAsyncPorts.ElementAtOrDefault(i + 10));
                // The i-th async port flagged IsVirtual then takes over the pairing and is renamed
                // to match, so with i = 0 both lists show "TCP <Port>-1".
                var TcpPorts = _viewModel.AsyncPorts.ListAsyncPorts.Where(x => x.IsVirtual == true).ToList();
                
                if (i < TcpPorts.Count)
                {
                    virtualPortViewModel.asyncPort = TcpPorts[i];
                    virtualPortViewModel.asyncPort.Name = $"TCP {Properties.Localization.Port}-{i + 1}";
                }
                ModelToVModelVirtualPort(virtualPortViewModel, virtualPort);

                virtualPortViewModel.Name = $"TCP {Properties.Localization.Port}-{i + 1}";
                
                _viewModel.VirtualPorts.ListVirtualPorts.Add(virtualPortViewModel);
            }
        }

        public override void VModelToModelUarts()
        {
            _model.uart_roms = new List<PeldeZa.Devices.Encs.Encs3mV2.Model.TXR16L788_config>();
            // The port count comes from the settings version; only indices present in the view
            // model are written, so the list stays contiguous from 0 and may be shorter than that
            // count.
            for (int i = 0; i <  Encs3mV3Constants.uart_number(_viewModel.SettingsVersion); i++)
            {
                if (i < _viewModel.AsyncPorts.ListAsyncPorts.Count)
                {
                    _model.uart_roms.Add(new PeldeZa.Devices.Encs.Encs3mV2.Model.TXR16L788_config());
                    VModelToModelUart(this._model.uart_roms[i], this._viewModel.AsyncPorts.ListAsyncPorts[i]);
                }
            }
        }

        public virtual void VModelToModelVirtualUart(TVirtual_Uart_IP uart, VirtualPort virtualPort)
        {
            uart.enable_uart = Convert.ToByte(virtualPort.Enable);
            // The model stores one byte per field, so the Ethernet port index, socket state and
            // frame gap are cast to byte.
            uart.Select_port = (byte)virtualPort.EthPort.Index;
            uart.active_socket = (byte)virtualPort.SocketState;
            uart.IP = new IpAddress2();
            uart.IP.IPstring = virtualPort.IP.IPstring;
            uart.tcp_port = virtualPort.Port;
            uart.enable_keep_alive = Convert.ToByte(virtualPort.KeepAlive);
            uart.keep_alive_timeout = virtualPort.KeepAliveInterval;
            uart.disableFastIP = Convert.ToByte(virtualPort.DisableFastIP);
            uart.time_between_rx_tcp_frame = (byte)virtualPort.TimeBetweenFrame;
        }

        public virtual void VModelToModelVirtualPorts()
        {
            _model.Virtual_Uart_IP = new List<TVirtual_Uart_IP>();
            // Exactly six entries are always written; those beyond the view model's virtual ports
            // stay as default TVirtual_Uart_IP objects.
            for (int i = 0; i < 6; i++)
            {
                _model.Virtual_Uart_IP.Add(new TVirtual_Uart_IP());
                if (i < _viewModel.VirtualPorts.ListVirtualPorts.Count)
                {
                    VModelToModelVirtualUart(this._model.Virtual_Uart_IP[i], _viewModel.VirtualPorts.ListVirtualPorts[i]);
                }
            }
        }
        public  virtual void VModelToModelTimersToSynhOk()
        {
            // Four entries are written: the IEC 101 and SNTP holdovers, then two zeros;
            // ModelToVModelCommon reads back only the first two.
            _model.timers_to_synh_ok = new List<uint>();
            _model.timers_to_synh_ok.Add(_viewModel.Common.HoldoverDurationIec101);
            _model.timers_to_synh_ok.Add(_viewModel.Common.HoldoverDurationSntp);
            _model.timers_to_synh_ok.Add(0);
            _model.timers_to_synh_ok.Add(0);
        }
    }
}
