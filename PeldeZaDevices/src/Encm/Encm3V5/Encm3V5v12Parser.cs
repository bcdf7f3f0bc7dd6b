/*
 * Copies device configuration both ways between a stored settings model (UART registers, device
 * and channel headers, IEC 61850 client settings) and the editing view model. Load methods
 * (ModelToVModel*) read stored objects into view-model objects. They either update those objects
 * in place or, when reCreate is set, replace them first. Save methods (VModelToModel*) mostly
 * allocate new stored objects and fill them from the view model. Top-level methods call small
 * per-section helpers in a fixed order. IEC 61850 report mappings and controls are matched to the
 * device's parameters by position, so both directions rely on the parameter list keeping the same
 * order.
 */
using System;
using System.Linq;
using PeldeZa.Devices.Encm.Encm3V5.Model;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850;

namespace PeldeZa.Devices.Encm.Encm3V5 {
    /// <summary>
    /// Overrides selected conversion steps of Encm3V5v11Parser and adds intersymbol timing and IEC
    /// 61850 client handling. It reads and writes the inherited _viewModel, _model and reCreate
    /// members.
    /// </summary>
    public class Encm3V5v12Parser : Encm3V5v11Parser {

        #region Uart

        /// <summary>
        /// Loads the three intersymbol settings. The enable flag is stored as a byte in the option
        /// block and becomes a bool through Convert.ToBoolean, so any non-zero value means enabled.
        /// </summary>
        public virtual void ModelToVModelUartIntersymbolTime(AsyncPort AsyncPort, TXR16L788_config uart_rom) {
            AsyncPort.UseIntersymbolTime = Convert.ToBoolean(uart_rom.option.use_intersymbol_time);
            AsyncPort.IntersymbolTime = uart_rom.intersymbol_time;
            AsyncPort.WaitIntersymbolTime = uart_rom.wait_intersymbol_time;
        }


        /// <summary>
        /// Runs the UART load steps in the same order as the save side. Intersymbol timing is the
        /// step this override appends to the inherited sequence.
        /// </summary>
        public override void ModelToVModelUart(AsyncPort AsyncPort, TXR16L788_config uart_rom) {
            ModelToVModelUartBaudrate(AsyncPort, uart_rom);
            ModelToVModelUartParity(AsyncPort, uart_rom);
            ModelToVModelUartEnableSendOnSlave(AsyncPort, uart_rom);
            ModelToVModelUartRxTrg(AsyncPort, uart_rom);
            ModelToVModelUartStopBits(AsyncPort, uart_rom);
            ModelToVModelUartIntersymbolTime(AsyncPort, uart_rom);
        }

        #endregion

        #region Devices

        #region ModelToVModel

        /// <summary>
        /// Loads TCP settings for a device on an Ethernet port. If any link in
        /// EthernetDevice.IP.IPstring is null, the device keeps its current IP instead of being
        /// cleared.
        /// </summary>
        public override void ModelToVModelDeviceEthernet(Device device, Theading_device heading_device) {

            if (heading_device.EthernetDevice?.IP?.IPstring != null) {
                device.IP.IPstring = heading_device.EthernetDevice.IP.IPstring;
            }
            // The TCP port is kept in bytes 6 and 7 of the password list. With fewer than 8 bytes
            // those bytes do not exist, so TcpPort is left unchanged. BitConverter uses machine
            // byte order, the same order the save side writes.
            if (heading_device.password.Count >= 8) {
                device.TcpPort = BitConverter.ToUInt16(heading_device.password.ToArray(), 6);
            }

            device.TcpRole = heading_device.port.server;
            device.TcpFast = Convert.ToBoolean(heading_device.port.enableFastIP);
            device.TcpKeepAlive = Convert.ToBoolean(heading_device.port.enable_keep_alive);
            device.TcpKeepAliveInterval = Convert.ToUInt16(heading_device.TCP_Keep_alive_timer);
        }

        /// <summary>
        /// Creates the view-model client on first use, so the MMS and report steps below have a
        /// client object to fill.
        /// </summary>
        public virtual void ModelToVModelDeviceIec61850(Iec61850Device device, Theading_device heading_device) {
            if (device.Client == null) {
                device.Client = new ViewModel.Iec61850.ClientClass(_viewModel);
            }

            var index = _viewModel.Devices.ListDevices.Where(d => d is ViewModel.Iec61850Device).ToList().IndexOf(device) + 1;

            // Fills the device's IEC 61850 client from the client settings stored in this device
            // header.
            ModelToVModelIec61850Client(heading_device.Iec61850Client, device);
        }

        /// <summary>
        /// Only the six listed protocol types have separate Ts, Ts-polling, Ti and Tu counts
        /// loaded. LogicDO devices load a combined Tu/Ts count instead. Every other type loads no
        /// counts here.
        /// </summary>
        public override void ModelToVModelDeviceNumParameters(Device device, Theading_device heading_device) {
            if (device.Type == TypePollingDeviceEnum.Iec101 || device.Type == TypePollingDeviceEnum.Iec103Ied || device.Type == TypePollingDeviceEnum.ModbusIed || device.Type == TypePollingDeviceEnum.Goose || device.Type == TypePollingDeviceEnum.Iec61850 || device.Type == TypePollingDeviceEnum.SumInternal) {
                ModelToVModelDeviceNumParametersTs(device, heading_device);
                ModelToVModelDeviceNumParametersTsOprosa(device, heading_device);
                ModelToVModelDeviceNumParametersTi(device, heading_device);
                ModelToVModelDeviceNumParametersTu(device, heading_device);
            }
            else if (device.Type == TypePollingDeviceEnum.LogicDO) {
                ModelToVModelDeviceLogicDONumParametersTuTs((LogicDODevice)device, heading_device);
            }
        }

        /// <summary>
        /// Loads Ethernet settings first for any device on an Ethernet port. It then dispatches on
        /// device type to one type-specific loader. The casts assume the device object's class
        /// matches its Type value. Types not listed here get no type-specific loading.
        /// </summary>
        public override void ModelToVModelDeviceSpecific(Device device, Theading_device heading_device) {
            if (device.IsEthernetPort) {
                ModelToVModelDeviceEthernet(device, heading_device);
            }
            if (device.Type == TypePollingDeviceEnum.Goose) {
                ModelToVModelDeviceGooseSubscriber((GooseDevice)device, heading_device);
                ModelToVModelDeviceGooseSubscriberExternalParameters((GooseDevice)device, heading_device);
            }
            else if (device.Type == TypePollingDeviceEnum.ModbusIed) {
                ModelToVModelDeviceModbusIed((ModbusDevice)device, heading_device);
            }
            else if (device.Type == TypePollingDeviceEnum.A1800) {
                ModelToVModelDeviceA1800((A1800Device)device, heading_device);
            }
            else if (device.Type == TypePollingDeviceEnum.Sirius) {
                ModelToVModelDeviceSirius((SiriusDevice)device, heading_device);
            }
            else if (device.Type == TypePollingDeviceEnum.Iec101) {
                ModelToVModelDeviceIec101((Iec101Device)device, heading_device);
            }
            else if (device.Type == TypePollingDeviceEnum.Internal) {
                ModelToVModelDeviceInternal((InternalDevice)device, heading_device);
            }
            else if (device.Type == TypePollingDeviceEnum.Iec103Ied) {
                ModelToVModelDeviceIec103((Iec103Device)device, heading_device);
            }
            else if (device.Type == TypePollingDeviceEnum.Ce6850m) {
                ModelToVModelDeviceCe6850m((Ce6850mDevice)device, heading_device);
            }
            else if (device.Type == TypePollingDeviceEnum.Mercury20x) {
                ModelToVModelDeviceMercurySinglePhase((Mercury20xDevice)device, heading_device);
            }
            else if (device.Type == TypePollingDeviceEnum.Iec61850) {
                ModelToVModelDeviceIec61850((Iec61850Device)device, heading_device);
            }
        }

        /// <summary>
        /// Builds a new IP object instead of reusing the channel's, so the channel never shares an
        /// address instance with the header. The byte active_socket is cast straight to
        /// SocketStateEnum, and the save side writes it back with the reverse cast.
        /// </summary>
        public override void ModelToVModelChannelEthernet(Channel Channel, Thead_chanel head_chanel) {
            Channel.IP = new IpAddress2();
            Channel.IP.IPstring = head_chanel.IP.IPstring;
            Channel.Port = head_chanel.port;
            Channel.TimeoutChannel = head_chanel.timeout_chanel;
            Channel.KeepAlive = Convert.ToBoolean(head_chanel.enable.enable_keep_alive);
            Channel.SocketState = (SocketStateEnum)head_chanel.enable.active_socket;
        }

        #endregion

        /// <summary>
        /// Links a GGIO single-point control node to a Tu parameter by RTU address. The stored
        /// ValueIndex is compared with AddressRtu of the first Tu entry of each addressing
        /// parameter, and the first match wins. Indexes of 2048 and above never match. When nothing
        /// matches, DeviceRef and ValueRef keep their current values.
        /// </summary>
        public virtual void ModelToVModelIec61850ModelCDC_Node_GGIO_SPCSO(TIec61850ModelCDC_SPC_Settings nodeM, ViewModel.Iec61850.SinglePointControl nodeVM) {
            var ListTu
                = _viewModel.ChannelsAdressing.ParametersTu.ToList();
            var paraVM = nodeM.ValueIndex < 2048
                ? ListTu.Where(p => p.ListTu[0].AddressRtu == nodeM.ValueIndex).FirstOrDefault()
                : null;
            if (paraVM != null) {
                nodeVM.DeviceRef = paraVM.ParentDevice;
                nodeVM.ValueRef = paraVM;
            }
        }

        /// <summary>
        /// Resolves a GGIO double-point control node the same way as the single-point case. The
        /// same 2048 limit applies, and the first Tu entry's RTU address is matched.
        /// </summary>
        public virtual void ModelToVModelIec61850ModelCDC_Node_GGIO_DPCSO(TIec61850ModelCDC_DPC_Settings nodeM, ViewModel.Iec61850.DPC nodeVM) {
            var ListTu
                = _viewModel.ChannelsAdressing.ParametersTu.ToList();
            var paraVM = nodeM.ValueIndex < 2048
                ? ListTu.Where(p => p.ListTu[0].AddressRtu == nodeM.ValueIndex).FirstOrDefault()
                : null;
            if (paraVM != null) {
                nodeVM.DeviceRef = paraVM.ParentDevice;
                nodeVM.ValueRef = paraVM;
            }
        }

        /// <summary>
        /// Picks the node-specific loader from the parent logical-node type and a substring of the
        /// node name. The three checks are separate ifs, so a node that satisfies more than one
        /// runs each matching loader. The casts assume the stored settings object has the matching
        /// CDC type.
        /// </summary>
        public override void ModelToVModelIec61850ModelCDC_NodeDOSpecific(TIec61850ModelCDC_NodeDO nodeM, ModelNode nodeVM) {
            if (nodeVM.ParentNode is ViewModel.Iec61850.SwitchController && nodeVM.Name.Contains("Pos")) {
                ModelToVModelIec61850ModelCDC_Node_CSWI_Pos((TIec61850ModelCDC_DPC_Settings)nodeM, (ViewModel.Iec61850.DPC)nodeVM);
            }
            if (nodeVM.ParentNode is ViewModel.Iec61850.GGIO && nodeVM.Name.Contains("SPCSO")) {
                ModelToVModelIec61850ModelCDC_Node_GGIO_SPCSO((TIec61850ModelCDC_SPC_Settings)nodeM, (ViewModel.Iec61850.SinglePointControl)nodeVM);
            }
            if (nodeVM.ParentNode is ViewModel.Iec61850.GGIO && nodeVM.Name.Contains("DPCSO")) {
                ModelToVModelIec61850ModelCDC_Node_GGIO_DPCSO((TIec61850ModelCDC_DPC_Settings)nodeM, (ViewModel.Iec61850.DPC)nodeVM);
            }
        }

        /// <summary>
        /// Copies the MMS addressing selectors and AP title/AE qualifier. When reCreate is false,
        /// clientVM.Mms must already exist, because it is written to directly.
        /// </summary>
        public virtual void ModelToVModelIec61850Client_Mms(TIec61850Settings_Client clientM, ViewModel.Iec61850.ClientClass clientVM) {
            if (reCreate) {
                clientVM.Mms = new ViewModel.Iec61850.MmsClass();
            }

            clientVM.Mms.P_Selector = clientM.Mms.P_Selector;
            clientVM.Mms.S_Selector = clientM.Mms.S_Selector;
            clientVM.Mms.T_Selector = clientM.Mms.T_Selector;
            clientVM.Mms.AP_Title = clientM.Mms.AP_Title;
            clientVM.Mms.AE_Qualifer = clientM.Mms.AE_Qualifer;
        }

        /// <summary>
        /// Field-by-field copy of the report's optional-field flags. The save side mirrors it
        /// exactly, so adding a flag means editing both methods.
        /// </summary>
        public virtual void ModelToVModelIec61850Client_ReportOptFlds(TIec61850SettingsReport_OptFlds optFldsM, ViewModel.Iec61850.OptFlds optFldsVM) {
            optFldsVM.segmentation = optFldsM.segmentation;
            optFldsVM.conf_revision = optFldsM.conf_revision;
            optFldsVM.entryID = optFldsM.entryID;
            optFldsVM.buffer_overflow = optFldsM.buffer_overflow;
            optFldsVM.data_reference = optFldsM.data_reference;
            optFldsVM.data_set_name = optFldsM.data_set_name;
            optFldsVM.reason_for_inclusion = optFldsM.reason_for_inclusion;
            optFldsVM.report_time_stamp = optFldsM.report_time_stamp;
            optFldsVM.sequence_number = optFldsM.sequence_number;
        }

        public virtual void ModelToVModelIec61850Client_ReportTrgOps(TIec61850SettingsReport_TrgOps trgOpsM, ViewModel.Iec61850.TrgOps trgOpsVM) {
            trgOpsVM.general_interrogation = trgOpsM.general_interrogation;
            trgOpsVM.integrity = trgOpsM.integrity;
            trgOpsVM.data_update = trgOpsM.data_update;
            trgOpsVM.quality_change = trgOpsM.quality_change;
            trgOpsVM.data_change = trgOpsM.data_change;
        }

        /// <summary>
        /// Copies the flags that control which report control block attributes are written to the
        /// server. OptFlds and TrgOps here are the write flags themselves, not the flag sets copied
        /// in the sibling methods.
        /// </summary>
        public virtual void ModelToVModelIec61850Client_ReportWriteParameters(TIec61850SettingsReport_WriteParameters parametersM, ViewModel.Iec61850.ClientWriteParametersClass parametersVM) {
            parametersVM.RptID = parametersM.RptID;
            parametersVM.DatSet = parametersM.DatSet;
            parametersVM.OptFlds = parametersM.OptFlds;
            parametersVM.BufTm = parametersM.BufTm;
            parametersVM.TrgOps = parametersM.TrgOps;
            parametersVM.IntgPd = parametersM.IntgPd;
        }

        /// <summary>
        /// Restores the value, quality and time paths together with their nesting indexes. Each
        /// loop copies exactly NestingLevel entries. Both the view-model index collections and the
        /// stored lists must hold at least that many items, or the indexer throws. Entries past the
        /// level are left untouched.
        /// </summary>
        public virtual void ModelToVModelIec61850Client_ReportMappingParameter(TIec61850SettingsClient_ReportMappingParameter parameterM, Iec61850ParameterAddressBase parameterVM) {
            parameterVM.ValueType = parameterM.ValueType;
            parameterVM.ValuePath = parameterM.ValuePath;
            parameterVM.ValueNestingLevel = parameterM.ValueNestingLevel;
            for (int i = 0; i < parameterVM.ValueNestingLevel; i++) {
                parameterVM.ValueNestingIndexes[i].Value = parameterM.ValueNestingIndexes[i];
            }
            parameterVM.QualityPath = parameterM.QualityPath;
            parameterVM.QualityNestingLevel = parameterM.QualityNestingLevel;
            for (int i = 0; i < parameterVM.QualityNestingLevel; i++) {
                parameterVM.QualityNestingIndexes[i].Value = parameterM.QualityNestingIndexes[i];
            }
            parameterVM.TimePath = parameterM.TimePath;
            parameterVM.TimeNestingLevel = parameterM.TimeNestingLevel;
            for (int i = 0; i < parameterVM.TimeNestingLevel; i++) {
                parameterVM.TimeNestingIndexes[i].Value = parameterM.TimeNestingIndexes[i];
            }
        }

        /// <summary>
        /// Pairs the device's Ts parameters (Iec61850ParameterAddressTs) with the stored DI mapping
        /// list by position, then does the same for Ti parameters against the AI list. Pairing
        /// stops at the shorter list. For example, with 5 Ts parameters and 3 stored DI entries,
        /// the first 3 are updated and the last 2 keep their current mapping.
        /// </summary>
        public virtual void ModelToVModelIec61850Client_ReportMapping(TIec61850Settings_Client clientM, Iec61850Device device) {
            var ListParametersDI = device.Parameters.Where(p => p is Iec61850ParameterAddressTs).Where(p => p.ParameterType == ParameterTypeEnum.Ts).ToList();
            for (int i = 0; i < ListParametersDI.Count; i++) {
                if (i >= clientM.Report.Mapping.ParametersDI.Count) {
                    break;
                }
                var parameterM = clientM.Report.Mapping.ParametersDI[i];
                var parameterVM = (Iec61850ParameterAddressTs)ListParametersDI[i];
                ModelToVModelIec61850Client_ReportMappingParameter(parameterM, parameterVM.Base);
            }
            var ListParametersAI = device.Parameters.Where(p => p is Iec61850ParameterAddress).Where(p => p.ParameterType == ParameterTypeEnum.Ti).ToList();
            for (int i = 0; i < ListParametersAI.Count; i++) {
                if (i >= clientM.Report.Mapping.ParametersAI.Count) {
                    break;
                }
                var parameterM = clientM.Report.Mapping.ParametersAI[i];
                var parameterVM = (Iec61850ParameterAddress)ListParametersAI[i];
                ModelToVModelIec61850Client_ReportMappingParameter(parameterM, parameterVM.Base);
            }
        }

        /// <summary>
        /// Copies the report identity, then each nested block. When reCreate is set, each block is
        /// replaced with a new instance before filling. Otherwise the existing OptFlds, TrgOps and
        /// WriteParameters must already be non-null.
        /// </summary>
        public virtual void ModelToVModelIec61850Client_Report(ViewModel.Iec61850.ClientReportClass reportVM, TIec61850SettingsClient_Report reportM) {
            reportVM.Ld = reportM.Ld;
            reportVM.Name = reportM.Name;
            reportVM.RptID = reportM.RptID;
            reportVM.DataSet = reportM.DataSet;

            if (reCreate) {
                reportVM.OptFlds = new ViewModel.Iec61850.OptFlds();
            }
            ModelToVModelIec61850Client_ReportOptFlds(reportM.OptFlds, reportVM.OptFlds);

            if (reCreate) {
                reportVM.TrgOps = new ViewModel.Iec61850.TrgOps();
            }
            ModelToVModelIec61850Client_ReportTrgOps(reportM.TrgOps, reportVM.TrgOps);

            if (reCreate) {
                reportVM.WriteParameters = new ViewModel.Iec61850.ClientWriteParametersClass();
            }
            ModelToVModelIec61850Client_ReportWriteParameters(reportM.Parameters, reportVM.WriteParameters);

            reportVM.ConfRev = reportM.ConfRev;
            reportVM.IntgPd = reportM.IntgPd;
            reportVM.BufTm = reportM.BufTm;
        }

        /// <summary>
        /// Always resets the report collection, so a disabled report leaves the device with no
        /// reports. Per-parameter mapping is applied only when the stored report is enabled.
        /// Otherwise parameters keep the mapping they already had.
        /// </summary>
        public virtual void ModelToVModelIec61850Client_Reports(TIec61850Settings_Client clientM, Iec61850Device device) {
            device.Client.Reports = new System.Collections.ObjectModel.ObservableCollection<ViewModel.Iec61850.ClientReportClass>();
            if (clientM.Report.IsEnabled) {
                var reportVM = new ViewModel.Iec61850.ClientReportClass(_viewModel);
                ModelToVModelIec61850Client_Report(reportVM, clientM.Report);
                ModelToVModelIec61850Client_ReportMapping(clientM, device);
                device.Client.Reports.Add(reportVM);
            }
        }

        public virtual void ModelToVModelIec61850Client_ControlCheck(TIec61850Settings_ControlCheck checkM, Iec61850ParameterAddressTuDouble controlVM) {
            controlVM.Synchrocheck = checkM.synchrocheck;
            controlVM.Interlockcheck = checkM.interlock_check;
        }

        /// <summary>
        /// CtlModel is looked up in the control's own list by Index. It becomes null when no entry
        /// has the stored index, which the save side handles by leaving the stored value alone.
        /// </summary>
        public virtual void ModelToVModelIec61850Client_Control(TIec61850Settings_ClientControl controlM, Iec61850ParameterAddressTuDouble controlVM) {
            controlVM.CtlModel = controlVM.ListCtlModels.Where(c => c.Index == controlM.CtlModel).FirstOrDefault();
            controlVM.Ld = controlM.Ld;
            controlVM.Object = controlM.Name;
            controlVM.OrCat = controlM.orCat;
            controlVM.OrIdent = controlM.orIdent;
            controlVM.CtlNum = controlM.ctlNum;
            ModelToVModelIec61850Client_ControlCheck(controlM.Check, controlVM);
            controlVM.Test = controlM.Test;
        }

        /// <summary>
        /// Matches the device's double-command parameters with the stored controls by position, in
        /// the order they appear in device.Parameters. Extra parameters beyond the stored count are
        /// left unchanged, and extra stored controls are ignored.
        /// </summary>
        public virtual void ModelToVModelIec61850Client_Controls(TIec61850Settings_Client clientM, Iec61850Device device) {
            var controls
                = device.Parameters
                    .Where(p => p is Iec61850ParameterAddressTuDouble)
                    .Select(p => ((Iec61850ParameterAddressTuDouble)p)).ToList();
            for (int i = 0; i < controls.Count; i++) {
                if (i < clientM.Controls.Count) {
                    ModelToVModelIec61850Client_Control(clientM.Controls[i], controls[i]);
                }
            }
        }

        /// <summary>
        /// Loads MMS settings first, then reports and mapping, then controls. Mms uses
        /// device.Client, so the client must exist before this call.
        /// </summary>
        public virtual void ModelToVModelIec61850Client(TIec61850Settings_Client clientM, Iec61850Device device) {
            ModelToVModelIec61850Client_Mms(clientM, device.Client);
            ModelToVModelIec61850Client_Reports(clientM, device);
            ModelToVModelIec61850Client_Controls(clientM, device);
        }

        #endregion

        #region VModelToModel

        #region Uart

        /// <summary>
        /// Stores the intersymbol enable flag as 1 or 0 in the option block, together with the two
        /// timing values.
        /// </summary>
        public virtual void VModelToModelUartIntersymbolTime(TXR16L788_config uart_rom, AsyncPort AsyncPort) {
            uart_rom.option.use_intersymbol_time = Convert.ToByte(AsyncPort.UseIntersymbolTime);
            uart_rom.intersymbol_time = AsyncPort.IntersymbolTime;
            uart_rom.wait_intersymbol_time = AsyncPort.WaitIntersymbolTime;

        }

        /// <summary>
        /// Replaces the option block before the steps run, so every option field that no step
        /// writes keeps its default. Earlier stored option bits do not carry over.
        /// </summary>
        public override void VModelToModelUart(TXR16L788_config uart_rom, AsyncPort AsyncPort) {
            uart_rom.option = new TXR16L788_config_option();
            VModelToModelUartBaudrate(uart_rom, AsyncPort);
            VModelToModelUartParity(uart_rom, AsyncPort);
            VModelToModelUartEnableSendOnSlave(uart_rom, AsyncPort);
            VModelToModelUartRxTrg(uart_rom, AsyncPort);
            VModelToModelUartStopBits(uart_rom, AsyncPort);
            VModelToModelUartIntersymbolTime(uart_rom, AsyncPort);
        }

        #endregion

        #region Devices

        /// <summary>
        /// Creates the Ethernet block when missing and always replaces its IP object.
        /// overwrite_default_port is always set to 1.
        /// </summary>
        public override void VModelToModelDeviceEthernet(Theading_device heading_device, Device device) {
            if (heading_device.EthernetDevice == null) {
                heading_device.EthernetDevice = new TEthernetDevice();
            }
            heading_device.EthernetDevice.IP = new IpAddress2();
            heading_device.EthernetDevice.IP.IPstring = device.IP.IPstring;

            heading_device.TCP_Keep_alive_timer = Convert.ToUInt16(device.TcpKeepAliveInterval);

            heading_device.port.server = device.TcpRole;
            heading_device.port.overwrite_default_port = 1;
            heading_device.port.enableFastIP = Convert.ToByte(device.TcpFast);
            heading_device.port.enable_keep_alive = Convert.ToByte(device.TcpKeepAlive);

            // Writes the TCP port into password bytes 6 and 7 in machine byte order, only for
            // Ethernet-port devices. On little-endian hardware, port 502 (0x01F6) gives byte 6 =
            // 0xF6 and byte 7 = 0x01. The password list must already hold at least 8 bytes.
            if (device.IsEthernetPort) {
                heading_device.password[6] = BitConverter.GetBytes(device.TcpPort)[0];
                heading_device.password[7] = BitConverter.GetBytes(device.TcpPort)[1];
            }
        }

        /// <summary>
        /// Mirrors the channel load. It also sets overwrite_default_port to 1 and stores the socket
        /// state as its enum byte value.
        /// </summary>
        public override void VModelToModelChannelEthernet(Thead_chanel head_chanel, Channel Channel) {
            head_chanel.IP = new IpAddress2();
            head_chanel.IP.IPstring = Channel.IP.IPstring;
            head_chanel.port = Channel.Port;
            head_chanel.timeout_chanel = Channel.TimeoutChannel;
            head_chanel.enable.overwrite_default_port = 1;
            head_chanel.enable.active_socket = (byte)Channel.SocketState;
            head_chanel.enable.enable_keep_alive = Convert.ToByte(Channel.KeepAlive);
        }

        /// <summary>
        /// Gives the header a new client-settings object each save, so nothing from an earlier save
        /// remains. It also makes sure the global IEC 61850 settings and their client list exist,
        /// though this method does not add to that list.
        /// </summary>
        public virtual void VModelToModelDeviceIec61850(Theading_device heading_device, Iec61850Device device) {
            heading_device.Iec61850Client = new TIec61850Settings_Client();

            var index = _viewModel.Devices.ListDevices.Where(d => d is Iec61850Device).ToList().IndexOf(device);
            if (_model.Iec61850 == null) {
                _model.Iec61850 = new TIec61850Settings();
            }
            if (_model.Iec61850.Clients == null) {
                _model.Iec61850.Clients = new System.Collections.Generic.List<TIec61850Settings_Client>();
            }
            VModelToModelIec61850Client(heading_device.Iec61850Client, device);
        }

        /// <summary>
        /// Dispatches on device type to one type-specific saver. Unlike the load side, Ethernet
        /// settings are not handled here. After that, parameters are saved for every type except
        /// Iec101.
        /// </summary>
        public override void VModelToModelDeviceSpecific(Theading_device heading_device, Device device) {
            if (device.Type == TypePollingDeviceEnum.Goose) {
                VModelToModelDeviceGooseSubscriber(heading_device, (GooseDevice)device);
                VModelToModelDeviceGooseSubscriberExternalParameters(heading_device, (GooseDevice)device);
            }
            else if (device.Type == TypePollingDeviceEnum.ModbusIed) {
                VModelToModelDeviceModbusIed(heading_device, (ModbusDevice)device);
            }
            else if (device.Type == TypePollingDeviceEnum.A1800) {
                VModelToModelDeviceA1800(heading_device, (A1800Device)device);
            }
            else if (device.Type == TypePollingDeviceEnum.Sirius) {
                VModelToModelDeviceSirius(heading_device, (SiriusDevice)device);
            }
            else if (device.Type == TypePollingDeviceEnum.Iec101) {
                VModelToModelDevice_Iec101(heading_device, (Iec101Device)device);
            }
            else if (device.Type == TypePollingDeviceEnum.Internal) {
                VModelToModelDeviceInternal(heading_device, (InternalDevice)device);
            }
            else if (device.Type == TypePollingDeviceEnum.Iec103Ied) {
                VModelToModelDeviceIec103(heading_device, (Iec103Device)device);
            }
            else if (device.Type == TypePollingDeviceEnum.SumInternal) {
                VModelToModelDeviceSumInternal(heading_device, (SumInternalDevice)device);
            }
            else if (device.Type == TypePollingDeviceEnum.Ce6850m) {
                VModelToModelDeviceCe6850m(heading_device, (Ce6850mDevice)device);
            }
            else if (device.Type == TypePollingDeviceEnum.Mercury20x) {
                VModelToModelDeviceMercurySinglePhase(heading_device, (Mercury20xDevice)device);
            }
            else if (device.Type == TypePollingDeviceEnum.LogicDO) {
                VModelToModelDeviceLogicDO(heading_device, (LogicDODevice)device);
            }
            else if (device.Type == TypePollingDeviceEnum.Iec61850) {
                VModelToModelDeviceIec61850(heading_device, (Iec61850Device)device);
            }

            if (device.Type != TypePollingDeviceEnum.Iec101) {
                VModelToModelDeviceParameters(heading_device, device);
            }
        }

        /// <summary>
        /// Saves the linked Tu parameter as the RTU address of its first Tu entry. An unlinked node
        /// stores 0.
        /// </summary>
        public virtual void VModelToModelIec61850ModelCDC_Node_GGIO_SPCSO(TIec61850ModelCDC_SPC_Settings nodeM, ViewModel.Iec61850.SinglePointControl nodeVM) {
            if (nodeVM.ValueRef == null) {
                nodeM.ValueIndex = 0;
            }
            else {
                var ListTu
                    = _viewModel.ChannelsAdressing.ParametersTu.ToList();
                nodeM.ValueIndex = nodeVM.ValueRef.ListTu[0].AddressRtu;
            }
        }

        /// <summary>
        /// Same rule as the single-point saver: the first Tu entry's RTU address is stored, or 0
        /// when unlinked.
        /// </summary>
        public virtual void VModelToModelIec61850ModelCDC_Node_GGIO_DPCSO(TIec61850ModelCDC_DPC_Settings nodeM, ViewModel.Iec61850.DPC nodeVM) {
            if (nodeVM.ValueRef == null) {
                nodeM.ValueIndex = 0;
            }
            else {
                var ListTu
                    = _viewModel.ChannelsAdressing.ParametersTu.ToList();
                nodeM.ValueIndex = nodeVM.ValueRef.ListTu[0].AddressRtu;
            }
        }

        /// <summary>
        /// Uses the same parent-type and name-substring dispatch as the load side, so a node
        /// reaches the matching saver for its loader.
        /// </summary>
        public override void VModelToModelIec61850ModelCDC_NodeDOSpecific(TIec61850ModelCDC_NodeDO nodeM, Iec61850DataObject nodeVM) {
            if (nodeVM.ParentNode is ViewModel.Iec61850.SwitchController && nodeVM.Name.Contains("Pos")) {
                VModelToModelIec61850ModelCDC_Node_CSWI_Pos((TIec61850ModelCDC_DPC_Settings)nodeM, (ViewModel.Iec61850.DPC)nodeVM);
            }
            if (nodeVM.ParentNode is ViewModel.Iec61850.GGIO && nodeVM.Name.Contains("SPCSO")) {
                VModelToModelIec61850ModelCDC_Node_GGIO_SPCSO((TIec61850ModelCDC_SPC_Settings)nodeM, (ViewModel.Iec61850.SinglePointControl)nodeVM);
            }
            if (nodeVM.ParentNode is ViewModel.Iec61850.GGIO && nodeVM.Name.Contains("DPCSO")) {
                VModelToModelIec61850ModelCDC_Node_GGIO_DPCSO((TIec61850ModelCDC_DPC_Settings)nodeM, (ViewModel.Iec61850.DPC)nodeVM);
            }
        }

        /// <summary>
        /// Always builds a new MMS block, so clientVM.Mms must be non-null.
        /// </summary>
        public virtual void VModelToModelIec61850Client_Mms(TIec61850Settings_Client clientM, ViewModel.Iec61850.ClientClass clientVM) {
            clientM.Mms = new TIec61850SettingsMms();
            clientM.Mms.P_Selector = clientVM.Mms.P_Selector;
            clientM.Mms.S_Selector = clientVM.Mms.S_Selector;
            clientM.Mms.T_Selector = clientVM.Mms.T_Selector;
            clientM.Mms.AP_Title = clientVM.Mms.AP_Title;
            clientM.Mms.AE_Qualifer = clientVM.Mms.AE_Qualifer;
        }

        public virtual void VModelToModelIec61850Client_ReportOptFlds(TIec61850SettingsReport_OptFlds optFldsM, ViewModel.Iec61850.OptFlds optFldsVM) {
            optFldsM.segmentation = optFldsVM.segmentation;
            optFldsM.conf_revision = optFldsVM.conf_revision;
            optFldsM.entryID = optFldsVM.entryID;
            optFldsM.buffer_overflow = optFldsVM.buffer_overflow;
            optFldsM.data_reference = optFldsVM.data_reference;
            optFldsM.data_set_name = optFldsVM.data_set_name;
            optFldsM.reason_for_inclusion = optFldsVM.reason_for_inclusion;
            optFldsM.report_time_stamp = optFldsVM.report_time_stamp;
            optFldsM.sequence_number = optFldsVM.sequence_number;
        }

        public virtual void VModelToModelIec61850Client_ReportTrgOps(TIec61850SettingsReport_TrgOps trgOpsM, ViewModel.Iec61850.TrgOps trgOpsVM) {
            trgOpsM.general_interrogation = trgOpsVM.general_interrogation;
            trgOpsM.integrity = trgOpsVM.integrity;
            trgOpsM.data_update = trgOpsVM.data_update;
            trgOpsM.quality_change = trgOpsVM.quality_change;
            trgOpsM.data_change = trgOpsVM.data_change;
        }

        public virtual void VModelToModelIec61850Client_ReportWriteParameters(TIec61850SettingsReport_WriteParameters parametersM, ViewModel.Iec61850.ClientWriteParametersClass parametersVM) {
            parametersM.RptID = parametersVM.RptID;
            parametersM.DatSet = parametersVM.DatSet;
            parametersM.OptFlds = parametersVM.OptFlds;
            parametersM.BufTm = parametersVM.BufTm;
            parametersM.TrgOps = parametersVM.TrgOps;
            parametersM.IntgPd = parametersVM.IntgPd;
        }

        /// <summary>
        /// Copies paths and nesting levels, and also the parameter Index. Each index list is
        /// rebuilt from every entry in the view-model collection, not just the first NestingLevel
        /// entries. Load reads back only as many entries as the level says.
        /// </summary>
        public virtual void VModelToModelIec61850Client_ReportMappingParameter(TIec61850SettingsClient_ReportMappingParameter parameterM, Iec61850ParameterAddressBase parameterVM) {
            parameterM.ValueType = parameterVM.ValueType;
            parameterM.ValuePath = parameterVM.ValuePath;
            parameterM.ValueNestingLevel = parameterVM.ValueNestingLevel;
            parameterM.QualityPath = parameterVM.QualityPath;
            parameterM.QualityNestingLevel = parameterVM.QualityNestingLevel;
            parameterM.TimePath = parameterVM.TimePath;
            parameterM.TimeNestingLevel = parameterVM.TimeNestingLevel;
            parameterM.Index = parameterVM.Index;

            parameterM.ValueNestingIndexes = new System.Collections.Generic.List<byte>();
            for (int i = 0; i < parameterVM.ValueNestingIndexes.Count; i++) {
                parameterM.ValueNestingIndexes.Add(parameterVM.ValueNestingIndexes[i].Value);
            }
            parameterM.QualityNestingIndexes = new System.Collections.Generic.List<byte>();
            for (int i = 0; i < parameterVM.QualityNestingIndexes.Count; i++) {
                parameterM.QualityNestingIndexes.Add(parameterVM.QualityNestingIndexes[i].Value);
            }
            parameterM.TimeNestingIndexes = new System.Collections.Generic.List<byte>();
            for (int i = 0; i < parameterVM.TimeNestingIndexes.Count; i++) {
                parameterM.TimeNestingIndexes.Add(parameterVM.TimeNestingIndexes[i].Value);
            }
        }

        /// <summary>
        /// Rebuilds both mapping lists from scratch, one entry per Ts parameter and one per Ti
        /// parameter, in device.Parameters order. Loading pairs them back by that same position.
        /// </summary>
        public virtual void VModelToModelIec61850Client_ReportMapping(TIec61850Settings_Client clientM, Iec61850Device device) {
            clientM.Report.Mapping = new TIec61850SettingsClient_ReportMapping();
            clientM.Report.Mapping.ParametersDI = new System.Collections.Generic.List<TIec61850SettingsClient_ReportMappingParameter>();
            var ListParametersDI = device.Parameters.Where(p => p is Iec61850ParameterAddressTs).Where(p => p.ParameterType == ParameterTypeEnum.Ts).ToList();
            for (int i = 0; i < ListParametersDI.Count; i++) {
                var parameterM = new TIec61850SettingsClient_ReportMappingParameter();
                VModelToModelIec61850Client_ReportMappingParameter(parameterM, ((Iec61850ParameterAddressTs)ListParametersDI[i]).Base);
                clientM.Report.Mapping.ParametersDI.Add(parameterM);
            }
            clientM.Report.Mapping.ParametersAI = new System.Collections.Generic.List<TIec61850SettingsClient_ReportMappingParameter>();
            var ListParametersAI = device.Parameters.Where(p => p is Iec61850ParameterAddress).Where(p => p.ParameterType == ParameterTypeEnum.Ti).ToList();
            for (int i = 0; i < ListParametersAI.Count; i++) {
                var parameterM = new TIec61850SettingsClient_ReportMappingParameter();
                VModelToModelIec61850Client_ReportMappingParameter(parameterM, ((Iec61850ParameterAddress)ListParametersAI[i]).Base);
                clientM.Report.Mapping.ParametersAI.Add(parameterM);
            }
        }

        /// <summary>
        /// Allocates each nested block before copying into it, so the saved report never shares
        /// objects with the view model. reportVM.OptFlds, TrgOps and WriteParameters must be
        /// non-null.
        /// </summary>
        public virtual void VModelToModelIec61850Client_Report(TIec61850SettingsClient_Report reportM, ViewModel.Iec61850.ClientReportClass reportVM) {
            reportM.Ld = reportVM.Ld;
            reportM.Name = reportVM.Name;
            reportM.RptID = reportVM.RptID;
            reportM.DataSet = reportVM.DataSet;

            reportM.OptFlds = new TIec61850SettingsReport_OptFlds();
            VModelToModelIec61850Client_ReportOptFlds(reportM.OptFlds, reportVM.OptFlds);

            reportM.TrgOps = new TIec61850SettingsReport_TrgOps();
            VModelToModelIec61850Client_ReportTrgOps(reportM.TrgOps, reportVM.TrgOps);

            reportM.Parameters = new TIec61850SettingsReport_WriteParameters();
            VModelToModelIec61850Client_ReportWriteParameters(reportM.Parameters, reportVM.WriteParameters);

            reportM.ConfRev = reportVM.ConfRev;
            reportM.BufTm = reportVM.BufTm;
            reportM.IntgPd = reportVM.IntgPd;
        }

        /// <summary>
        /// Only the first view-model report is stored, and IsEnabled records whether any report
        /// exists. With no report, a blank ClientReportClass is saved so the stored report's fields
        /// hold defaults instead of nulls. The mapping is saved in both cases.
        /// </summary>
        public virtual void VModelToModelIec61850Client_Reports(TIec61850Settings_Client clientM, Iec61850Device device) {
            clientM.Report = new TIec61850SettingsClient_Report();
            clientM.Report.IsEnabled = device.Client.Reports.Count > 0;
            if (clientM.Report.IsEnabled) {
                VModelToModelIec61850Client_Report(clientM.Report, device.Client.Reports.First());
            }
            else {
                VModelToModelIec61850Client_Report(clientM.Report, new ViewModel.Iec61850.ClientReportClass(_viewModel));
            }
            VModelToModelIec61850Client_ReportMapping(clientM, device);
        }

        /// <summary>
        /// Leaves the stored CtlModel at its default when CtlModel is null. Load leaves it null
        /// when no listed model matches the stored index.
        /// </summary>
        public virtual void VModelToModelIec61850Client_Control(TIec61850Settings_ClientControl controlM, Iec61850ParameterAddressTuDouble controlVM) {
            if (controlVM.CtlModel != null) {
                controlM.CtlModel = (byte)controlVM.CtlModel.Index;
            }
            controlM.Ld = controlVM.Ld;
            controlM.Name = controlVM.Object;
            controlM.orCat = controlVM.OrCat;
            controlM.orIdent = controlVM.OrIdent;
            controlM.ctlNum = controlVM.CtlNum;
            controlM.Check = new TIec61850Settings_ControlCheck();
            controlM.Check.synchrocheck = controlVM.Synchrocheck;
            controlM.Check.interlock_check = controlVM.Interlockcheck;
            controlM.Test = controlVM.Test;
        }

        /// <summary>
        /// Saves one control for each double-command parameter, in device.Parameters order,
        /// replacing any earlier list. An empty list results when the device has none.
        /// </summary>
        public virtual void VModelToModelIec61850Client_Controls(TIec61850Settings_Client clientM, Iec61850Device device) {
            clientM.Controls = new System.Collections.Generic.List<TIec61850Settings_ClientControl>();
            var controls
                = device.Parameters
                    .Where(p => p is Iec61850ParameterAddressTuDouble)
                    .Select(p => ((Iec61850ParameterAddressTuDouble)p)).ToList();
            for (int i = 0; i < controls.Count; i++) {
                var controlM = new TIec61850Settings_ClientControl();
                VModelToModelIec61850Client_Control(controlM, controls[i]);
                clientM.Controls.Add(controlM);
            }
        }

        /// <summary>
        /// Saves in the same order as the load side: MMS, then reports with mapping, then controls.
        /// device.Client must exist.
        /// </summary>
        public virtual void VModelToModelIec61850Client(TIec61850Settings_Client clientM, Iec61850Device device) {
            VModelToModelIec61850Client_Mms(clientM, device.Client);
            VModelToModelIec61850Client_Reports(clientM, device);
            VModelToModelIec61850Client_Controls(clientM, device);
        }

        #endregion

        #endregion
    }
}
