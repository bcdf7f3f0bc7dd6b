/*
 * Converts an Encm3V5 device configuration in both directions, between the raw model structures
 * (_model) and the editable view model (_viewModel). It builds on the v14 parser and overrides it
 * for NAT tables, the single UDP/SNMP port, SNMP polled devices and their OID parameter lists.
 * ModelToVModel and VModelToModel each run a fixed sequence of section converters against the
 * shared _model and _viewModel fields. The reCreate flag decides whether view-model sections are
 * built anew or refilled in place. IEC 61850 data is converted only when Encm3V5Features reports
 * support for the current device id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PeldeZa.Devices.Encm.Encm3V5;
using PeldeZa.Devices.Encm.Encm3V5.Model;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;

namespace PeldeZa.Devices.Encm.Encm3V5
{
    public class Encm3V5v15Parser : Encm3V5v14Parser
    {
        /// <summary>
        /// Fills the view model section by section from _model. ModelToVModelDeviceParameters runs
        /// after ModelToVModelDevices, because the SNMP OID step writes into parameter objects on
        /// devices that already sit in _viewModel.Devices.ListDevices.
        /// </summary>
        public override void ModelToVModel(Encm3V5ViewModel viewModel)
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
            ModelToVModelGprs();
            ModelToVModelSnmpTraps();
            // The feature check reads the device id from the passed viewModel, while VModelToModel
            // reads it from _model.deviceInfo.
            if (Encm3V5Features.Iec61850_IsSupport(viewModel.deviceInformation.deviceId))
            {
                ModelToVModelIec61850(viewModel);
            }
        }

        /// <summary>
        /// Rebuilds _model from the view model. NAT and UDP/SNMP tables are replaced with new lists
        /// rather than patched, so anything in the old lists is discarded.
        /// </summary>
        public override void VModelToModel(Encm3V5ViewModel viewModel)
        {
            VModelToModelVersion();
            VModelToModelMyIP();
            VModelToModelGlobalEnableDisable();
            VModelToModelPassword();
            VModelToModelInfoString();
            VModelToModelEthernetDefine();
            VModelToModelRouting();
            VModelToModelNat();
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
            VModelToModelGprs();
            VModelToModelSnmpTraps();
            if (Encm3V5Features.Iec61850_IsSupport(this._model.deviceInfo.DeviceID))
            {
                VModelToModelIec61850();
            }
        }

        /// <summary>
        /// IEC 103, internal-sum and SNMP devices get a TI start address of 0 whatever the heading
        /// holds. Every other device copies TI_start_adr from its heading.
        /// </summary>
        public override void ModelToVModelDeviceStartAdrTi(Device device, Theading_device heading_device)
        {
            if ((device is Iec103Device) || (device is SumInternalDevice) || (device is SnmpDevice))
            {
                device.StartAdrTi = 0;
            }
            else
            {
                device.StartAdrTi = heading_device.TI_start_adr;
            }
        }

        /// <summary>
        /// Copies one NAT record into a view-model row. The client and server Ethernet indexes
        /// select entries of natVm.EthPortList. An index past the end falls back to the first port,
        /// or to null if the list is empty. Fresh IpAddress2 objects are created, so the row does
        /// not share address objects with the model.
        /// </summary>
        public virtual void ModelToVModelNatItem(TNAT_Table nat, NatItemSettings natVm)
        {
            natVm.EthClient = (nat.client_eth < natVm.EthPortList.Count) ? natVm.EthPortList[nat.client_eth] : natVm.EthPortList.FirstOrDefault();
            natVm.ClientIp = new IpAddress2();
            natVm.ClientIp.IPstring = nat.client_IP.IPstring;
            natVm.LocalPort = nat.LocalPort_for_client;
            natVm.EthServer = (nat.server_eth < natVm.EthPortList.Count) ? natVm.EthPortList[nat.server_eth] : natVm.EthPortList.FirstOrDefault();
            natVm.ServerIp = new IpAddress2();
            natVm.ServerIp.IPstring = nat.server_IP.IPstring;
            natVm.RemotePort = nat.RemotePort_to_server;
            natVm.LiveTime = nat.Live_Time;
        }

        /// <summary>
        /// With reCreate a new NatSettings and an empty list are made; otherwise the existing list
        /// is cleared and refilled. Only records whose enable_record is above 0 appear. TCP records
        /// come first, then UDP records. Example: TCP enable flags 1,0,1,0 and UDP 0,0,0,1 give
        /// three rows, two TCP and one UDP.
        /// </summary>
        public virtual void ModelToVModelNat()
        {
            if (reCreate)
            {
                _viewModel.Nat = new NatSettings(_viewModel);
                _viewModel.Nat.NatList = new System.Collections.ObjectModel.ObservableCollection<NatItemSettings>();
            }
            _viewModel.Nat.NatList.Clear();

            for (int i = 0; i < _model.NAT_Table.Count; i++)
            {
                if (_model.NAT_Table[i].enable_record > 0)
                {
                    NatItemSettings natVm = new NatItemSettings(_viewModel);
                    ModelToVModelNatItem(_model.NAT_Table[i], natVm);
                    _viewModel.Nat.NatList.Add(natVm);
                }
            }

            for (int i = 0; i < _model.NAT_UDP_Table.Count; i++)
            {
                if (_model.NAT_UDP_Table[i].enable_record > 0)
                {
                    NatItemSettings natVmUdp = new NatItemSettings(_viewModel);
                    // IsUdp is set before the item is mapped, so the row is marked UDP once the
                    // shared mapping has run.
                    natVmUdp.IsUdp = true;
                    ModelToVModelNatItem(_model.NAT_UDP_Table[i], natVmUdp);
                    _viewModel.Nat.NatList.Add(natVmUdp);
                }
            }

        }

        /// <summary>
        /// Network conversion runs in the order own IP, routing, NAT.
        /// </summary>
        public override void ModelToVModelNetWork()
        {
            ModelToVModelMyIP();
            ModelToVModelRouting();
            ModelToVModelNat();
        }

        public virtual void ModelToVModelUdpSnmpPortVlan(UdpSnmpPort udpPort, TPORT_udp_snmp udp)
        {
            // Any non-zero use_vlan byte becomes true.
            udpPort.UseVlan = Convert.ToBoolean(udp.use_vlan);
            udpPort.Vlan = udp.VLAN;
        }

        public virtual void ModelToVModelUdpSnmpPortPortOpros(UdpSnmpPort udpPort, TPORT_udp_snmp udp)
        {
            udpPort.RemotePort = udp.udp_remote_port_opros;
            udpPort.LocalPort= udp.udp_local_port_opros;
        }

        public virtual void ModelToVModelUdpSnmpPort(UdpSnmpPort udpPort, TPORT_udp_snmp udp)
        {
            ModelToVModelUdpSnmpPortVlan(udpPort, udp);
            ModelToVModelUdpSnmpPortPortOpros(udpPort, udp);
        }

        /// <summary>
        /// Exactly one port is produced, named "LAN-1" when the model has an entry. If
        /// _model.Port_udp_snmp is null or empty, an unnamed default UdpSnmpPort is still added, so
        /// the list always ends up with one item.
        /// </summary>
        public virtual void ModelToVModelUdpSnmpPorts()
        {
            if (reCreate)
            {
                _viewModel.UdpSnmpPorts = new UdpSnmpPorts(_viewModel);
            }
            _viewModel.UdpSnmpPorts.ListUdpSnmpPorts.Clear();
            for (int i = 0; i < 1; i++)
            {
                UdpSnmpPort udpPort = new UdpSnmpPort(_viewModel);

                // The null-conditional yields null when the list is missing, and a comparison with
                // null is false, so that case skips to adding the default port.
                if (_model.Port_udp_snmp?.Count > i)
                {
                    TPORT_udp_snmp udp = _model.Port_udp_snmp[i];
                    udpPort = new UdpSnmpPort(_viewModel);

                    if(!reCreate && i<_viewModel.UdpSnmpPorts.ListUdpSnmpPorts.Count)
                    {
                        udpPort = _viewModel.UdpSnmpPorts.ListUdpSnmpPorts[i];
                    }

                    udpPort.Name = string.Format("LAN-{0}", i + 1);
                    ModelToVModelUdpSnmpPort(udpPort, udp);
                }
                _viewModel.UdpSnmpPorts.ListUdpSnmpPorts.Add(udpPort);
            }
        }

        /// <summary>
        /// Returns true for eight device types whose TS, TS-polling, TI and TU counts all come from
        /// the heading. The caller uses this to choose how many parameter kinds to read.
        /// </summary>
        public virtual bool ModelToVModelDevice_IsHasSimpleDynamicParameters(Device device)
        {
            if( device.Type == TypePollingDeviceEnum.Iec101 ||
                device.Type == TypePollingDeviceEnum.Iec103Ied ||
                device.Type == TypePollingDeviceEnum.ModbusIed ||
                device.Type == TypePollingDeviceEnum.Goose ||
                device.Type == TypePollingDeviceEnum.Iec61850 ||
                device.Type == TypePollingDeviceEnum.SumInternal ||
                device.Type == TypePollingDeviceEnum.Snmp ||
                device.Type == TypePollingDeviceEnum.Osdp )
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Simple types read all four counts. LogicDO has its own combined TU/TS reader. ModbusNew
        /// and InternalPD read only the TU count. Any other type leaves its counts untouched here.
        /// </summary>
        public override void ModelToVModelDeviceNumParameters(Device device, Theading_device heading_device)
        {
            if (ModelToVModelDevice_IsHasSimpleDynamicParameters(device))
            {
                ModelToVModelDeviceNumParametersTs(device, heading_device);
                ModelToVModelDeviceNumParametersTsOprosa(device, heading_device);
                ModelToVModelDeviceNumParametersTi(device, heading_device);
                ModelToVModelDeviceNumParametersTu(device, heading_device);
            }
            else if (device.Type == TypePollingDeviceEnum.LogicDO)
            {
                ModelToVModelDeviceLogicDONumParametersTuTs((LogicDODevice)device, heading_device);
            }
            else if (device.Type == TypePollingDeviceEnum.ModbusNew)
            {
                ModelToVModelDeviceNumParametersTu(device, heading_device);
            }
            else if (device.Type == TypePollingDeviceEnum.InternalPD)
            {
                ModelToVModelDeviceNumParametersTu(device, heading_device);
            }
        }

        public virtual void ModelToVModelDeviceSnmp_version(SnmpDevice device, Theading_device heading_device)
        {
            // The SNMP version flag is stored in the port's enableTestMode byte, and any non-zero
            // value reads as true. VModelToModelDeviceSnmp_version writes it back as 0 or 1.
            device.SnmpVersion = Convert.ToBoolean(heading_device.port.enableTestMode);
        }

        public virtual void ModelToVModelDeviceSnmp_community(SnmpDevice device, Theading_device heading_device)
        {
            // The community string is decoded from the password bytes with code page 1251, and
            // trailing NUL padding is trimmed. On .NET Core and later this code page is available
            // only after a code-pages encoding provider has been registered.
            device.Community = Encoding.GetEncoding(1251).GetString(heading_device.password.ToArray()).TrimEnd('\0');
        }

        public virtual void ModelToVModelDeviceSnmp(SnmpDevice device, Theading_device heading_device)
        {
            // Without an SNMP block in the heading, version and community are left at their
            // view-model values.
            if (heading_device.SnmpDevice == null) { return; }

            ModelToVModelDeviceSnmp_version(device, heading_device);
            ModelToVModelDeviceSnmp_community(device, heading_device);
        }

        /// <summary>
        /// Ethernet settings are applied first to any device flagged as using an Ethernet port.
        /// Then exactly one type-specific converter runs, chosen by device.Type; unlisted types get
        /// only the Ethernet step.
        /// </summary>
        public override void ModelToVModelDeviceSpecific(Device device, Theading_device heading_device)
        {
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
            else if (device.Type == TypePollingDeviceEnum.A1800)
            {
                ModelToVModelDeviceA1800((A1800Device)device, heading_device);
            }
            else if (device.Type == TypePollingDeviceEnum.Sirius)
            {
                ModelToVModelDeviceSirius((SiriusDevice)device, heading_device);
            }
            else if (device.Type == TypePollingDeviceEnum.Iec101)
            {
                ModelToVModelDeviceIec101((Iec101Device)device, heading_device);
            }
            else if (device.Type == TypePollingDeviceEnum.Internal)
            {
                ModelToVModelDeviceInternal((InternalDevice)device, heading_device);
            }
            else if (device.Type == TypePollingDeviceEnum.Iec103Ied)
            {
                ModelToVModelDeviceIec103((Iec103Device)device, heading_device);
            }
            else if (device.Type == TypePollingDeviceEnum.Ce6850m)
            {
                ModelToVModelDeviceCe6850m((Ce6850mDevice)device, heading_device);
            }
            else if (device.Type == TypePollingDeviceEnum.Ce30x)
            {
                ModelToVModelDeviceCe30x((Ce30xDevice)device, heading_device);
            }
            else if (device.Type == TypePollingDeviceEnum.Mercury20x)
            {
                ModelToVModelDeviceMercurySinglePhase((Mercury20xDevice)device, heading_device);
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
        /// Decodes OIDs from the flat ushort array that VModelToModelDeviceSnmp_Parameters builds.
        /// Entry i of the array holds 2·offset+1, where offset is the index of that OID's header
        /// word. The header's high byte is the number of OID parts, which follow it. Example: array
        /// [5,13,768,1,3,6,512,1,3]. For i=0, (5-1)/2=2, the header 768 gives length 3, and words
        /// 3..5 give "1.3.6". For i=1, (13-1)/2=6, the header 512 gives length 2, and words 7..8
        /// give "1.3". The device must already hold at least num_TI SNMP parameter entries.
        /// </summary>
        public virtual void ModelToVModelDeviceParameters_SnmpParameters(SnmpDevice device, Theading_device heading_device)
        {
            List<SnmpParameterAddress> viewModelOidParameters = device.Parameters.Where(x=>x is SnmpParameterAddress).Select(x=>(SnmpParameterAddress)x).ToList();

            for (int i = 0; i < heading_device.SnmpDevice.num_TI; i++)
            {
                int positionAddresses = (heading_device.SnmpDevice.array[i] - 1) / 2;
                int positionOid = heading_device.SnmpDevice.array[positionAddresses];
                int length = (positionOid >> 8);

                string oid = string.Empty;
                // The loop adds the first length-1 parts each followed by a dot. The last part is
                // appended after the loop with no dot.
                for (int j = 1; j < length; j++)
                {
                    oid += string.Format("{0}.", heading_device.SnmpDevice.array[j + positionAddresses]);
                }
                oid += heading_device.SnmpDevice.array[length + positionAddresses];

                viewModelOidParameters[i].Oid = oid;
            }            
        }

        /// <summary>
        /// Heading devices are selected by the raw type_device and name_device values and paired by
        /// order with the view model's SNMP devices. Headings beyond the number of SNMP view-model
        /// devices are ignored.
        /// </summary>
        public virtual void ModelToVModelDevicesParameters_Snmp()
        {
            List<Theading_device> devices = _model.heading_devices.Where(d => d.type_device == 33).Where(d => d.name_device == 0).ToList();
            List<Device> snmpDevice = _viewModel.Devices.ListDevices.Where(d => d.Type == TypePollingDeviceEnum.Snmp).ToList();
            for (int i = 0; i < devices.Count; i++)
            {
                if (i < snmpDevice.Count)
                {
                    ModelToVModelDeviceParameters_SnmpParameters((SnmpDevice)snmpDevice[i], devices[i]);
                }
            }
        }

        public override void ModelToVModelDeviceParameters()
        {
            // Base parameters are loaded first so the SNMP parameter objects exist before their
            // OIDs are filled in.
            base.ModelToVModelDeviceParameters();
            ModelToVModelDevicesParameters_Snmp();
        }

        /// <summary>
        /// Writes one view-model row as an enabled record. IndexOf returns -1 when the selected
        /// port is not in EthPortList, and that case maps to port index 0.
        /// </summary>
        public virtual void VModelToModelNatItem(TNAT_Table nat, NatItemSettings natVm)
        {
            nat.enable_record = 1;


            short iEthClient = (short)natVm.EthPortList.IndexOf(natVm.EthClient);
            nat.client_eth = (ushort)(iEthClient >= 0 ? iEthClient : 0);
            nat.client_IP = new IpAddress2();
            nat.client_IP.IPstring = natVm.ClientIp.IPstring;
            nat.LocalPort_for_client = natVm.LocalPort;



            short iEthServer = (short)natVm.EthPortList.IndexOf(natVm.EthServer);
            nat.server_eth = (ushort)(iEthServer >= 0 ? iEthServer : 0);
            nat.server_IP = new IpAddress2();
            nat.server_IP.IPstring = natVm.ServerIp.IPstring;
            nat.RemotePort_to_server = natVm.RemotePort;
            nat.Live_Time = natVm.LiveTime;
        }

        /// <summary>
        /// A disabled slot keeps enable_record 0 and gets empty address objects, so the slot is
        /// still fully formed when written.
        /// </summary>
        public virtual void VModelToModelNatItemEmpty(TNAT_Table nat)
        {
            nat.enable_record = 0;
            nat.client_IP = new IpAddress2();
            nat.server_IP = new IpAddress2();
        }

        /// <summary>
        /// Both tables always get exactly four slots when NatList exists. The first four TCP rows
        /// and the first four UDP rows fill them, any further rows are dropped, and unused slots
        /// are written empty. If Nat or NatList is null, both tables stay empty lists.
        /// </summary>
        public virtual void VModelToModelNat()
        {
            _model.NAT_Table = new List<TNAT_Table>();
            _model.NAT_UDP_Table = new List<TNAT_Table>();
            if (_viewModel.Nat?.NatList != null)
            {
                List<NatItemSettings> natsTcp = _viewModel.Nat.NatList.Where(x => x.IsTcp).ToList();
                for (int i = 0; i < 4; i++)
                {
                    TNAT_Table nat = new TNAT_Table();
                    if (i < natsTcp.Count)
                    {
                        VModelToModelNatItem(nat, natsTcp[i]);
                    }
                    else
                    {
                        VModelToModelNatItemEmpty(nat);
                    }
                    _model.NAT_Table.Add(nat);
                }

                List<NatItemSettings> natsUdp = _viewModel.Nat.NatList.Where(x => x.IsUdp).ToList();
                for (int i = 0; i < 4; i++)
                {
                    TNAT_Table nat = new TNAT_Table();
                    if (i < natsUdp.Count)
                    {
                        VModelToModelNatItem(nat, natsUdp[i]);
                    }
                    else
                    {
                        VModelToModelNatItemEmpty(nat);
                    }
                    _model.NAT_UDP_Table.Add(nat);
                }
            }
        }

        public virtual void VModelToModelUdpSnmpPortVlan(TPORT_udp_snmp udp, UdpSnmpPort udpPort)
        {
            // Convert.ToByte turns the flag into 1 or 0.
            udp.use_vlan = Convert.ToByte(udpPort.UseVlan);
            udp.VLAN = udpPort.Vlan;
        }

        public virtual void VModelToModelUdpSnmpPortPortOpros(TPORT_udp_snmp udp, UdpSnmpPort udpPort)
        {
            udp.udp_remote_port_opros = udpPort.RemotePort;
            udp.udp_local_port_opros = udpPort.LocalPort;
        }

        public virtual void VModelToModelUdpSnmpPort(TPORT_udp_snmp udp, UdpSnmpPort udpPort)
        {
            VModelToModelUdpSnmpPortVlan(udp, udpPort);
            VModelToModelUdpSnmpPortPortOpros(udp, udpPort);
        }

        /// <summary>
        /// A new list with exactly one entry replaces the old one. If the view model has no port,
        /// the entry keeps TPORT_udp_snmp defaults.
        /// </summary>
        public virtual void VModelToModelUdpSnmpPorts()
        {
            _model.Port_udp_snmp = new List<TPORT_udp_snmp>();
            for (int i = 0; i < 1; i++)
            {
                _model.Port_udp_snmp.Add(new TPORT_udp_snmp());
                TPORT_udp_snmp udp = _model.Port_udp_snmp[i];
                if (_viewModel.UdpSnmpPorts?.ListUdpSnmpPorts.Count > i)
                {
                    UdpSnmpPort udpPort = _viewModel.UdpSnmpPorts.ListUdpSnmpPorts[i];                    
                    VModelToModelUdpSnmpPort(udp, udpPort);
                }
            }
        }

        /// <summary>
        /// Builds the address table plus the OID blocks that
        /// ModelToVModelDeviceParameters_SnmpParameters decodes. The address table has one slot per
        /// parameter, rounded up to an even count, so 3 parameters take 4 slots. Each address is
        /// computed before its block is appended, so it points at that block's header.
        /// </summary>
        public virtual void VModelToModelDeviceSnmp_Parameters(TSnmpDevice snmpDevice, SnmpDevice device)
        {
            var snmpParameters = device.Parameters.Where(x => x is SnmpParameterAddress).Select(x => (SnmpParameterAddress)x).ToList();

            ushort[] addressOidArray = new ushort[snmpParameters.Count + snmpParameters.Count % 2];
            List<ushort> positionOidArray = new List<ushort>();
            for (int i=0; i<snmpParameters.Count; i++)
            {
                // The header index is the table length plus the words already emitted; it is
                // stored doubled plus one. Example: with two parameters the first address is
                // (2+0)*2+1=5. After "1.3.6" adds four words, the second address is (2+4)*2+1=13.
                addressOidArray[i] = (ushort)(((ushort)(addressOidArray.Length + positionOidArray.Count()) * 2) + 1);
                if (snmpParameters[i].Oid != null)
                {
                    string oidSimpl = snmpParameters[i].Oid;
                    // A trailing dot is dropped so Split does not yield an empty last part. Any
                    // part that does not parse as a ushort becomes 0.
                    if (oidSimpl.Length > 0 && oidSimpl.Last().Equals('.'))
                    {
                        oidSimpl = oidSimpl.Remove(oidSimpl.Length - 1);
                    }
                    string[] split = oidSimpl.Split('.');
                    ushort[] oidParts = split.Select(x => { ushort tmp = 0; ushort.TryParse(x, out tmp); return tmp; }).ToArray();
                    // The part count is shifted into the high byte of the header word, so only
                    // counts up to 255 fit.
                    positionOidArray.Add((ushort)(oidParts.Count() << 8));
                    positionOidArray.AddRange(oidParts);                    
                }
            }
            ushort[] array = addressOidArray.Concat(positionOidArray).ToArray();
            // The result is padded with zeros, or truncated, to exactly 1024 words.
            Array.Resize(ref array, 1024);
            snmpDevice.array = array.ToList();
        }

        /// <summary>
        /// The community is encoded with code page 1251 into exactly 31 bytes: longer strings are
        /// cut, shorter ones are zero-padded. For example "public" gives 6 bytes plus 25 zeros. The
        /// reader trims those zeros back off.
        /// </summary>
        public virtual void VModelToModelDeviceSnmp_community(Theading_device heading_device, SnmpDevice device)
        {
            byte[] password = Encoding.GetEncoding(1251).GetBytes(device.Community);
            heading_device.password.Clear();
            for (int i = 0; i < 31; i++)
            {
                if (i < password.Length)
                {
                    heading_device.password.Add(password[i]);
                }
                else
                {
                    heading_device.password.Add(0);
                }
            }
        }

        public virtual void VModelToModelDeviceSnmp_version(SnmpDevice device, Theading_device heading_device)
        {
            heading_device.port.enableTestMode = Convert.ToByte(device.SnmpVersion);
        }

        public virtual void VModelToModelDeviceSnmp(Theading_device heading_device, SnmpDevice device)
        {
            // A new SNMP block replaces any previous one. NumTi is cast to byte, so values above
            // 255 wrap.
            heading_device.SnmpDevice = new TSnmpDevice();
            heading_device.SnmpDevice.num_TI =(byte)device.NumTi;

            VModelToModelDeviceSnmp_Parameters(heading_device.SnmpDevice, device);

            VModelToModelDeviceSnmp_community(heading_device, device);

            VModelToModelDeviceSnmp_version(device, heading_device);
        }

        /// <summary>
        /// Exactly one type-specific writer runs, chosen by device.Type. After that, generic
        /// parameters are written for every type except IEC 101.
        /// </summary>
        public override void VModelToModelDeviceSpecific(Theading_device heading_device, Device device)
        {
            if (device.Type == TypePollingDeviceEnum.Goose)
            {
                VModelToModelDeviceGooseSubscriber(heading_device, (GooseDevice)device);
                VModelToModelDeviceGooseSubscriberExternalParameters(heading_device, (GooseDevice)device);
            }
            else if (device.Type == TypePollingDeviceEnum.ModbusIed)
            {
                VModelToModelDeviceModbusIed(heading_device, (ModbusDevice)device);
            }
            else if (device.Type == TypePollingDeviceEnum.A1800)
            {
                VModelToModelDeviceA1800(heading_device, (A1800Device)device);
            }
            else if (device.Type == TypePollingDeviceEnum.Sirius)
            {
                VModelToModelDeviceSirius(heading_device, (SiriusDevice)device);
            }
            else if (device.Type == TypePollingDeviceEnum.Iec101)
            {
                VModelToModelDevice_Iec101(heading_device, (Iec101Device)device);
            }
            else if (device.Type == TypePollingDeviceEnum.Internal)
            {
                VModelToModelDeviceInternal(heading_device, (InternalDevice)device);
            }
            else if (device.Type == TypePollingDeviceEnum.Iec103Ied)
            {
                VModelToModelDeviceIec103(heading_device, (Iec103Device)device);
            }
            else if (device.Type == TypePollingDeviceEnum.SumInternal)
            {
                VModelToModelDeviceSumInternal(heading_device, (SumInternalDevice)device);
            }
            else if (device.Type == TypePollingDeviceEnum.Ce6850m)
            {
                VModelToModelDeviceCe6850m(heading_device, (Ce6850mDevice)device);
            }
            else if (device.Type == TypePollingDeviceEnum.Ce30x)
            {
                VModelToModelDeviceCe30x(heading_device, (Ce30xDevice)device);
            }
            else if (device.Type == TypePollingDeviceEnum.Mercury20x)
            {
                VModelToModelDeviceMercurySinglePhase(heading_device, (Mercury20xDevice)device);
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

            if (device.Type != TypePollingDeviceEnum.Iec101)
            {
                VModelToModelDeviceParameters(heading_device, device);
            }

        }

    }
}
