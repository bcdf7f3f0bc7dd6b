/*
 * Copies settings between the device model and its editable view model in both directions,
 * overriding individual steps of the parser it derives from. The ModelToVModel methods read
 * `_model` into `_viewModel`, and the VModelToModel methods rebuild model structures from
 * `_viewModel`. Both directions work on the same two shared objects. The `reCreate` flag decides
 * whether view-model containers are replaced or reused. On the write side, a parent method first
 * replaces a model structure with a fresh instance and then fills it through a fixed sequence of
 * overridable steps.
 */
using System;
using System.Linq;
using System.Windows;

namespace PeldeZa.Devices.Encs.Encs3mEX
{
    public class Encs3mEXV02Parser : Encs3mEXV01Parser
    {
        /// <summary>
        /// Sets the name, version text and information block of the view model. The name is rebuilt
        /// from the driver table on each call, and only then is the hardware suffix added.
        /// </summary>
        public override void ModelToVModelInfo()
        {
            _viewModel.deviceInfo = _model.deviceInfo;
            // The firmware version number is cast to the version enum to look up the driver, and
            // that driver's type name becomes the displayed name.
            _viewModel.DeviceName = Model.Encs3mEXDriver.GetDriver((Model.Encs3mEXVersion)_model.deviceInfo.version.ver_proshivka).DeviceTypeName;
            _viewModel.DeviceVersion = $"(v{_model.deviceInfo.version.ver_proshivka})";

            // When the model carries no information object, one is built from the version and then
            // given the model's serial number and device ID.
            if (this._model.deviceInformation == null)
            {
                _viewModel.deviceInformation = new Encs3mEXInformation(_model.deviceInfo.version);
                _viewModel.deviceInformation.serialNumber = _model.SerialNumber;
                _viewModel.deviceInformation.deviceId = _model.deviceInfo.DeviceID;

                // A device ID of zero read from the model is replaced by a fixed default ID in the
                // view model on this path.
                if (_viewModel.deviceInformation.deviceId == 0)
                {
                    _viewModel.deviceInformation.deviceId = 0x32F20E0E;
                }
            }
            else
            {
                // The model's existing information object is handed to the view model as is, and
                // no fields are copied.
                _viewModel.deviceInformation = this._model.deviceInformation;
            }

            // The name was reassigned from the driver two steps earlier, so repeated calls do not
            // stack the suffix.
            _viewModel.DeviceName += " (hw 5)";
            _viewModel.UpdateDeviceVersion();
        }

        /// <summary>
        /// Fills one LAN entry. Index 0 reads the flag fields ending in 1, and any other index
        /// reads those ending in 2. Each address gets a new IpAddress2 that is filled through its
        /// string form.
        /// </summary>
        public override void ModelToVModelNetWorkLan(int i, ViewModel.NetWorkLan Lan)
        {
            //IP адрес устройства
            Lan.MyIP = new IpAddress2();
            Lan.MyIP.IPstring = _model.MyIP[i].IPstring;
            Lan.Subnet = new IpAddress2();
            Lan.Subnet.IPstring = _model.ethernet_define[i].SubnetMask.IPstring;
            Lan.Gateway = new IpAddress2();
            Lan.Gateway.IPstring = _model.ethernet_define[i].GatewayIP.IPstring;

            //Имя устройства в сетевом окружении
            Lan.NetBiosName = _model.ethernet_define[i].nb_name_lan;

            //Включить использование имени устройства в сетевом окружении
            Lan.EnableNetBiosName = Convert.ToBoolean(i == 0 ? _model.EnableDisable.IP_ENABLE_NBNS1 : _model.EnableDisable.IP_ENABLE_NBNS2);

            //Использовать стандартное имя устройства в сетевом окружении vhod.1534 или 1535
            Lan.DefaultNetBiosName = Convert.ToBoolean(i == 0 ? _model.EnableDisable.IP_DEFAULT_NAME1 : _model.EnableDisable.IP_DEFAULT_NAME2);

            //Включить использование DHCP
            Lan.EnableDHCP = Convert.ToBoolean(i == 0 ? _model.EnableDisable.IP_ENABLE_DHCP1 : _model.EnableDisable.IP_ENABLE_DHCP2);

            //Включить использование резервирования по PRP
            if (Convert.ToBoolean(i == 0 ? _model.EnableDisable.PRP_LAN1: _model.EnableDisable.PRP_LAN2))
            {
                // Reserving is set from the PRP helper only when the PRP flag for this LAN is set.
                // Otherwise it keeps the value the new NetWorkLan started with.
                Lan.Reserving = ViewModel.Encs3mEXFeatures.NetWork_PrpEnable_Value(_viewModel, i);
            }

            //Включить использование резервирования по RSTP
            if (Convert.ToBoolean(_model.EnableDisable.MYIP_ENABLE_RSTP) && i == 0)
            {
                // RSTP applies only to the first LAN. Because it runs after the PRP step, it wins
                // when both flags are set for LAN 0.
                Lan.Reserving = ViewModel.Encs3mEXFeatures.NetWork_RstpEnable_Value(_viewModel, i);
            }
        }

        public virtual void ModelToVModelNetWorkMain()
        {
            // The single byte Lan2Channel is widened to the int LanMode.
            // VModelToModelGlobalEnable_Lan converts it back.
            _viewModel.NetWorkLans.LanMode = (int)_model.EnableDisable.Lan2Channel;
        }

        /// <summary>
        /// Builds one NetWorkLan per entry in `_model.MyIP`. ModelToVModelNetWorkLan indexes
        /// `ethernet_define` with the same index, so that list needs at least as many entries as
        /// MyIP.
        /// </summary>
        public override void ModelToVModelMyIP()
        {
            if (reCreate)
            {
                _viewModel.NetWorkLans = new ViewModel.NetWorkLans(_viewModel);
            }

            ModelToVModelNetWorkMain();
            // The list is cleared before refilling, so repeated calls with `reCreate` off do not
            // duplicate entries.
            _viewModel.NetWorkLans.ListNetWorkLans.Clear();
            for (int i = 0; i < _model.MyIP.Count; i++)
            {
                var Lan = new ViewModel.NetWorkLan(_viewModel);
                ModelToVModelNetWorkLan(i, Lan);
                _viewModel.NetWorkLans.ListNetWorkLans.Add(Lan);
            }
        }

        /// <summary>
        /// Fills the TCP fields of a polled device. The TCP port is stored in bytes 6 and 7 of the
        /// password list in machine byte order. On a little-endian machine, bytes 0x02 and 0x19
        /// give 0x1902, which is 6402.
        /// </summary>
        public virtual void ModelToVModelDeviceEthernet(ViewModel.Device device, Model.Theading_device heading_device)
        {
            //IP адрес Ethernetнного устройства подключенного к микроконтроллеру
            if (heading_device.EthernetDevice?.IP?.IPstring != null)
            {
                // The IP is copied only when the whole chain is present. Otherwise the view model
                // keeps its current address.
                device.IP.IPstring = heading_device.EthernetDevice.IP.IPstring;
            }

            //TCP/UDP порт на котором будет устройство ожидать соединения
            if (heading_device.password.Count >= 8)
            {
                // With fewer than eight password bytes, the port is left unchanged.
                device.TcpPort = BitConverter.ToUInt16(heading_device.password.ToArray(), 6);
            }

            //TCP/UDP Клиент или сервер
            device.TcpRole = heading_device.port.server;

            //Быстрое соединение
            device.TcpFast = Convert.ToBoolean(heading_device.port.enableFastIP);
        }

        /// <summary>
        /// The Ethernet fields are read first, and only for Ethernet ports. A type-specific reader
        /// then runs. Each cast assumes the view-model object's class matches its Type value.
        /// </summary>
        public override void ModelToVModelDeviceSpecific(ViewModel.Device device, Model.Theading_device heading_device)
        {
            if (device.IsEthernetPort)
            {
                ModelToVModelDeviceEthernet(device, heading_device);
            }

            if (device.Type == ViewModel.TypePollingDeviceEnum.Goose)
            {
                ModelToVModelDeviceGooseSubscriber((ViewModel.GooseDevice)device, heading_device);
                // GOOSE devices need two readers: one for subscription data and one for external
                // parameters.
                ModelToVModelDeviceGooseSubscriberExternalParameters((ViewModel.GooseDevice)device, heading_device);
            }
            else if (device.Type == ViewModel.TypePollingDeviceEnum.ModbusIed)
            {
                ModelToVModelDeviceModbusIed((ViewModel.ModbusDevice)device, heading_device);
            }
            else if (device.Type == ViewModel.TypePollingDeviceEnum.A1800)
            {
                ModelToVModelDeviceA1800((ViewModel.A1800Device)device, heading_device);
            }
            else if (device.Type == ViewModel.TypePollingDeviceEnum.Sirius)
            {
                ModelToVModelDeviceSirius((ViewModel.SiriusDevice)device, heading_device);
            }
            else if (device.Type == ViewModel.TypePollingDeviceEnum.Iec101Ied)
            {
                ModelToVModelDeviceIec101((ViewModel.Iec101Device)device, heading_device);
            }
            else if (device.Type == ViewModel.TypePollingDeviceEnum.Iec103Ied)
            {
                ModelToVModelDeviceIec103((ViewModel.Iec103Device)device, heading_device);
            }
        }

        public override void ModelToVModelIec61850GooosePublisher(Model.TIec61850SettingsGooosePublisher gooseM, ViewModel.Iec61850.GoosePublisher gooseVM)
        {
            // EthPort becomes null when no listed port has the stored index.
            gooseVM.EthPort = gooseVM.ListEthPorts.Where(p => p.Index == gooseM.EthIndex).FirstOrDefault();
            // Unlike DataSet below, this index is used without a range check, so LogicalDevice
            // must be a valid index into ListLd.
            gooseVM.Ld = gooseVM.ListLd[gooseM.LogicalDevice];
            gooseVM.Enable = gooseM.Enable;
            gooseVM.Name = gooseM.Name;
            gooseVM.GoID = gooseM.GoID;
            // An out-of-range data set index leaves the previously selected data set in place.
            if (gooseM.DataSet < _viewModel.Iec61850Model.DataSets.ListDataSets.Count)
            {
                gooseVM.DataSet = _viewModel.Iec61850Model.DataSets.ListDataSets[gooseM.DataSet];
            }
            gooseVM.ConfRev = gooseM.ConfRev;
            if (reCreate)
            {
                // A new destination address object is made only when rebuilding. Otherwise the
                // existing one is refilled.
                gooseVM.DstAddress = new ViewModel.Iec61850.DstAddress();
            }

            ModelToVModelIec61850GooosePublisherDstAddress(gooseM.DstAddress, gooseVM.DstAddress);
        }

        public virtual void VModelToModelGlobalEnable_Lan()
        {
            // Convert.ToByte throws OverflowException when LanMode is outside 0 to 255.
            _model.EnableDisable.Lan2Channel = Convert.ToByte(_viewModel.NetWorkLans.LanMode);
        }

        /// <summary>
        /// The loop runs up to the Ethernet count for the settings version and skips indexes beyond
        /// the view-model list. Only indexes 0 and 1 are written, so any further LANs are ignored.
        /// </summary>
        public override void VModelToModelGlobalEnableDisableMain()
        {
            for (int i = 0; i < Model.Encs3mEXConstants.Num_Ethernet(_viewModel.SettingsVersion); i++)
            {
                if (i < _viewModel.NetWorkLans.ListNetWorkLans.Count)
                {
                    var Lan = _viewModel.NetWorkLans.ListNetWorkLans[i];

                    if (i == 0)
                    {
                        _model.EnableDisable.IP_ENABLE_NBNS1 = Convert.ToByte(Lan.EnableNetBiosName);
                        _model.EnableDisable.IP_DEFAULT_NAME1 = Convert.ToByte(Lan.DefaultNetBiosName);
                        _model.EnableDisable.IP_ENABLE_DHCP1 = Convert.ToByte(Lan.EnableDHCP);

                        // The PRP flag comes from the feature helper rather than from a field of
                        // the LAN entry.
                        _model.EnableDisable.PRP_LAN1 = Convert.ToByte(ViewModel.Encs3mEXFeatures.NetWork_IsPrpEnable(_viewModel, i));
                    }
                    else if (i == 1)
                    {
                        _model.EnableDisable.IP_ENABLE_NBNS2 = Convert.ToByte(Lan.EnableNetBiosName);
                        _model.EnableDisable.IP_DEFAULT_NAME2 = Convert.ToByte(Lan.DefaultNetBiosName);
                        _model.EnableDisable.IP_ENABLE_DHCP2 = Convert.ToByte(Lan.EnableDHCP);

                        _model.EnableDisable.PRP_LAN2 = Convert.ToByte(ViewModel.Encs3mEXFeatures.NetWork_IsPrpEnable(_viewModel, i));
                    }
                }
            }
        }

        public override void VModelToModelGlobalEnableDisable()
        {
            // A fresh structure is used so any flag that none of the following steps sets keeps
            // its default value instead of a stale one.
            _model.EnableDisable = new Model.TGlobalEnableDisable();

            VModelToModelGlobalEnableDisableTime();
            VModelToModelGlobalEnableDisableReserving();
            VModelToModelGlobalEnable_Lan();
            VModelToModelGlobalEnableDisableMain();
        }

        public override void VModelToModelDeviceIec101LengthTuning(Model.Theading_device heading_device, ViewModel.Device device)
        {
            heading_device.link_tuning.tuning = new Model.Ttuning();
            // For TCP ports, all four lengths are forced to 1 whatever the view model holds. For
            // other ports, Convert.ToByte throws for values above 255.
            heading_device.link_tuning.tuning.Len_of_chanel_adress = (UInt16)(!device.IsTcpPort ? Convert.ToByte(device.LenChannelAddress) : 1);
            heading_device.link_tuning.tuning.Len_of_ASDU_adress = (UInt16)(!device.IsTcpPort ? Convert.ToByte(device.LenAsduAddress) : 1);
            heading_device.link_tuning.tuning.Len_of_COT = (UInt16)(!device.IsTcpPort ? Convert.ToByte(device.LenCOT) : 1);
            heading_device.link_tuning.tuning.Len_of_element_adress = (UInt16)(!device.IsTcpPort ? Convert.ToByte(device.LenElementAddress) : 1);
        }

        /// <summary>
        /// Writes the TCP fields of a polled device back into its heading. `password` must already
        /// hold at least eight entries for the port bytes. For example, port 502 (0x01F6) gives
        /// byte 6 = 0xF6 and byte 7 = 0x01 on a little-endian machine, which mirrors the read in
        /// ModelToVModelDeviceEthernet.
        /// </summary>
        public virtual void VModelToModelDeviceEthernet(Model.Theading_device heading_device, ViewModel.Device device)
        {
            //IP устройства
            if (heading_device.EthernetDevice == null)
            {
                heading_device.EthernetDevice = new Model.TEthernetDevice();
            }
            // The IP object is always replaced, even when EthernetDevice already existed.
            heading_device.EthernetDevice.IP = new IpAddress2();
            heading_device.EthernetDevice.IP.IPstring = device.IP.IPstring;

            //TCP/UDP Клиент или сервер
            heading_device.port.server = device.TcpRole;
            // The stored port is meant to be used instead of the default one, so this flag is set
            // on every write.
            heading_device.port.overwrite_default_port = 1;

            //Быстрое соединение
            heading_device.port.enableFastIP = Convert.ToByte(device.TcpFast);

            //TCP/UDP порт на котором будет устройство ожидать соединения
            if (device.IsEthernetPort)
            {
                heading_device.password[6] = BitConverter.GetBytes(device.TcpPort)[0];
                heading_device.password[7] = BitConverter.GetBytes(device.TcpPort)[1];
            }
        }

        public override void VModelToModelDeviceMain(Model.Theading_device heading_device, ViewModel.Device device)
        {
            // The port structure is recreated first, so every port flag starts from its default.
            // The steps below then fill it in.
            heading_device.port = new PeldeZa.Devices.Encs.Encs3mEX.Model.TDevice();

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

            // A reserve device reads its start addresses and counts from the device it backs.
            var devIec101 = device;
            // `devIec101` starts as the device itself. After this call it may refer to another
            // device, and the next two steps read from whichever device it refers to.
            VModelToModelDeviceReserve(heading_device, device, ref devIec101);
            VModelToModelDeviceStartAdrParameters(heading_device, device, devIec101);
            VModelToModelDeviceNumParameters(heading_device, device, devIec101);
            VModelToModelDevicePassword(heading_device, device);

            // This runs for every device, unlike the read side, which checks IsEthernetPort first.
            // Only the password port bytes depend on that check here.
            VModelToModelDeviceEthernet(heading_device, device);
            VModelToModelDeviceSpecific(heading_device, device);
        }

        public override void VModelToModelIec61850GooosePublisher(Model.TIec61850SettingsGooosePublisher gooseM, ViewModel.Iec61850.GoosePublisher gooseVM)
        {
            // Without a selected port, index 0 is written.
            gooseM.EthIndex = Convert.ToByte((gooseVM.EthPort != null) ? gooseVM.EthPort.Index : 0);
            int ld = gooseVM.ListLd.IndexOf(gooseVM.Ld);
            // A logical device missing from the list is stored as 0.
            gooseM.LogicalDevice = (byte)(ld < 0 ? 0 : ld);
            // The logical node and instance are written as fixed values, whatever was read from
            // the model.
            gooseM.LogicalNode = 2;
            gooseM.LogicalNodeInstance = 0;
            gooseM.Enable = gooseVM.Enable;
            gooseM.Name = gooseVM.Name;
            gooseM.GoID = gooseVM.GoID;
            // A data set missing from the list is stored as index 0. Larger indexes are truncated
            // by the byte cast, so 300 becomes 44.
            gooseM.DataSet = (byte)(_viewModel.Iec61850Model.DataSets.ListDataSets.IndexOf(gooseVM.DataSet) < 0 ? 0 : _viewModel.Iec61850Model.DataSets.ListDataSets.IndexOf(gooseVM.DataSet));
            gooseM.ConfRev = gooseVM.ConfRev;
            gooseM.DstAddress = new Model.TIec61850SettingsDstAddress();
            VModelToModelIec61850GooosePublisherDstAddress(gooseM.DstAddress, gooseVM.DstAddress);
        }
    }
}
