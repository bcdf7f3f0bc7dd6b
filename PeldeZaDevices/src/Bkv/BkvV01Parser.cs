/*
 * Converts BKV V01 settings in both directions between the device model and the view model,
 * working through fields kept in the base parser. Reading fills the view model section by section
 * and builds its nodes last. Writing starts from a model made by the initializer and overwrites it
 * section by section. Serial ports use one index scheme in both directions: uart_roms[0] is the
 * GPS UART, and each RS port with port number n uses uart_roms[n + 1], ports_config[n] and device
 * port n + 1.
 */
using PeldeZa.Devices.Bkv.Model;
using PeldeZa.Devices.Bkv.ViewModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using InterfaceTypeEnum = PeldeZa.Devices.Bkv.ViewModel.InterfaceTypeEnum;

namespace PeldeZa.Devices.Bkv
{
	public class BkvV01Parser : BkvV00Parser
	{
		public override BkvViewModel Parse(BkvModel model)
		{
			// Sets the base reCreate flag before parsing into a freshly built view model of the
			// model's version; the two-argument overload does not touch the flag.
			reCreate = true;
			return Parse(new BkvViewModel(model.deviceInfo.version), model);
		}
		public override BkvViewModel Parse(BkvViewModel viewModel, BkvModel model)
		{
			_model = model;
			_viewModel = viewModel;

			ModelToVModelInfo();
			ModelToVModelCommon();
			ModelToVModelNetWork();
			ModelToVModelPortUarts();
			ModelToVModelIec104();
			ModelToVModelChannels();
			ModelToVModelClients();

			// Nodes are built only after every section has been filled, so they reflect the whole
			// parsed state.
			_viewModel.CreateNodes();

			return _viewModel;
		}

		public override BkvModel Parse(BkvViewModel viewModel, BkvInitializer initializer)
		{
			_viewModel = viewModel;
			// The model is a fresh initializer result that the steps below overwrite; service info
			// and device information are set before any section is written.
			_model = initializer.Init();
			SaveServiceInfo(_model);
			_model.deviceInformation = _viewModel.devInfo;

			VModelToModelVersion();

			VModelToModelMyIP();

			VModelToModelGlobalEnableDisable();
			VModelToModelPassword();
			VModelToModelInfoString();
			VModelToModelNetBios();

			VModelToModelIrig();

			VModelToModelIec104();

			VModelToModelTimeZone();
			VModelToModelTimeNtp();
			VModelToModelEphemeralPort();

			VModelToModelPortUarts();
			VModelToModelChannels();

			return _model;
		}

		public override void ModelToVModelPortUarts()
		{
			// The view model's port list is replaced on each read, not merged.
			_viewModel.UartPorts = new ObservableCollection<PortUart>();
			Uart gpsUart = new Uart();
			// Entry 0 of uart_roms always feeds the GPS UART, and that UART is always shown.
			ModelToVModelUarts(gpsUart, _model.uart_roms[0]);
			_viewModel.Common.GpsUart = gpsUart;
			_viewModel.Common.GpsUartVisibility = Visibility.Visible;

			// Ports are listed as RS-232-1, RS-232-2, RS-485-1, while their port numbers are 0, 2
			// and 1. For example, RS-485-1 reads uart_roms[2], ports_config[1] and devices of port
			// 2.
			var port = new PortUart(_viewModel);
			port.Interface = InterfaceTypeEnum.RS232_1;
			port.Name = string.Format("RS-232-1");
			ModelToVModelUarts(port.Uart, _model.uart_roms[GetPortNumber(port.Interface) + 1]);
			ModelToVModelSynch(port.Synch, _model.ports_config[GetPortNumber(port.Interface)]);
			ModelToVModelDevices(port, GetPortNumber(port.Interface) + 1);
			_viewModel.UartPorts.Add(port);

			port = new PortUart(_viewModel);
			port.Interface = InterfaceTypeEnum.RS232_2;
			port.Name = string.Format("RS-232-2");
			ModelToVModelUarts(port.Uart, _model.uart_roms[GetPortNumber(port.Interface) + 1]);
			ModelToVModelSynch(port.Synch, _model.ports_config[GetPortNumber(port.Interface)]);
			ModelToVModelDevices(port, GetPortNumber(port.Interface) + 1);
			_viewModel.UartPorts.Add(port);

			port = new PortUart(_viewModel);
			port.Interface = InterfaceTypeEnum.RS485_1;
			port.Name = string.Format("RS-485-1");
			ModelToVModelUarts(port.Uart, _model.uart_roms[GetPortNumber(port.Interface) + 1]);
			ModelToVModelSynch(port.Synch, _model.ports_config[GetPortNumber(port.Interface)]);
			ModelToVModelDevices(port, GetPortNumber(port.Interface) + 1);
			_viewModel.UartPorts.Add(port);
		}
		public virtual void ModelToVModelSynch_NmeaOptions(ViewModel.SynchUart synch, TPORT_config port_config)
		{
			synch.NmeaOptions = new ViewModel.NmeaOptions(_viewModel);
			synch.NmeaOptions.Interval = port_config.interval_send_NMEA;
			synch.NmeaOptions.RMC = port_config.NMEA_option.RMC;
			synch.NmeaOptions.ZDA = port_config.NMEA_option.ZDA;
			// The boolean flag becomes 1 or 0 here; writing turns any non-zero value back into
			// true.
			synch.NmeaOptions.TimeVer = Convert.ToByte(port_config.NMEA_option.time_ver0);
		}
		public virtual void ModelToVModelSynch(ViewModel.SynchUart synch, TPORT_config port_config)
		{
			synch.SynchSupport = true;

			synch.SynchNmeaVisibility = Visibility.Visible;
			synch.SynchNmea = port_config.option.Send_NMEA_on_port;
			ModelToVModelSynch_NmeaOptions(synch, port_config);

			// When NMEA sending is on, the FT3 flag from the model is not read, and SynchFT3 keeps
			// whatever value the SynchUart already holds.
			if (!synch.SynchNmea)
			{
				synch.SynchFT3 = port_config.option.Send_FT3_synh_on_port;
			}

			synch.SynhIec101Broadcast = port_config.option.Send_101_broadcast_synh_on_port;
			synch.Iec101Options = new Iec101BroadcastOptions();
			synch.Iec101Options.Interval = port_config.interval_send_broadcast_synh101;
			// The raw byte from the model is cast directly to the block data structure enum.
			synch.Iec101Options.BlockDataStructure = (PeldeZa.Encs.Common.BlockDataStructure)port_config.option.broadcast_232_on_port;
		}

		public override void VModelToModelGlobalEnableDisable()
		{
			_model.GlobalEnableDisable = new TGlobalEnableDisable();

			VModelToModelGlobalEnableDisableCommon();
			VModelToModelGlobalEnableDisableNetwork();
		}

		public override void VModelToModelPortUarts()
		{
			// All three lists are rebuilt from scratch; heading_devices starts empty and is filled
			// by the per-port device step.
			_model.uart_roms = new List<TXR16L788_config>();
			_model.ports_config = new List<TPORT_config>();
			_model.heading_devices = new List<Theading_device>();

			var uart_rom = new TXR16L788_config();
			var port = _viewModel.Common.GpsUart;
			VModelToModelPortUart(uart_rom, port);
			_model.uart_roms.Add(uart_rom);

			// Loop index i is the port number: 0 maps to RS-232-1, 1 to RS-485-1 and 2 to
			// RS-232-2. The lists are therefore written in the same order the read side indexes
			// them, which gives four uart_roms and three ports_config entries.
			for (int i = 0; i < 3; i++)
			{
				uart_rom = new TXR16L788_config();
				TPORT_config port_config = new TPORT_config();

				var syncPort = new SynchUart();
				List<PortUart> source = new List<PortUart>();

				if (i == GetPortNumber(InterfaceTypeEnum.RS232_1))
				{
					source = _viewModel.UartPorts.Where(u => u.Interface == InterfaceTypeEnum.RS232_1).ToList();
				}
				else if (i == GetPortNumber(InterfaceTypeEnum.RS485_1))
				{
					source = _viewModel.UartPorts.Where(u => u.Interface == InterfaceTypeEnum.RS485_1).ToList();
				}
				else if (i == GetPortNumber(InterfaceTypeEnum.RS232_2))
				{
					source = _viewModel.UartPorts.Where(u => u.Interface == InterfaceTypeEnum.RS232_2).ToList();
				}
				// Only the first view-model port with that interface is used. If the interface is
				// absent, defaults are written and no devices are added for that port.
				if (source.Count > 0)
				{
					VModelToModelPortUart(uart_rom, source.First().Uart);
					VModelToModelSynch(port_config, source.First().Synch);
					VModelToModelDevices(i);
				}
				else
				{
					VModelToModelPortUartDefault(uart_rom);
					VModelToModelSynchDefault(port_config);
				}

				_model.uart_roms.Add(uart_rom);
				_model.ports_config.Add(port_config);
			}
		}
		public virtual void VModelToModelSynch_NmeaOption(TPORT_config port, ViewModel.SynchUart synch)
		{
			port.NMEA_option = new TPORT_config_NMEA_option();
			port.NMEA_option.RMC = synch.NmeaOptions.RMC;
			port.NMEA_option.ZDA = synch.NmeaOptions.ZDA;
			port.NMEA_option.time_ver0 = Convert.ToBoolean(synch.NmeaOptions.TimeVer);
		}
		public virtual void VModelToModelSynch(TPORT_config port, ViewModel.SynchUart synch)
		{
			port.option = new TPORT_config_option();
			port.option.Send_NMEA_on_port = synch.SynchNmea;
			// The NMEA interval and the FT3 flag are written whether or not NMEA sending is on.
			port.interval_send_NMEA = synch.NmeaOptions.Interval;
			VModelToModelSynch_NmeaOption(port, synch);

			port.option.Send_FT3_synh_on_port = synch.SynchFT3;
			port.option.Send_101_broadcast_synh_on_port = synch.SynhIec101Broadcast;
			port.interval_send_broadcast_synh101 = synch.Iec101Options.Interval;
			port.option.broadcast_232_on_port = (byte)synch.Iec101Options.BlockDataStructure;
		}
		/// <summary>
		/// Unlike VModelToModelSynch, this writes into the option and NMEA_option objects the port
		/// config already holds instead of creating new ones. Defaults are: NMEA off at interval 1
		/// with RMC only, and both FT3 and IEC 101 broadcast sync on with interval 10.
		/// </summary>
		public virtual void VModelToModelSynchDefault(TPORT_config port)
		{
			port.option.Send_NMEA_on_port = false;
			port.interval_send_NMEA = 1;
			port.NMEA_option.RMC = true;
			port.NMEA_option.ZDA = false;
			port.NMEA_option.time_ver0 = false;

			port.option.Send_FT3_synh_on_port = true;
			port.option.Send_101_broadcast_synh_on_port = true;
			port.interval_send_broadcast_synh101 = 10;
			port.option.broadcast_232_on_port = 0;
		}

		public override void VModelToModelDevices(int port)
		{
			VModelToModelPortDevices(port);
		}
		public override byte ConvertVModelToModelDevicePort(int port)
		{
			// Device ports are stored one above the port number, matching the n + 1 used when
			// reading devices; for example, port 2 is stored as 3.
			return (byte)(port + 1);
		}
		public override int GetPortNumber(InterfaceTypeEnum type)
		{
			switch (type)
			{
				case InterfaceTypeEnum.RS232_1:
					return 0;
				case InterfaceTypeEnum.RS485_1:
					return 1;
				case InterfaceTypeEnum.RS232_2:
					return 2;
				default:
					// Any other interface falls back to port 0, the same number as RS-232-1.
					return 0;
			}
		}

		public override InterfaceTypeEnum GetPortInterface(int port)
		{
			switch (port)
			{
				case 0:
					return InterfaceTypeEnum.RS232_1;
				case 1:
					return InterfaceTypeEnum.RS485_1;
				case 2:
					return InterfaceTypeEnum.RS232_2;
				default:
					// Any other port number falls back to RS-232-1, mirroring GetPortNumber.
					return InterfaceTypeEnum.RS232_1;
			}
		}
	}
}
