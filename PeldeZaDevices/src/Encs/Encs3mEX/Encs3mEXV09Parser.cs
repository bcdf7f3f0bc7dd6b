/*
 * Converts settings between the Encs3mEX binary model and its view model for settings version 09,
 * extending the version 08 parser with SNMP support. The additions are UDP SNMP ports per Ethernet
 * interface, SNMP polling devices with a community string and version flag, and per-parameter OID
 * lists packed into a ushort array. ModelToVModel and VModelToModel each run a fixed sequence of
 * section converters over the inherited _model and _viewModel. Device-level overrides dispatch on
 * the device type to protocol-specific converters, so each new device type needs a branch in both
 * directions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PeldeZa.Devices.Encs.Encs3mEX.Model;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;
using TPORT_udp_snmp = PeldeZa.Devices.Encs.Encs3mV2.Model.TPORT_udp_snmp;
using TSnmpDevice = PeldeZa.Devices.Encs.Encs3mV2.Model.TSnmpDevice;

namespace PeldeZa.Devices.Encs.Encs3mEX
{
    public class Encs3mEXV09Parser : Encs3mEXV08Parser
    {
        /// <summary>
        /// Runs the model-to-view conversions in order; only the AVR and IEC 61850 steps receive
        /// the viewModel argument, the rest work on _viewModel. ModelToVModelDeviceParameters comes
        /// after ModelToVModelDevices because its SNMP step looks up SNMP devices in
        /// _viewModel.Devices.ListDevices.
        /// </summary>
        public override void ModelToVModel(Encs3mEXViewModel viewModel)
        {
            ModelToVModelInfo();
            ModelToVModelGroups();
            ModelToVModelCommon();
            ModelToVModelNetWork();
            ModelToVModelUarts();
            ModelToVModelUdp();
            ModelToVModelUdpSnmpPorts();
            ModelToVModelNtp();
            ModelToVModelIec104();
            ModelToVModelChannels();
            ModelToVModelClients();
            ModelToVModelDevices();
            ModelToVModelDeviceParameters();
            ModelToVModelAvr(viewModel);
            ModelToVModelIec61850(viewModel);
        }
        /// <summary>
        /// Writes every section back into _model in this order; the UDP SNMP port step rebuilds
        /// _model.Port_udp_snmp from scratch rather than patching it.
        /// </summary>
        public override void VModelToModel(Encs3mEXViewModel viewModel)
        {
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
            VModelToModelUdp();
            VModelToModelUdpSnmpPorts();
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

        public override void ModelToVModelDeviceStartAdrTi(Device device, Theading_device heading_device)
        {
            // IEC 103, internal-sum and SNMP devices always get a TI start address of 0; every
            // other type copies TI_start_adr from its heading.
            if (device is Iec103Device || device is SumInternalDevice|| device is SnmpDevice)
            {
                device.StartAdrTi = 0;
            }
            else
            {
                device.StartAdrTi = heading_device.TI_start_adr;
            }
        }



        #region SNMP

        #region ModelToVModel

        // Ports
        public virtual void ModelToVModelUdpSnmpPortVlan(UdpSnmpPort udpPort, TPORT_udp_snmp udp)
        {
            // Convert.ToBoolean maps any nonzero use_vlan value to true and 0 to false.
            udpPort.UseVlan = System.Convert.ToBoolean(udp.use_vlan);
            udpPort.Vlan = udp.VLAN;
        }
        public virtual void ModelToVModelUdpSnmpPortPortOpros(UdpSnmpPort udpPort, TPORT_udp_snmp udp)
        {
            udpPort.RemotePort = udp.udp_remote_port_opros;
            udpPort.LocalPort = udp.udp_local_port_opros;
        }
        public virtual void ModelToVModelUdpSnmpPort(UdpSnmpPort udpPort, TPORT_udp_snmp udp)
        {
            ModelToVModelUdpSnmpPortVlan(udpPort, udp);
            ModelToVModelUdpSnmpPortPortOpros(udpPort, udp);
        }
        /// <summary>
        /// Builds one port entry per Ethernet interface, with the count given by Num_Ethernet for
        /// the current settings version, and fills it from the matching model entry when there is
        /// one.
        /// </summary>
        public virtual void ModelToVModelUdpSnmpPorts()
        {
            // With reCreate set, the whole port container is replaced instead of only its list
            // being refilled.
            if (reCreate)
                _viewModel.UdpSnmpPorts = new UdpSnmpPorts(_viewModel);
            _viewModel.UdpSnmpPorts.ListUdpSnmpPorts.Clear();
            for (var i = 0; i < Encs3mEXConstants.Num_Ethernet(_viewModel.SettingsVersion); i++)
            {
                var udpPort = new UdpSnmpPort(_viewModel);
                // A null Port_udp_snmp makes the comparison false, so each slot gets a default
                // unnamed port; the same happens for slots past the end of the model list.
                if (_model.Port_udp_snmp?.Count > i)
                {
                    var udp = _model.Port_udp_snmp[i];
                    udpPort = new UdpSnmpPort(_viewModel);
                    if (!reCreate && i < _viewModel.UdpSnmpPorts.ListUdpSnmpPorts.Count)
                    {
                        udpPort = _viewModel.UdpSnmpPorts.ListUdpSnmpPorts[i];
                    }
                    // Names are 1-based, so index 0 becomes "LAN-1".
                    udpPort.Name = string.Format("LAN-{0}", i + 1);
                    ModelToVModelUdpSnmpPort(udpPort, udp);
                }
                _viewModel.UdpSnmpPorts.ListUdpSnmpPorts.Add(udpPort);
            }
        }

        // Devices - Common
        public virtual bool ModelToVModelDevice_IsHasSimpleDynamicParameters(Device device)
        {
            // These seven device types carry all four parameter counts (TS, TS polling, TI, TU) in
            // their heading.
            if (device.Type == TypePollingDeviceEnum.Iec101Ied ||
                device.Type == TypePollingDeviceEnum.Iec103Ied ||
                device.Type == TypePollingDeviceEnum.ModbusIed ||
                device.Type == TypePollingDeviceEnum.Goose ||
                device.Type == TypePollingDeviceEnum.Iec61850 ||
                device.Type == TypePollingDeviceEnum.SumInternal ||
                device.Type == TypePollingDeviceEnum.Snmp)
                return true;
            return false;
        }
        public override void ModelToVModelDeviceNumParameters(Device device, Theading_device heading_device)
        {
            // Types in the simple set read all four counts; LogicDO reads a combined TU/TS count;
            // ModbusNew reads only TU; any other type reads none here.
            if (ModelToVModelDevice_IsHasSimpleDynamicParameters(device))
            {
                ModelToVModelDeviceNumParametersTs(device, heading_device);
                ModelToVModelDeviceNumParametersTsOprosa(device, heading_device);
                ModelToVModelDeviceNumParametersTi(device, heading_device);
                ModelToVModelDeviceNumParametersTu(device, heading_device);
            }
            else if (device.Type == TypePollingDeviceEnum.LogicDO)
                ModelToVModelDeviceLogicDONumParametersTuTs((LogicDODevice)device, heading_device);
            else if (device.Type == TypePollingDeviceEnum.ModbusNew)
                ModelToVModelDeviceNumParametersTu(device, heading_device);
        }

        // Devices - Protocols
        public virtual void ModelToVModelDeviceSnmp_version(SnmpDevice device, Theading_device heading_device)
        {
            // The SNMP version flag is kept in the port's enableTestMode byte; any nonzero value
            // reads as true.
            device.SnmpVersion = System.Convert.ToBoolean(heading_device.port.enableTestMode);
        }
        public virtual void ModelToVModelDeviceSnmp_community(SnmpDevice device, Theading_device heading_device)
        {
            // The community string is stored in the heading's password bytes as code page 1251
            // text, and trailing NUL padding is trimmed off.
            device.Community = System.Text.Encoding.GetEncoding(1251).GetString(heading_device.password.ToArray()).TrimEnd('\0');
        }
        public virtual void ModelToVModelDeviceSnmp(SnmpDevice device, Theading_device heading_device)
        {
            // Without an SNMP block in the heading, the version and community are left as they
            // are.
            if (heading_device.SnmpDevice == null)
                return;
            
            ModelToVModelDeviceSnmp_version(device, heading_device);
            ModelToVModelDeviceSnmp_community(device, heading_device);
        }

        public override void ModelToVModelDeviceSpecific(Device device, Theading_device heading_device)
        {
            // Ethernet settings are read first for any device on an Ethernet port, whatever its
            // protocol.
            if (device.IsEthernetPort)
            {
                ModelToVModelDeviceEthernet(device, heading_device);
            }
            if (device.Type == TypePollingDeviceEnum.Goose)
            {
                ModelToVModelDeviceGooseSubscriber((GooseDevice)device, heading_device);
                ModelToVModelDeviceGooseSubscriberExternalParameters((GooseDevice)device, heading_device);
            }
            else if (device.Type == TypePollingDeviceEnum.ModbusIed)
            {
                ModelToVModelDeviceModbusIed((ModbusDevice)device, heading_device);
            }
            else if (device.Type == TypePollingDeviceEnum.ModbusNew)
            {
                ModelToVModelDeviceModbusNew((ModbusNewDevice)device, heading_device);
            }
            else if (device.Type == TypePollingDeviceEnum.A1800)
            {
                ModelToVModelDeviceA1800((A1800Device)device, heading_device);
            }
            else if (device.Type == TypePollingDeviceEnum.Sirius)
            {
                ModelToVModelDeviceSirius((SiriusDevice)device, heading_device);
            }
            else if (device.Type == TypePollingDeviceEnum.Iec101Ied)
            {
                ModelToVModelDeviceIec101((Iec101Device)device, heading_device);
                if (device.Type == TypePollingDeviceEnum.Iec101Ied)
                {
                    // The IEC 101 "new" fields are read only when the first two password bytes are
                    // 116 and 178.
                    if (heading_device.password[0] == 116 && heading_device.password[1] == 178)
                    {
                        ModelToVModelDevice_Iec101New((Iec101Device)device, heading_device);
                    }
                }
            }
            else if (device.Type == TypePollingDeviceEnum.Iec103Ied)
            {
                ModelToVModelDeviceIec103((Iec103Device)device, heading_device);
            }
            else if (device.Type == TypePollingDeviceEnum.Iec61850)
            {
                ModelToVModelDeviceIec61850((Iec61850Device)device, heading_device);
            }
            else if (device.Type == TypePollingDeviceEnum.Snmp)
            {
                ModelToVModelDeviceSnmp((SnmpDevice)device, heading_device);
            }
        }
        /// <summary>
        /// Reads one OID per TI entry into the device's SNMP address parameters, matched by
        /// position. The array starts with a table of entries, each holding 2 × (word index of its
        /// OID block) + 1. Each OID block is a header word whose high byte is the component count,
        /// followed by the components. Example: [5, 13, 768, 1, 3, 6, 512, 1, 3] gives entry 0 →
        /// index 2, count 3 → "1.3.6", and entry 1 → index 6, count 2 → "1.3".
        /// </summary>
        public virtual void ModelToVModelDeviceParameters_SnmpParameters(SnmpDevice device, Theading_device heading_device)
        {
            var snmpParameters = device.Parameters.Where(x => x is SnmpParameterAddress).Select(x => (SnmpParameterAddress)x).ToList();

            // The loop bound is num_TI from the heading, not the number of parameters in the view
            // model.
            for (var i = 0; i < heading_device.SnmpDevice.num_TI; i++)
            {
                // Turns the stored odd value back into a word index, so 5 becomes 2.
                var oidFirstPosition = (heading_device.SnmpDevice.array[i] - 1) / 2;
                var oidLength = heading_device.SnmpDevice.array[oidFirstPosition] >> 8;
                string snmpOID = string.Empty;
                // Components 1 to count−1 are joined with trailing dots, and the last one is
                // appended without a dot.
                for (var j = 1; j < oidLength; j++)
                {
                    snmpOID += string.Format("{0}.", heading_device.SnmpDevice.array[j + oidFirstPosition]);
                }
                snmpOID += heading_device.SnmpDevice.array[oidLength + oidFirstPosition];
                snmpParameters[i].Oid = snmpOID;
            }
        }
        public virtual void ModelToVModelDevicesParameters_Snmp()
        {
            // Picks heading entries with type_device 29 and name_device 0 and pairs them by order
            // with the view model's SNMP devices. Surplus entries on either side are skipped.
            List<Theading_device> theading_devices = _model.heading_devices.Where(d => d.type_device == 29).Where(d => d.name_device == 0).ToList();
            List<Device> vModelSnmpDevices = _viewModel.Devices.ListDevices.Where(d => d.Type == TypePollingDeviceEnum.Snmp).ToList();

            for (int i = 0; i < theading_devices.Count; i++)
            {
                if (i < vModelSnmpDevices.Count)
                {
                    ModelToVModelDeviceParameters_SnmpParameters((SnmpDevice)vModelSnmpDevices[i], theading_devices[i]);
                }
            }

        }
        public override void ModelToVModelDeviceParameters()
        {
            // The base pass creates the parameter objects first; the SNMP pass then sets the OIDs
            // on them.
            base.ModelToVModelDeviceParameters();
            ModelToVModelDevicesParameters_Snmp();
        }

        #endregion

        #region VModelToModel

        // Ports
        public virtual void VModelToModelUdpSnmpPortVlan(TPORT_udp_snmp udp, UdpSnmpPort udpPort)
        {
        }
        public virtual void VModelToModelUdpSnmpPortPortOpros(TPORT_udp_snmp udp, UdpSnmpPort udpPort)
        {
            // Only the polling port numbers are written here.
            udp.udp_remote_port_opros = udpPort.RemotePort;
            udp.udp_local_port_opros = udpPort.LocalPort;
        }
        public virtual void VModelToModelUdpSnmpPort(TPORT_udp_snmp udp, UdpSnmpPort udpPort)
        {
            VModelToModelUdpSnmpPortVlan(udp, udpPort);
            VModelToModelUdpSnmpPortPortOpros(udp, udpPort);
        }
        public virtual void VModelToModelUdpSnmpPorts()
        {
            // The list is recreated with one fresh entry per Ethernet interface. Entries with no
            // matching view-model port, or when UdpSnmpPorts is null, keep the TPORT_udp_snmp
            // defaults.
            _model.Port_udp_snmp = new System.Collections.Generic.List<TPORT_udp_snmp>();
            for (int j = 0; j < Encs3mEXConstants.Num_Ethernet(_viewModel.SettingsVersion); j++)
            {
                _model.Port_udp_snmp.Add(new TPORT_udp_snmp());
                var udp = _model.Port_udp_snmp[j];
                if (_viewModel.UdpSnmpPorts?.ListUdpSnmpPorts.Count > j)
                {
                    var udpPort = _viewModel.UdpSnmpPorts.ListUdpSnmpPorts[j];
                    VModelToModelUdpSnmpPort(udp, udpPort);
                }
            }

        }

        /// <summary>
        /// Builds the layout that ModelToVModelDeviceParameters_SnmpParameters reads: an offset
        /// table followed by OID blocks, padded to 1024 words.
        /// </summary>
        public virtual void VModelToModelDeviceSnmp_Parameters(TSnmpDevice snmpDevice, SnmpDevice device)
        {
            var snmpParameters = device.Parameters.Where(x => x is SnmpParameterAddress).Select(x => (SnmpParameterAddress)x).ToList();
            // The offset table has one slot per parameter, rounded up to an even length. With 3
            // parameters it has 4 slots, and the last stays 0.
            var leadArray = new ushort[snmpParameters.Count + snmpParameters.Count % 2];
            var oidsarray = new System.Collections.Generic.List<ushort>();

            for (int i = 0; i < snmpParameters.Count; i++)
            {
                // Each offset is computed before this parameter's block is appended: (table length
                // + words already appended) × 2 + 1. With 2 parameters, the first is (2+0)·2+1 =
                // 5, and after a 3-component OID (4 words) the second is (2+4)·2+1 = 13. A null
                // Oid still gets an offset but no block.
                leadArray[i] = (ushort)(((leadArray.Length + oidsarray.Count()) * 2) + 1);
                if (snmpParameters[i].Oid != null)
                {
                    string oid = snmpParameters[i].Oid;
                    // A trailing dot is dropped so Split produces no empty last component.
                    if (oid.EndsWith("."))
                        oid = oid.Remove(oid.Length - 1);
                    string[] oidAsStringArray = oid.Split('.');
                    // TryParse leaves 0 for any component that is not a valid ushort, such as text
                    // or values above 65535.
                    var oidAsUShortArray = oidAsStringArray.Select(x => { ushort.TryParse(x, out ushort a); return a; }).ToArray();

                    // The header puts the component count in the high byte, so 3 components become
                    // 768.
                    oidsarray.Add((ushort)(oidAsUShortArray.Length << 8));
                    oidsarray.AddRange(oidAsUShortArray);
                }
            }
            var arrayToSend = leadArray.Concat(oidsarray).ToArray();
            // Array.Resize fills the tail with zeros up to 1024 words and would cut off anything
            // longer.
            Array.Resize(ref arrayToSend, 1024);

            snmpDevice.array = arrayToSend.ToList();
        }
        public virtual void VModelToModelDeviceSnmp_community(Theading_device heading_device, SnmpDevice device)
        {
            // The community is written as code page 1251 bytes into exactly 31 password slots:
            // longer strings are truncated and shorter ones are padded with 0.
            byte[] desc = System.Text.Encoding.GetEncoding(1251).GetBytes(device.Community);

            heading_device.password.Clear();
            for (int i = 0; i < 31; i++)
            {
                if (i < desc.Length)
                {
                    heading_device.password.Add(desc[i]);
                }
                else
                    heading_device.password.Add(0);
            }
        }
        public virtual void VModelToModelDeviceSnmp_version(SnmpDevice device, Theading_device heading_device)
        {
            // Writes the version flag back as 1 or 0 in the same enableTestMode byte the reader
            // uses.
            heading_device.port.enableTestMode = System.Convert.ToByte(device.SnmpVersion);
        }
        public virtual void VModelToModelDeviceSnmp(Theading_device heading_device, SnmpDevice device)
        {
            // A new SNMP block replaces any existing one. num_TI keeps only the low 8 bits of
            // NumTi, and the reader later uses it as the OID entry count.
            heading_device.SnmpDevice = new TSnmpDevice();
            heading_device.SnmpDevice.num_TI = (byte)device.NumTi;
            VModelToModelDeviceSnmp_Parameters(heading_device.SnmpDevice, device);

            VModelToModelDeviceSnmp_community(heading_device, device);
            VModelToModelDeviceSnmp_version(device, heading_device);
        }

        // Devices - Common
        public override void VModelToModelDeviceSpecific(Theading_device heading_device, Device device)
        {
            // Writes the protocol-specific heading fields for the device's type; types with no
            // branch get only the generic parameter write below.
            if (device.Type == TypePollingDeviceEnum.Goose)
            {
                VModelToModelDeviceGooseSubscriber(heading_device, (GooseDevice)device);
                VModelToModelDeviceGooseSubscriberExternalParameters(heading_device, (GooseDevice)device);
            }
            else if (device.Type == TypePollingDeviceEnum.ModbusIed)
            {
                VModelToModelDeviceModbusIed(heading_device, (ModbusDevice)device);
            }
            else if (device.Type == TypePollingDeviceEnum.ModbusNew)
            {
                VModelToModelDeviceModbusNew(heading_device, (ModbusNewDevice)device);
            }
            else if (device.Type == TypePollingDeviceEnum.A1800)
            {
                VModelToModelDeviceA1800(heading_device, (A1800Device)device);
            }
            else if (device.Type == TypePollingDeviceEnum.Sirius)
            {
                VModelToModelDeviceSirius(heading_device, (SiriusDevice)device);
            }
            else if (device.Type == TypePollingDeviceEnum.Iec101Ied)
            {
                VModelToModelDevice_Iec101(heading_device, (Iec101Device)device);
                // Mode 1 writes the IEC 101 "new" layout; any other mode writes the old one.
                if (((Iec101Device)device).Mode == 1)
                {
                    VModelToModelDevice_Iec101New(heading_device, (Iec101Device)device);
                }
                else
                {
                    VModelToModelDevice_Iec101Old(heading_device, (Iec101Device)device);
                }
            }
            else if (device.Type == TypePollingDeviceEnum.Iec103Ied)
            {
                VModelToModelDeviceIec103(heading_device, (Iec103Device)device);
            }
            else if (device.Type == TypePollingDeviceEnum.SumInternal)
            {
                VModelToModelDeviceSumInternal(heading_device, (SumInternalDevice)device);
            }
            else if (device.Type == TypePollingDeviceEnum.LogicDO)
            {
                VModelToModelDeviceLogicDO(heading_device, (LogicDODevice)device);
            }
            else if (device.Type == TypePollingDeviceEnum.Iec61850)
            {
                VModelToModelDeviceIec61850(heading_device, (Iec61850Device)device);
            }
            else if (device.Type == TypePollingDeviceEnum.Snmp)
            {
                VModelToModelDeviceSnmp(heading_device, (SnmpDevice)device);
            }
            // Every type except IEC 101 gets the generic parameter write here.
            if (device.Type != TypePollingDeviceEnum.Iec101Ied)
            {
                VModelToModelDeviceParameters(heading_device, device);

            }

        }

        #endregion
        #endregion
    }
}
