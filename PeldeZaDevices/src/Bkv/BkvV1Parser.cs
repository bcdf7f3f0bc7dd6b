/*
 * Converts version 0.1 device settings between the binary-side model and the editable view model,
 * in both directions, as a subclass of the version 0 parser. Each Parse entry point stores its
 * working objects in the shared _model and _viewModel fields and then runs the section steps in a
 * fixed order. The step methods take no arguments, so they work only after one of the Parse entry
 * points has set those fields. The serial ports use one numbering throughout: GetPortNumber puts
 * RS-232-1 in slot 0, RS-485-1 in slot 1 and RS-232-2 in slot 2. The UART list is offset by one
 * because uart_roms[0] holds the GPS UART.
 */
namespace PeldeZa.Devices.Bkv
{
    using PeldeZa.Devices.Bkv.ViewModel;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using PeldeZa.Devices.Bkv.Model;

    /// <summary>
    /// Класс, преобразующий настройки устройства в формат для редактирования в интерфейсе программы, и наоборот
    /// </summary>
    public class BkvV1Parser : BkvV0Parser
    {
        #region Методы, предназначенные для переопределения

        /// <summary>
        /// Установка модели устройства в модель представления
        /// </summary>
        /// <param name="model">Модель внешних параметров устройства</param>
        /// <returns>Модель представления устройства</returns>
        public override BkvViewModel Parse(BkvModel model)
        {
            // Sets the inherited reCreate flag before delegating. A fresh view model, built from
            // the model's device version, goes to the two-argument overload, which fills it and
            // returns it.
            reCreate = true;
            return Parse(new BkvViewModel(model.deviceInfo.version), model);
        }

        /// <summary>
        /// Установка модели устройства в модель представления
        /// </summary>
        /// <param name="viewModel">Модель представления устройства</param>
        /// <param name="model">Модель внешних параметров устройства</param>
        /// <returns>Модель представления устройства</returns>
        public override BkvViewModel Parse(BkvViewModel viewModel, BkvModel model)
        {
            // The step methods below read and write these fields instead of taking parameters, so
            // both fields must be set before any step runs.
            this._model = model;
            this._viewModel = viewModel;

            this.ModelToVModelInfo();
            this.ModelToVModelCommon();
            this.ModelToVModelNetWork();
            this.ModelToVModelPortUarts();
            this.ModelToVModelIec104();
            this.ModelToVModelChannels();
            this.ModelToVModelClients();

            // Nodes are built only after every section step has filled its data.
            this._viewModel.CreateNodes();
            return this._viewModel;
        }

        /// <summary>
        /// Установка модели представления устройства в модель внешних параметров
        /// </summary>
        /// <param name="viewModel">Модель представления устройства</param>
        /// <param name="initializer">Инициализатор модели внешних параметров устройства</param>
        /// <returns>Модель внешних параметров устройства</returns>
        public override BkvModel Parse(BkvViewModel viewModel, BkvInitializer initializer)
        {
            this._viewModel = viewModel;
            // The initializer supplies the model, so any part not written by the steps below keeps
            // the value the initializer gave it.
            this._model = initializer.Init();
            // Device information is assigned as one object from the view model rather than rebuilt
            // field by field.
            _model.deviceInformation = _viewModel.devInfo;

            this.VModelToModelVersion();
            this.VModelToModelMyIP();
            this.VModelToModelGlobalEnableDisable();
            this.VModelToModelPassword();
            this.VModelToModelInfoString();
            this.VModelToModelNetBios();
            this.VModelToModelIrig();
            this.VModelToModelIec104();
            this.VModelToModelTimeZone();
            this.VModelToModelTimeNtp();
            this.VModelToModelEphemeralPort();
            this.VModelToModelPortUarts();
            this.VModelToModelChannels();

            return this._model;
        }

        /// <summary>
        /// Установка параметров UART-портов
        /// </summary>
        public override void ModelToVModelPortUarts()
        {
            // Replaces any earlier port list, so calling this again does not duplicate ports.
            this._viewModel.UartPorts = new ObservableCollection<PortUart>();

            // uart_roms[0] always feeds the GPS UART, which is stored in the common section rather
            // than in the port list.
            Uart gps = new Uart();
            this.ModelToVModelUarts(gps, this._model.uart_roms[0]);
            this._viewModel.Common.GpsUart = gps;
            this._viewModel.Common.GpsUartVisibility = Visibility.Visible;

            PortUart rs232 = new PortUart(this._viewModel);
            rs232.Interface = InterfaceTypeEnum.RS232_1;
            rs232.Name = string.Format("RS-232-1");
            // For RS-232-1, GetPortNumber gives 0, so this reads uart_roms[1], ports_config[0] and
            // device set 1. For the three ports here, the model must hold at least four UART
            // entries and three port configs.
            this.ModelToVModelUarts(rs232.Uart, this._model.uart_roms[this.GetPortNumber(rs232.Interface) + 1]);
            this.ModelToVModelSynch(rs232.Synch, this._model.ports_config[this.GetPortNumber(rs232.Interface)]);
            this.ModelToVModelDevices(rs232, this.GetPortNumber(rs232.Interface) + 1);
            this._viewModel.UartPorts.Add(rs232);

            rs232 = new PortUart(this._viewModel);
            rs232.Interface = InterfaceTypeEnum.RS232_2;
            rs232.Name = string.Format("RS-232-2");
            // RS-232-2 maps to slot 2, so it reads uart_roms[3], ports_config[2] and device set 3.
            // It is added before RS-485-1, so the list order differs from the slot order.
            this.ModelToVModelUarts(rs232.Uart, this._model.uart_roms[this.GetPortNumber(rs232.Interface) + 1]);
            this.ModelToVModelSynch(rs232.Synch, this._model.ports_config[this.GetPortNumber(rs232.Interface)]);
            this.ModelToVModelDevices(rs232, this.GetPortNumber(rs232.Interface) + 1);
            this._viewModel.UartPorts.Add(rs232);

            rs232 = new PortUart(this._viewModel);
            rs232.Interface = InterfaceTypeEnum.RS485_1;
            rs232.Name = string.Format("RS-485-1");
            // RS-485-1 maps to slot 1, so it reads uart_roms[2], ports_config[1] and device set 2.
            this.ModelToVModelUarts(rs232.Uart, this._model.uart_roms[this.GetPortNumber(rs232.Interface) + 1]);
            this.ModelToVModelSynch(rs232.Synch, this._model.ports_config[this.GetPortNumber(rs232.Interface)]);
            this.ModelToVModelDevices(rs232, this.GetPortNumber(rs232.Interface) + 1);
            this._viewModel.UartPorts.Add(rs232);
        }

        /// <summary>
        /// Установка параметров модели представления, относящихся к синхронизации, из модели устройства 
        /// </summary>
        /// <param name="synch">Модель представления синхронизаций порта</param>
        /// <param name="port_config">Модель внешних параметров синхронизаций порта</param>
        public virtual void ModelToVModelSynch(SynchUart synch, TPORT_config port_config)
        {
            // Every V1 port is marked as supporting synchronization, and its NMEA options are made
            // visible.
            synch.SynchSupport = true;
            synch.SynchNmeaVisibility = System.Windows.Visibility.Visible;
            synch.SynchNmea = port_config.option.Send_NMEA_on_port;
            synch.NmeaOptions = new NmeaOptions();
            synch.NmeaOptions.Interval = port_config.interval_send_NMEA;
            synch.NmeaOptions.RMC = port_config.NMEA_option.RMC;
            synch.NmeaOptions.ZDA = port_config.NMEA_option.ZDA;
            // TimeVer becomes 1 when time_ver0 is set and 0 otherwise.
            synch.NmeaOptions.TimeVer = Convert.ToByte(port_config.NMEA_option.time_ver0);
            // FT3 is read only when NMEA output is off. With NMEA on, SynchFT3 keeps whatever
            // value the SynchUart already had, so the two outputs are treated as exclusive on
            // load.
            if (!synch.SynchNmea)
                synch.SynchFT3 = port_config.option.Send_FT3_synh_on_port;
            synch.SynhIec101Broadcast = port_config.option.Send_101_broadcast_synh_on_port;
            synch.Iec101Options = new Iec101BroadcastOptions();
            synch.Iec101Options.Interval = port_config.interval_send_broadcast_synh101;
            // The stored byte is cast straight to the enum, so its numeric values must match the
            // enum's members.
            synch.Iec101Options.BlockDataStructure = (Bradalia.Common.BlockDataStructure)port_config.option.broadcast_232_on_port;
        }

        /// <summary>
        /// Установка общих настроек из модели в модель представления
        /// </summary>
        public override void VModelToModelGlobalEnableDisable()
        {
            // A new flags object is created first, so the common and network helpers write into it
            // and replace whatever the initializer set.
            this._model.GlobalEnableDisable = new TGlobalEnableDisable();
            this.VModelToModelGlobalEnableDisableCommon();
            this.VModelToModelGlobalEnableDisableNetwork();
        }

        /// <summary>
        /// Перенос настроек uart-портов из модели представления в модель данных
        /// </summary>
        public override void VModelToModelPortUarts()
        {
            // All three lists are rebuilt. The result always has four UART entries (GPS plus three
            // ports) and three port configs, whether or not the view model holds every port.
            this._model.uart_roms = new List<TXR16L788_config>();
            this._model.ports_config = new List<TPORT_config>();
            this._model.heading_devices = new List<Theading_device>();

            //gps
            TXR16L788_config u = new TXR16L788_config();
            Uart gps = this._viewModel.Common.GpsUart;
            this.VModelToModelPortUart(u, gps);
            this._model.uart_roms.Add(u);

            // Slot i equals GetPortNumber of the matched interface, so uart_roms[i + 1] and
            // ports_config[i] line up with the indices ModelToVModelPortUarts reads. For example,
            // i = 1 selects RS-485-1 and lands in uart_roms[2] and ports_config[1].
            for (int i = 0; i < 3; i++)
            {
                u = new TXR16L788_config();
                TPORT_config port = new TPORT_config();

                SynchUart synch = new SynchUart();
                List<PortUart> list = new List<PortUart>();

                if (i == this.GetPortNumber(InterfaceTypeEnum.RS232_1))
                {
                    list = this._viewModel.UartPorts.Where(u1 => u1.Interface == InterfaceTypeEnum.RS232_1).ToList();
                }
                else if (i == this.GetPortNumber(InterfaceTypeEnum.RS485_1))
                {
                    list = this._viewModel.UartPorts.Where(u1 => u1.Interface == InterfaceTypeEnum.RS485_1).ToList();
                }
                else if (i == this.GetPortNumber(InterfaceTypeEnum.RS232_2))
                {
                    list = this._viewModel.UartPorts.Where(u1 => u1.Interface == InterfaceTypeEnum.RS232_2).ToList();

                }
                // If several view ports share an interface, only the first is used. Device
                // settings are written only for ports present in the view model.
                if (list.Count > 0)
                {
                    this.VModelToModelPortUart(u, list.First().Uart);
                    this.VModelToModelSynch(port, list.First().Synch);
                    this.VModelToModelDevices(i);
                }
                else
                {
                    // A missing port still gets an entry with default UART and synchronization
                    // values, so later list positions stay fixed.
                    this.VModelToModelPortUartDefault(u);
                    this.VModelToModelSynchDefault(port);
                }
                this._model.uart_roms.Add(u);
                this._model.ports_config.Add(port);
            }
        }

        /// <summary>
        /// Установка параметров модели данных из модели представления, относящихся к синхронизации
        /// </summary>
        /// <param name="port">Модель данных синхронизаций порта</param>
        /// <param name="synch">Модель представления синхронизаций порта</param>
        public virtual void VModelToModelSynch(TPORT_config port, SynchUart synch)
        {
            // This path creates new option objects, while the default path writes into the ones
            // already on the config.
            port.option = new TPORT_config_option();
            port.option.Send_NMEA_on_port = synch.SynchNmea;
            port.interval_send_NMEA = synch.NmeaOptions.Interval;
            port.NMEA_option = new TPORT_config_NMEA_option();
            port.NMEA_option.RMC = synch.NmeaOptions.RMC;
            port.NMEA_option.ZDA = synch.NmeaOptions.ZDA;
            // Any non-zero TimeVer becomes true, so a TimeVer of 2 is saved as true and loads back
            // as 1.
            port.NMEA_option.time_ver0 = Convert.ToBoolean(synch.NmeaOptions.TimeVer);

            // SynchFT3 is written whatever SynchNmea holds, while loading reads it only when NMEA
            // is off.
            port.option.Send_FT3_synh_on_port = synch.SynchFT3;
            port.option.Send_101_broadcast_synh_on_port = synch.SynhIec101Broadcast;
            port.interval_send_broadcast_synh101 = synch.Iec101Options.Interval;
            port.option.broadcast_232_on_port = (byte)synch.Iec101Options.BlockDataStructure;
        }

        /// <summary>
        /// Установка параметров модели данных по умолчанию, относящихся к синхронизации
        /// </summary>
        /// <param name="port">Модель данных синхронизаций порта</param>
        public virtual void VModelToModelSynchDefault(TPORT_config port)
        {
            // Writes into port.option and port.NMEA_option as they are, so both must already exist
            // on the given config. The defaults are NMEA off at interval 1 with RMC only, FT3 and
            // IEC 101 broadcast on with interval 10, and structure value 0.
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

        /// <summary>
        /// Установка в модель внешних параметров данных устройств
        /// </summary>
        /// <param name="port">Номер порта</param>
        public override void VModelToModelDevices(int port)
        {
            // V1 writes device settings through the per-port helper for the given slot.
            this.VModelToModelPortDevices(port);
        }

        /// <summary>
        /// Преобразование номера порта из модели представления в значение, которое будет записан в модель данных
        /// </summary>
        /// <param name="port">Номер порта</param>
        /// <returns>Номер порта</returns>
        public override byte ConvertVModelToModelDevicePort(int port)
        {
            // Shifts the slot up by one, matching the slot + 1 index ModelToVModelDevices receives
            // on load: slot 0 (RS-232-1) becomes 1 and slot 2 (RS-232-2) becomes 3.
            return (byte)(port + 1);
        }

        /// <summary>
        /// Определение номера порта по его интерфейсу
        /// </summary>
        /// <param name="type">Интерфейс порта</param>
        /// <returns>Номер порта</returns>
        public override int GetPortNumber(InterfaceTypeEnum type)
        {
            // Any other interface falls back to 0, the same slot as RS-232-1.
            if (type == InterfaceTypeEnum.RS232_1) return 0; 
            else if (type == InterfaceTypeEnum.RS232_2) return 2;
            else if (type == InterfaceTypeEnum.RS485_1) return 1;
            else return 0;
        }

        /// <summary>
        /// Определение интерфейса по номеру порта
        /// </summary>
        /// <param name="port">Номер порта</param>
        /// <returns>Интерфейс порта</returns>
        public override InterfaceTypeEnum GetPortInterface(int port)
        {
            // The inverse of GetPortNumber. Any slot other than 0, 1 or 2 maps to RS-232-1.
            if (port == 0) return InterfaceTypeEnum.RS232_1; 
            else if (port == 2) return InterfaceTypeEnum.RS232_2;
            else if (port == 1) return InterfaceTypeEnum.RS485_1;
            else return InterfaceTypeEnum.RS232_1;
        }
        #endregion
    }
}
