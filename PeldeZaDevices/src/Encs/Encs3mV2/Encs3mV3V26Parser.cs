/*
 * Converts a raw configuration model to an editable view model and back, and extends the V25
 * parser with UDP SNMP ports and SNMP polling devices. Each direction runs a fixed sequence of
 * section converters that read and write the shared _model and _viewModel fields, and the
 * inherited reCreate flag decides whether view-model containers are rebuilt. SNMP devices carry
 * three things here: a community string in the header's password bytes, a version flag in the
 * port's enableTestMode byte, and OIDs packed into a 1024-word array. Pointer words at the start
 * of that array lead to length-prefixed component blocks. The packing and unpacking methods are
 * written as exact inverses of each other.
 */
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    /// <summary>
    /// Overrides the top-level sequences and the per-device hooks of the base parser, adding
    /// SNMP-specific steps to each of them.
    /// </summary>
    public class Encs3mV3V26Parser : Encs3mV3V25Parser
    {
        /// <summary>
        /// Device parameters are converted after the device list because the SNMP OID step looks up
        /// _viewModel.Devices.ListDevices by position. The viewModel argument reaches only the Avr
        /// and Iec61850 steps, and the other steps use the _viewModel field.
        /// </summary>
        public override void ModelToVModel(Encs3mV2ViewModel viewModel)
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
        /// Rebuilds _model section by section. None of these steps receives the viewModel argument;
        /// each reads the _viewModel field instead.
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
        /// <summary>
        /// IEC103, SumInternal and SNMP devices get a start TI address of 0 whatever the header
        /// holds, and every other device copies TI_start_adr.
        /// </summary>
        public override void ModelToVModelDeviceStartAdrTi(Device device, Theading_device heading_device)
        {
            if (device is Iec103Device || device is SumInternalDevice || device is SnmpDevice)
            {
                device.StartAdrTi = 0;
                return;
            }

            device.StartAdrTi = heading_device.TI_start_adr;
        }

        public virtual void ModelToVModelUdpSnmpPortVlan(UdpSnmpPort udpPort, TPORT_udp_snmp udp)
        {
            // Any nonzero use_vlan byte becomes true.
            udpPort.UseVlan = Convert.ToBoolean(udp.use_vlan);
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
        /// Always leaves exactly two entries in ListUdpSnmpPorts, one for each index 0 and 1,
        /// whether or not the model holds that many raw ports.
        /// </summary>
        public virtual void ModelToVModelUdpSnmpPorts()
        {
            if (reCreate)
            {
                // When reCreate is false the existing container object is kept and only its list
                // is cleared and refilled below.
                _viewModel.UdpSnmpPorts = new UdpSnmpPorts(_viewModel);
            }

            _viewModel.UdpSnmpPorts.ListUdpSnmpPorts.Clear();

            for (int i = 0; i < 2; i++)
            {
                // An index with no raw entry keeps this default port, which is unnamed, so the
                // list still holds two items.
                UdpSnmpPort udpSnmpPort = new UdpSnmpPort(_viewModel);

                // If Port_udp_snmp is null, the lifted comparison with a null count is false, and
                // both entries stay default.
                if (i < _model.Port_udp_snmp?.Count)
                {
                    TPORT_udp_snmp udp = _model.Port_udp_snmp[i];

                    udpSnmpPort = new UdpSnmpPort(_viewModel);
                    if (!reCreate && i < _viewModel.UdpSnmpPorts.ListUdpSnmpPorts.Count)
                    {
                        udpSnmpPort = _viewModel.UdpSnmpPorts.ListUdpSnmpPorts[i];
                    }

                    // Names are 1-based: index 0 becomes "LAN-1" and index 1 becomes "LAN-2".
                    udpSnmpPort.Name = string.Format("LAN-{0}", i + 1);
                    ModelToVModelUdpSnmpPort(udpSnmpPort, udp);
                }

                _viewModel.UdpSnmpPorts.ListUdpSnmpPorts.Add(udpSnmpPort);
            }
        }
        /// <summary>
        /// These seven device types have their TS, TS-polling, TI and TU counts read with the
        /// generic readers. Every other type returns false and is routed separately by the caller.
        /// </summary>
        public virtual bool ModelToVModelDevice_IsHasSimpleDynamicParameters(Device device)
        {
            if (device.Type == TypePollingDeviceEnum.Iec101
                || device.Type == TypePollingDeviceEnum.Iec103Ied
                || device.Type == TypePollingDeviceEnum.ModbusIed
                || device.Type == TypePollingDeviceEnum.Goose
                || device.Type == TypePollingDeviceEnum.Iec61850
                || device.Type == TypePollingDeviceEnum.SumInternal
                || device.Type == TypePollingDeviceEnum.Snmp)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// LogicDO uses a combined TU/TS reader and ModbusNew reads only TU counts. Any type
        /// outside these branches gets no counts set here.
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
        }

        /// <summary>
        /// The SNMP version flag is stored in the port's enableTestMode byte, and any nonzero value
        /// maps to true.
        /// </summary>
        public virtual void ModelToVModelDeviceSnmp_version(SnmpDevice device, Theading_device heading_device)
        {
            device.SnmpVersion = Convert.ToBoolean(heading_device.port.enableTestMode);
        }

        /// <summary>
        /// Reads the community from the password bytes as code page 1251 and trims the zero padding
        /// that VModelToModelDeviceSnmp_community appends.
        /// </summary>
        public virtual void ModelToVModelDeviceSnmp_community(SnmpDevice device, Theading_device heading_device)
        {
            // 1251
            device.Community = Encoding.GetEncoding(1251).GetString(heading_device.password.ToArray()).TrimEnd('\0');
        }

        /// <summary>
        /// With no SNMP block in the header, the device's version and community are left unchanged.
        /// </summary>
        public virtual void ModelToVModelDeviceSnmp(SnmpDevice device, Theading_device heading_device)
        {
            if (heading_device.SnmpDevice == null)
            {
                return;
            }

            ModelToVModelDeviceSnmp_version(device, heading_device);
            ModelToVModelDeviceSnmp_community(device, heading_device);
        }

        /// <summary>
        /// Ethernet settings are applied first for any Ethernet-port device, and then at most one
        /// type-specific converter runs. SumInternal, T54 and LogicDO have no branch in this
        /// direction.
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
            else if (device.Type == TypePollingDeviceEnum.Mercury20X)
            {
                ModelToVModelDeviceMercury20X((Mercury20XDevice)device, heading_device);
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
        #region DeviceParameter

        /// <summary>
        /// Unpacks the OID table built by VModelToModelDeviceSnmp_Parameters. Word j is a pointer p
        /// encoding offset (p-1)/2. The high byte of the word at that offset is the component count
        /// n, and the next n words are the components. Example: pointer 9 gives offset 4;
        /// array[4]=768 gives n=3; array[5..7]=1,3,6 gives "1.3.6". The list is indexed for every j
        /// below num_TI, so the device must hold at least num_TI SNMP address parameters.
        /// </summary>
        public virtual void ModelToVModelDeviceParameters_SnmpParameters(SnmpDevice device, Theading_device heading_device)
        {
            var parameters = device.Parameters.Where(x => x is SnmpParameterAddress).Select(x => (SnmpParameterAddress)x).ToList();

            for (int j = 0; j < heading_device.SnmpDevice.num_TI; j++)
            {
                var pointer = (heading_device.SnmpDevice.array[j] - 1) / 2;
                // Only the high byte holds the count, so the low byte of the header word is
                // discarded by the shift.
                var length = heading_device.SnmpDevice.array[pointer] >> 8;
                var oid = string.Empty;

                for (int i = 1; i < length; i++)
                {
                    oid += $"{heading_device.SnmpDevice.array[i + pointer]}.";
                }

                // The last component is appended without a trailing dot, so n components yield n-1
                // separators.
                oid += heading_device.SnmpDevice.array[length + pointer].ToString();

                parameters[j].Oid = oid;
            }
        }

        /// <summary>
        /// Raw headers with type_device 38 and name_device 0 are paired by position with the view
        /// model's SNMP devices. Headers beyond the number of SNMP devices are skipped.
        /// </summary>
        public virtual void ModelToVModelDevicesParameters_Snmp()
        {
            List<Theading_device> listTheadingSnmp = _model.heading_devices.Where(d => d.type_device == 38).Where(d => d.name_device == 0).ToList();
            List<Device> listSnmpDevices = _viewModel.Devices.ListDevices.Where(d => d.Type == TypePollingDeviceEnum.Snmp).ToList();

            for (int i = 0; i < listTheadingSnmp.Count; i++)
            {
                if (i < listSnmpDevices.Count)
                {
                    ModelToVModelDeviceParameters_SnmpParameters((SnmpDevice)listSnmpDevices[i], listTheadingSnmp[i]);
                }
            }
        }

        /// <summary>
        /// SNMP OIDs are applied after the base parameter conversion has run.
        /// </summary>
        public override void ModelToVModelDeviceParameters()
        {
            base.ModelToVModelDeviceParameters();
            ModelToVModelDevicesParameters_Snmp();
        }

        #endregion

        #region VModelToModel        
        public virtual void VModelToModelUdpSnmpPortVlan(TPORT_udp_snmp udp, UdpSnmpPort udpPort)
        {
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
        /// Always replaces Port_udp_snmp with exactly two new entries. An entry with no matching
        /// view-model port, including when UdpSnmpPorts is null, keeps its default values.
        /// </summary>
        public virtual void VModelToModelUdpSnmpPorts()
        {
            _model.Port_udp_snmp = new List<TPORT_udp_snmp>();
            for (int i = 0; i < 2; i++)
            {
                _model.Port_udp_snmp.Add(new TPORT_udp_snmp());

                TPORT_udp_snmp udp = _model.Port_udp_snmp[i];
                if (i < _viewModel.UdpSnmpPorts?.ListUdpSnmpPorts.Count)
                {
                    UdpSnmpPort udpSnmpPort = _viewModel.UdpSnmpPorts.ListUdpSnmpPorts[i];
                    VModelToModelUdpSnmpPort(udp, udpSnmpPort);
                }
            }
        }
        /// <summary>
        /// Packs OIDs into one word array. It starts with a pointer block whose length is rounded
        /// up to even (three parameters give four words), followed by a [count&lt;&lt;8,
        /// components...] block for each non-null OID. Each pointer is computed before its block is
        /// appended, so it records that block's own start. Example with "1.3.6", "2.5", null: the
        /// pointers are 9, 17 and 23 (offsets 4, 8 and 11), and the array tail is
        /// 768,1,3,6,512,2,5.
        /// </summary>
        public virtual void VModelToModelDeviceSnmp_Parameters(TSnmpDevice snmpDevice, SnmpDevice device)
        {
            var parameters = device.Parameters.Where(x => x is SnmpParameterAddress).Select(x => (SnmpParameterAddress)x).ToList();

            var firstPart = new ushort[parameters.Count + parameters.Count % 2];
            var secondPart = new List<ushort>();

            for (int i = 0; i < parameters.Count; i++)
            {
                // The word offset is stored as offset*2+1, which the reader undoes with (p-1)/2. A
                // null OID still gets a pointer, but no block, so it points where the next block
                // or the end of the data begins.
                firstPart[i] = (ushort)(((firstPart.Length + secondPart.Count()) * 2) + 1);

                if (parameters[i].Oid != null)
                {
                    var oidString = parameters[i].Oid;
                    // A trailing dot is dropped so that Split does not produce an empty last
                    // component.
                    if (oidString.EndsWith("."))
                    {
                        oidString = oidString.Remove(oidString.Length - 1);
                    }

                    var stringArray = oidString.Split('.');

                    //получаем массив oid со значением указателя на длину
                    ushort[] valuesArray = stringArray
                        .Select(x =>
                        {
                            ushort result = 0;
                            // A component that fails to parse as a ushort, whether it is
                            // non-numeric, negative or above 65535, is stored as 0.
                            ushort.TryParse(x, out result);
                            return result;
                        })
                        .ToArray();

                    // The component count goes in the high byte, which matches the >>8 in
                    // ModelToVModelDeviceParameters_SnmpParameters.
                    secondPart.Add((ushort)(valuesArray.Length << 8));
                    secondPart.AddRange(valuesArray);
                }
            }

            ushort[] array = firstPart.Concat(secondPart).ToArray();

            // Fixes the array at 1024 words. Shorter data is padded with zeros, and longer data is
            // cut off.
            Array.Resize<ushort>(ref array, 1024);

            snmpDevice.array = array.ToList();
        }

        /// <summary>
        /// The password field is rebuilt to exactly 31 bytes. A longer community is truncated, and
        /// a shorter one is zero-padded, and that padding is what the reader trims off.
        /// </summary>
        public virtual void VModelToModelDeviceSnmp_community(Theading_device heading_device, SnmpDevice device)
        {
            // 1251
            var stringToBytes = Encoding.GetEncoding(1251).GetBytes(device.Community);
            heading_device.password.Clear();

            for (int i = 0; i < 31; i++)
            {
                if (i < stringToBytes.Length)
                {
                    heading_device.password.Add(stringToBytes[i]);
                }
                else
                {
                    heading_device.password.Add(0);
                }
            }
        }

        public virtual void VModelToModelDeviceSnmp_version(SnmpDevice device, Theading_device heading_device)
        {
            // true is written as 1 and false as 0, the inverse of the Convert.ToBoolean read.
            heading_device.port.enableTestMode = Convert.ToByte(device.SnmpVersion);
        }

        /// <summary>
        /// A fresh TSnmpDevice replaces any previous block on each call. NumTi is narrowed to a
        /// byte, so the stored num_TI holds only its low 8 bits.
        /// </summary>
        public virtual void VModelToModelDeviceSnmp(Theading_device heading_device, SnmpDevice device)
        {
            heading_device.SnmpDevice = new TSnmpDevice();

            heading_device.SnmpDevice.num_TI = (byte)device.NumTi;
            VModelToModelDeviceSnmp_Parameters(heading_device.SnmpDevice, device);
            VModelToModelDeviceSnmp_community(heading_device, device);
            VModelToModelDeviceSnmp_version(device, heading_device);
        }

        /// <summary>
        /// Unlike ModelToVModelDeviceSpecific, this direction writes no Ethernet settings here but
        /// has branches for SumInternal, T54 and LogicDO.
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
            else if (device.Type == TypePollingDeviceEnum.T54)
            {
                VModelToModelDeviceT54(heading_device, (T54Device)device);
            }
            else if (device.Type == TypePollingDeviceEnum.Mercury20X)
            {
                VModelToModelDeviceMercury20X(heading_device, (Mercury20XDevice)device);
            }
            else if (device.Type == TypePollingDeviceEnum.Iec61850)
            {
                VModelToModelDeviceIec61850(heading_device, (Iec61850Device)device);
            }
            else if (device.Type == TypePollingDeviceEnum.LogicDO)
            {
                VModelToModelDeviceLogicDO(heading_device, (LogicDODevice)device);
            }
            else if (device.Type == TypePollingDeviceEnum.Snmp)
            {
                VModelToModelDeviceSnmp(heading_device, (SnmpDevice)device);
            }

            // Generic parameter writing runs after the type-specific converter for every device
            // type except Iec101.
            if (device.Type != TypePollingDeviceEnum.Iec101)
            {
                VModelToModelDeviceParameters(heading_device, device);
            }
        }

        #endregion
    }
}
