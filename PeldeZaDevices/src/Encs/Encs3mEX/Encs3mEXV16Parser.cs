/*
 * Overrides the inherited parser's mapping between the stored device configuration (_model) and
 * the editor view model (_viewModel), in both directions. ModelToVModel fills the view section by
 * section from the stored data, and VModelToModel rebuilds the stored data from the view. Serial
 * ports are read before virtual TCP ports because the virtual ports bind to async port entries
 * created in the UART step. The reCreate flag decides whether view sections are replaced with new
 * objects or refilled in place. Holdover timers and virtual UARTs are written back as four-entry
 * lists.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using PeldeZa.Devices.Encs.Encs3mEX.Model;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;
using System.IO;
using File = System.IO.File;
using PeldeZa;
using System.Xml.Serialization;
using Path = System.IO.Path;
using TVirtual_Uart_IP = PeldeZa.Devices.Encs.Encs3mV2.Model.TVirtual_Uart_IP;

namespace PeldeZa.Devices.Encs.Encs3mEX
{
    public class Encs3mEXV16Parser : Encs3mEXV15Parser
    {
        public override void ModelToVModel(Encs3mEXViewModel viewModel)
        {
            ModelToVModelInfo();
            ModelToVModelGroups();
            ModelToVModelCommon();
            ModelToVModelNetWork();
            // Must run before ModelToVModelVirtualPorts, which looks up ListAsyncPorts entries and
            // renames the ones this step flags as virtual.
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
            // Only the last two steps take the view model as an argument; the others work on the
            // _viewModel field.
            ModelToVModelAvr(viewModel);
            ModelToVModelIec61850(viewModel);
        }
        public override void VModelToModel(Encs3mEXViewModel viewModel)
        {
            // Each step writes its own part of _model from _viewModel. The UART, virtual port and
            // timer steps shown here replace their model lists outright, so stored entries that
            // the view does not supply are lost rather than kept.
            VModelToModelVersion();
            VModelToModelMyIP();
            VModelToModelGlobalEnableDisable();
            VModelToModelPassword();
            VModelToModelInfoString();
            VModelToModelEthernetDefine();
            VModelToModelRouting();
            VModelToModelNat();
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
            // With reCreate set, a fresh Common replaces the old one; otherwise the existing
            // object is updated and must already exist.
            if (reCreate)
            {
                _viewModel.Common = new ViewModel.Common(_viewModel);
            }
            _viewModel.Common.Info = _model.info_string;
            _viewModel.Common.Password = _model.password;
            _viewModel.Common.TimeSource = (TimeSourceEnum)_model.EnableDisable.select_GPS_104;
            _viewModel.Common.CommonAskTime = _model.common_ask_time;
            // The null-conditional makes a missing list compare false, which leaves the holdover
            // values untouched. Index 0 is the IEC 101 holdover and index 1 the SNTP one: a list
            // of 4 sets both, and a list of 1 sets only IEC 101.
            if(_model.timers_to_synh_ok?.Count > 0)
            {
                _viewModel.Common.HoldoverDurationIec101 = _model.timers_to_synh_ok[0];
            }
            if (_model.timers_to_synh_ok?.Count > 1)
            {
                _viewModel.Common.HoldoverDurationSntp = _model.timers_to_synh_ok[1];
            }
            ModelToVModelCommonReserving();
        }
        public override void ModelToVModelUarts()
        {
            if (reCreate)
            {
                _viewModel.AsyncPorts = new AsyncPorts(_viewModel);

            }
            // The list is rebuilt from scratch even when the section is not recreated, with one
            // entry per supported UART.
            _viewModel.AsyncPorts.ListAsyncPorts.Clear();
            foreach (var port in Encs3mEXFeatures.GetSupportUart(_viewModel))
            {
                // port.Index is 1-based, so port 1 reads uart_roms[0]; uart_roms must hold at
                // least as many entries as the highest supported index.
                var uart = _model.uart_roms[port.Index - 1];
                var viewAsPort = new AsyncPort(_viewModel, port);
                // Sequence positions 0–7 are treated as RS-485 ports: they get the RS-485 baud
                // list and show the delay and RX trigger fields. Later positions get the other
                // baud list.
                var isRS485 = port.SeqIndex < 8;
                if (isRS485)
                {
                    VModelUartInitBaudrate(viewAsPort);
                    viewAsPort.RS485delayVisibly = Visibility.Visible;
                    viewAsPort.RxTRGVisibly = Visibility.Visible;
                }
                else
                {
                    VModelUartInitBaudrateOther(viewAsPort);
                }
                ModelToVModelUart(viewAsPort, uart);
                // Positions below 10 are named COM-n from their 1-based index, so SeqIndex 9 is
                // not RS-485 but still gets a COM name. From position 10 on, the port is flagged
                // virtual and left unnamed here; ModelToVModelVirtualPorts names it.
                if (port.SeqIndex < 10)
                {
                    viewAsPort.Name = string.Format("COM-{0}", port.Index);
                }
                else
                {
                    viewAsPort.IsVirtual = true;
                }
                _viewModel.AsyncPorts.ListAsyncPorts.Add(viewAsPort);
            }
        }
        public virtual void ModelToVModelVirtualPort(VirtualPort virtualPort, TVirtual_Uart_IP uart)
        {
            virtualPort.Enable = Convert.ToBoolean(uart.enable_uart);
            // Picks the Ethernet port whose Index equals the stored Select_port. An unknown value
            // falls back to the first list entry, which is null only when the list is empty.
            virtualPort.EthPort = virtualPort.EthPortList.Where(x => x.Index == uart.Select_port).FirstOrDefault();
            if(virtualPort.EthPort == null)
            {
                virtualPort.EthPort = virtualPort.EthPortList.FirstOrDefault();
            }
            virtualPort.SocketState = (SocketStateEnum)uart.active_socket;
            // A new IpAddress2 is created, so the view does not share the model's address object.
            virtualPort.IP = new IpAddress2();
            virtualPort.IP.IPstring = uart.IP.IPstring;
            virtualPort.Port = uart.tcp_port;
            virtualPort.KeepAlive = Convert.ToBoolean(uart.enable_keep_alive);
            virtualPort.KeepAliveInterval = uart.keep_alive_timeout;
            virtualPort.DisableFastIP = Convert.ToBoolean(uart.disableFastIP);
            virtualPort.TimeBetweenFrame = uart.time_between_rx_tcp_frame;
        }
        /// <summary>
        /// The i-th stored virtual UART binds to ListAsyncPorts[i + 10], or to none when the list is
        /// shorter.
        /// </summary>
        public virtual void ModelToVModelVirtualPorts()
        {
            if (reCreate)
            {
                _viewModel.VirtualPorts = new VirtualPorts(_viewModel);
            }
            _viewModel.VirtualPorts.ListVirtualPorts.Clear();

            for (int i = 0; i < _model.Virtual_Uart_IP.Count; i++)
            {
                var modelUart = _model.Virtual_Uart_IP[i];
                // ElementAtOrDefault yields null when there are fewer than i + 11 async ports.
                var virtualPort = new VirtualPort(_viewModel,_viewModel.AsyncPorts.ListAsyncPorts.ElementAtOrDefault(i + 10));
                // If at least i + 1 async ports are flagged virtual, the i-th of them replaces
                // that binding. It also takes the same TCP Port-n name as the virtual port, so
                // both lists show matching labels.
                var virtualList = _viewModel.AsyncPorts.ListAsyncPorts.Where(x => x.IsVirtual).ToList();
                if (i<virtualList.Count)
                {
                    virtualPort.asyncPort = virtualList[i];
                    virtualPort.asyncPort.Name = $"TCP {Properties.Localization.Port}-{i + 1}";
                }
                ModelToVModelVirtualPort(virtualPort, modelUart);
                virtualPort.Name = $"TCP {Properties.Localization.Port}-{i + 1}";
                _viewModel.VirtualPorts.ListVirtualPorts.Add(virtualPort);
            }
        }
        public override void VModelToModelUarts()
        {
            // The list is rebuilt in ascending index order. Each Add followed by indexing at
            // item.Index - 1 only lands on the new entry when the supported indices run 1, 2, 3, …
            // without gaps.
            _model.uart_roms = new List<TXR16L788_config>();
            var lst = Encs3mEXFeatures.GetSupportUart(_viewModel).OrderBy(x => x.Index).ToList();
            foreach (var item in lst)
            {
                _model.uart_roms.Add(new TXR16L788_config());
                var uart = _model.uart_roms[item.Index - 1];
                // When no view port matches, the slot keeps a default-constructed config.
                var viewUart = _viewModel.AsyncPorts.ListAsyncPorts.Where(x => x.Index == item.Index - 1).FirstOrDefault();
                if(viewUart is not null)
                {
                    VModelToModelUart(uart, viewUart);
                }
            }
            
        }
        public virtual void VModelToModelVirtualUart(TVirtual_Uart_IP uart, VirtualPort virtualPort)
        {
            uart.enable_uart = Convert.ToByte(virtualPort.Enable);
            // With no Ethernet port selected, Select_port keeps the value the passed-in object
            // already holds. Called from VModelToModelVirtualPorts, that is a fresh default.
            if (virtualPort.EthPort != null)
            {
                uart.Select_port = (byte)virtualPort.EthPort.Index;
            }
            uart.active_socket = (byte)virtualPort.SocketState;
            uart.IP = new IpAddress2();
            uart.IP.IPstring = virtualPort.IP.IPstring;
            uart.tcp_port = virtualPort.Port;
            uart.enable_keep_alive = Convert.ToByte(virtualPort.KeepAlive);
            uart.keep_alive_timeout = virtualPort.KeepAliveInterval;
            uart.disableFastIP = Convert.ToByte(virtualPort.DisableFastIP);
            // The frame gap is narrowed to a byte, so only values up to 255 are stored as entered.
            uart.time_between_rx_tcp_frame = (byte)virtualPort.TimeBetweenFrame;
        }
        public virtual void VModelToModelVirtualPorts()
        {
            _model.Virtual_Uart_IP = new List<TVirtual_Uart_IP>();
            // Exactly four entries are written. View ports beyond the fourth are dropped, and
            // missing ones leave default entries: two view ports fill slots 0 and 1 and leave
            // slots 2 and 3 at defaults.
            for (int i = 0; i < 4; i++)
            {
                _model.Virtual_Uart_IP.Add(new TVirtual_Uart_IP());
                if (i < _viewModel.VirtualPorts.ListVirtualPorts.Count)
                {
                    VModelToModelVirtualUart(_model.Virtual_Uart_IP[i], _viewModel.VirtualPorts.ListVirtualPorts[i]);
                }
            }
        }
        public virtual void VModelToModelTimersToSynhOk()
        {
            // Four entries are stored: the IEC 101 and SNTP holdovers at indices 0 and 1, which
            // ModelToVModelCommon reads back, then two zeros.
            _model.timers_to_synh_ok = new List<uint>();
            _model.timers_to_synh_ok.Add(_viewModel.Common.HoldoverDurationIec101);
            _model.timers_to_synh_ok.Add(_viewModel.Common.HoldoverDurationSntp);
            _model.timers_to_synh_ok.Add(0);
            _model.timers_to_synh_ok.Add(0);
        }
    }
}
